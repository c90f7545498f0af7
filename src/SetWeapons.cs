using UnityEngine;

/// <summary>
/// An actor's weapons: their colliders, found by name, are turned on for a skill's strike and off
/// after it.
/// </summary>
public class SetWeapons : MonoBehaviour
{
	public void OpenTargetWeaopnColider(string value)
	{
		SetCollider(value, true);
	}

	public void CloseTargetWeaopnColider(string value)
	{
		SetCollider(value, false);
	}

	void SetCollider(string name, bool enabled)
	{
		foreach (Collider collider in GetComponentsInChildren<Collider>(true))
		{
			if (collider.name == name)
				collider.enabled = enabled;
		}
	}
}
