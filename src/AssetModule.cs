using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Loads the game's assets by id and keeps them. The asset table (Resources/AssetTable, lines of
/// "bundle path: id id ...") says which bundle an id is in; an id it does not list loads from its
/// own name.
/// </summary>
public class AssetModule : TeldatiaModule, IAssetModule
{
	Dictionary<string, AssetBundleData> assetTable = new Dictionary<string, AssetBundleData>();
	Dictionary<string, Object> assets = new Dictionary<string, Object>();
	GameObject sceneRoot;

	public Object this[string key]
	{
		get
		{
			Object asset;
			assets.TryGetValue(key, out asset);
			return asset;
		}
	}

	public IDictionary<string, AssetBundleData> AssetTable { get { return assetTable; } }

	public override IEnumerator Initialize()
	{
		TextAsset table = Resources.Load<TextAsset>("AssetTable");
		foreach (string line in TeldatiaTextParser.SplitLines(table.text))
		{
			string[] parts = line.Split(':');
			AssetBundleData bundle = new AssetBundleData() { path = parts[0].Trim() };
			foreach (string id in parts[1].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
			{
				assetTable[id] = bundle;
			}
		}
		yield break;
	}

	/// <summary>
	/// Loads the assets not loaded yet, as the given type (any type when null).
	/// </summary>
	public IEnumerator LoadAll(IEnumerable<string> assetIds, Type type)
	{
		foreach (string id in assetIds)
		{
			if (this[id] == null)
			{
				AssetBundleData bundle;
				string path = assetTable.TryGetValue(id, out bundle) ? bundle.path + "/" + id : id;
				assets[id] = type == null ? Resources.Load(path) : Resources.Load(path, type);
			}
		}
		yield break;
	}

	public AssetWork CreateWork()
	{
		return new AssetWork(this);
	}

	public void UnloadAll()
	{
		throw new NotImplementedException();
	}

	public IEnumerator LoadAsset(string assetID, Action<GameObject> endFunc)
	{
		return LoadAsset<GameObject>(assetID, endFunc);
	}

	public IEnumerator LoadAsset<T>(string assetID, Action<T> endFunc) where T : Object
	{
		yield return StartCoroutine(LoadAll(new string[] { assetID }, typeof(T)));
		endFunc(this[assetID] as T);
	}

	public IEnumerator LoadAssets(string[] assetIds, Action<bool> endFunc)
	{
		yield return StartCoroutine(LoadAll(assetIds, null));
		if (endFunc != null)
			endFunc(true);
	}

	public T LoadResource<T>(string path) where T : Object
	{
		throw new NotImplementedException();
	}

	public void LoadEmptyScene()
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Loads a scene under the views, in place of the one loaded before. No scene is part of this
	/// build: a scene is its root object, named after it, a placeholder of the asset of its name.
	/// </summary>
	public IEnumerator LoadScene(string name)
	{
		if (sceneRoot != null)
			Destroy(sceneRoot);
		sceneRoot = (GameObject)Instantiate(Resources.Load<GameObject>(name));
		sceneRoot.name = name;
		yield return null;
	}

	public AssetReq<T> Parse<T>(string assetId) where T : Object
	{
		throw new NotImplementedException();
	}
}
