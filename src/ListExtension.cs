using System.Collections.Generic;

public static class ListExtension
{
	/// <summary>
	/// Removes the entries that are null or whose object was destroyed.
	/// </summary>
	public static void RemoveNullOrMissing<T>(this List<T> list) where T : UnityEngine.Object
	{
		list.RemoveAll(x => x == null);
	}
}
