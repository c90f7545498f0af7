using UnityEngine;

public static class GameObjectExtensions
{
	public static void SetLayerRecursively(GameObject go, int layer)
	{
		NGUITools.SetLayer(go, layer);
	}

	/// <summary>
	/// The component on the object or the nearest of its parents.
	/// </summary>
	public static T GetComponentUpwards<T>(this GameObject go) where T : Component
	{
		return go.GetComponentInParent<T>();
	}
}
