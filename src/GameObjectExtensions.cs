using UnityEngine;

public static class GameObjectExtensions
{
	public static void SetLayerRecursively(GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform child in go.transform)
		{
			SetLayerRecursively(child.gameObject, layer);
		}
	}

	/// <summary>
	/// The component on the object or the nearest of its parents.
	/// </summary>
	public static T GetComponentUpwards<T>(this GameObject go) where T : Component
	{
		return go.GetComponentInParent<T>();
	}
}
