using UnityEngine;

/// <summary>
/// The cooldown of the battle helper's ultimate; it stops when the helper falls.
/// </summary>
public class FriendUltCD : MonoBehaviour
{
	public static FriendUltCD inst;

	void Awake()
	{
		inst = this;
	}

	void OnDestroy()
	{
		inst = null;
	}

	public void FriendDie()
	{
		gameObject.SetActive(false);
	}
}
