using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A batch of assets: add their ids, wait for them once, then take each one.
/// </summary>
public class AssetWork
{
	public AssetModule assetModule { get; private set; }

	public List<string> list = new List<string>();

	public AssetWork(AssetModule assetModule)
	{
		this.assetModule = assetModule;
	}

	public void Add(string assetId)
	{
		list.Add(assetId);
	}

	public IEnumerator Wait()
	{
		return assetModule.LoadAll(list, null);
	}

	public IEnumerator Wait<T>() where T : Object
	{
		return assetModule.LoadAll(list, typeof(T));
	}

	public T Load<T>(string assetId) where T : Object
	{
		return assetModule[assetId] as T;
	}
}
