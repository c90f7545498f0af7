using UnityEngine;

public static class GameObjectExtension
{
	/// <summary>
	/// The first descendant with the given name, searched depth first; null when there is none.
	/// </summary>
	public static GameObject FindInChildren(this GameObject gameObject, string name)
	{
		Transform trans = FindInChildren(gameObject.transform, name);
		return trans != null ? trans.gameObject : null;
	}

	static Transform FindInChildren(Transform parent, string name)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform child = parent.GetChild(i);
			if (child.name == name)
				return child;
			Transform found = FindInChildren(child, name);
			if (found != null)
				return found;
		}
		return null;
	}
}
