using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps inactive copies of prefabs by name and hands them out again instead of instantiating.
/// </summary>
public class RecycleGameObjectPool : MonoBehaviour
{
	private Dictionary<string, Queue<GameObject>> pool = new Dictionary<string, Queue<GameObject>>();

	/// <summary>
	/// Puts the object back; it waits inactive under the pool.
	/// </summary>
	public void Enqueue(GameObject obj)
	{
		Queue<GameObject> queue;
		if (!pool.TryGetValue(obj.name, out queue))
		{
			queue = new Queue<GameObject>();
			pool.Add(obj.name, queue);
		}
		obj.SetActive(false);
		obj.transform.parent = transform;
		queue.Enqueue(obj);
	}

	/// <summary>
	/// A pooled copy of original, or a new one when none is left, placed at pos.
	/// </summary>
	public GameObject Dequeue(GameObject original, Vector3 pos, bool active)
	{
		GameObject obj = null;
		Queue<GameObject> queue;
		if (pool.TryGetValue(original.name, out queue) && queue.Count > 0)
		{
			obj = queue.Dequeue();
		}
		else
		{
			obj = (GameObject)Instantiate(original);
			obj.name = original.name;
		}
		obj.transform.position = pos;
		obj.SetActive(active);
		return obj;
	}
}
