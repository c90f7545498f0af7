using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the mission map models ahead of time, so the map cells can create them at once.
/// </summary>
public class MissionPreloadManager
{
	/// <summary>
	/// Prefabs by asset id.
	/// </summary>
	public class AssetPool
	{
		Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		Dictionary<string, List<Transform>> recycled = new Dictionary<string, List<Transform>>();

		public IEnumerator PreloadAsset(List<string> assetIds)
		{
			foreach (string assetId in assetIds)
			{
				if (prefabs.ContainsKey(assetId))
					continue;
				yield return TeldatiaModuleManager.assetModule.LoadAsset(assetId, prefab => prefabs[assetId] = prefab);
			}
		}

		public GameObject GetPrefab(string assetId)
		{
			return prefabs[assetId];
		}

		/// <summary>
		/// A recycled instance of the asset when there is one, otherwise a new one.
		/// </summary>
		public Transform GetObject(string assetId, Transform parent, Vector3 localPosition)
		{
			List<Transform> free;
			if (recycled.TryGetValue(assetId, out free) && free.Count > 0)
			{
				Transform trans = free[free.Count - 1];
				free.RemoveAt(free.Count - 1);
				CreateUtils.SetParent(trans, parent, localPosition);
				trans.gameObject.SetActive(true);
				return trans;
			}

			GameObject prefab;
			if (!prefabs.TryGetValue(assetId, out prefab))
				return null;
			GameObject go = CreateUtils.CreateByPrefab(prefab, parent, localPosition);
			go.name = assetId;
			return go.transform;
		}

		/// <summary>
		/// Hides an instance made by GetObject and keeps it for the next GetObject of its asset.
		/// </summary>
		public void RecycleObject(Transform trans)
		{
			trans.gameObject.SetActive(false);
			List<Transform> free;
			if (!recycled.TryGetValue(trans.name, out free))
			{
				free = new List<Transform>();
				recycled.Add(trans.name, free);
			}
			free.Add(trans);
		}
	}

	AssetPool fbxPool = new AssetPool();

	public AssetPool KingdomMapPool { get; private set; }

	public MissionPreloadManager()
	{
		KingdomMapPool = new AssetPool();
	}

	/// <summary>
	/// Loads the given models and the road models, "RoadNormal_001" to "RoadNormal_009" and
	/// "RoadActive_001" to "RoadActive_009".
	/// </summary>
	public IEnumerator PreloadFBX(List<string> assetIds)
	{
		List<string> ids = new List<string>(assetIds);
		for (int i = 1; i <= 9; i++)
		{
			ids.Add("RoadNormal_" + i.ToString().PadLeft(3, '0'));
			ids.Add("RoadActive_" + i.ToString().PadLeft(3, '0'));
		}
		yield return fbxPool.PreloadAsset(ids);
	}

	/// <summary>
	/// A new instance of a preloaded model under parent, named after its asset id.
	/// </summary>
	public GameObject GetFBX_Inst(string assetId, Transform parent)
	{
		GameObject go = CreateUtils.CreateByPrefab(fbxPool.GetPrefab(assetId), parent);
		go.name = assetId;
		return go;
	}
}
