/*
 * Instantiates prefabs and places them under a parent. Every overload ends in the Vector3 version,
 * which sets the parent and then the local position, so the prefab's own position is replaced
 * (Vector3.zero by default). The generic overload returns the requested component of the new
 * object.
 */
using UnityEngine;

/// <summary>
/// Creates objects from prefabs under a parent.
/// </summary>
public static class CreateUtils
{
	public static GameObject CreateByPrefab(GameObject prefab, Transform parent, bool resetScale = false)
	{
		return CreateByPrefab(prefab, parent, Vector3.zero, resetScale);
	}

	/// <summary>
	/// resetScale sets the new object's local scale to one.
	/// </summary>
	public static GameObject CreateByPrefab(GameObject prefab, Transform parent, Vector3 localPosition, bool resetScale = false)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		SetParent(go.transform, parent, localPosition);
		if (resetScale)
			go.transform.localScale = Vector3.one;
		return go;
	}

	public static T CreateByPrefab<T>(GameObject prefab, Transform parent, bool resetScale = false) where T : Component
	{
		return CreateByPrefab(prefab, parent, Vector3.zero, resetScale).GetComponent<T>();
	}

	public static void SetParent(Transform child, Transform parent)
	{
		SetParent(child, parent, Vector3.zero);
	}

	public static void SetParent(Transform child, Transform parent, Vector3 localPosition)
	{
		// Setting parent keeps the world transform, so localPosition is written afterwards to
		// place the child relative to the parent.
		child.parent = parent;
		child.localPosition = localPosition;
	}

	public static void SetParent(Transform child, Transform parent, Vector3 localPosition, Vector3 localEulerAngles)
	{
		SetParent(child, parent, localPosition);
		child.localRotation = Quaternion.Euler(localEulerAngles);
	}
}
