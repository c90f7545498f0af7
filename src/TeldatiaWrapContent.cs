using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list that creates only as many items as it shows at once and moves the data across them.
/// </summary>
public class TeldatiaWrapContent : MonoBehaviour
{
	private List<TeldatiaWrapItem> itemList = new List<TeldatiaWrapItem>();
	private IList dataList;
	// Index of the data entry shown on the first item.
	private int index;

	/// <summary>
	/// Loads the item prefab by asset id, makes up to amount items and shows the list from its
	/// start. endFunc runs once the items are made.
	/// </summary>
	public void SetScrollList(string assetId, IList dataList, int amount, Action endFunc = null)
	{
		StartCoroutine(LoadAndCreateList(assetId, dataList, amount, endFunc));
	}

	/// <summary>
	/// Makes the items from a prefab the caller holds.
	/// </summary>
	public void SetScrollList(GameObject prefab, IList dataList, int amount, Action endFunc = null)
	{
		CreateList(prefab, prefab.name, dataList, amount, endFunc);
	}

	IEnumerator LoadAndCreateList(string assetId, IList dataList, int amount, Action endFunc)
	{
		GameObject prefab = null;
		yield return StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset(assetId, (GameObject obj) => prefab = obj));
		CreateList(prefab, assetId, dataList, amount, endFunc);
	}

	void CreateList(GameObject prefab, string itemName, IList dataList, int amount, Action endFunc)
	{
		foreach (TeldatiaWrapItem item in itemList)
		{
			Destroy(item.gameObject);
		}
		itemList.Clear();

		this.dataList = dataList;
		index = 0;
		int count = Mathf.Min(amount, dataList.Count);
		for (int i = 0; i < count; i++)
		{
			GameObject go = NGUITools.AddChild(gameObject, prefab);
			go.name = itemName + i;
			itemList.Add(go.GetComponent<TeldatiaWrapItem>());
		}
		Refresh();

		if (endFunc != null)
		{
			endFunc();
		}
	}

	public List<TeldatiaWrapItem> GetItemList()
	{
		return itemList;
	}

	/// <summary>
	/// Shows the list from the given data index; the index is kept inside the list.
	/// </summary>
	public void MoveAt(int index)
	{
		this.index = Math.Max(0, Math.Min(index, dataList.Count - itemList.Count));
		Refresh();
	}

	public void Prev()
	{
		MoveAt(index - 1);
	}

	public void Next()
	{
		MoveAt(index + 1);
	}

	void Refresh()
	{
		for (int i = 0; i < itemList.Count; i++)
		{
			itemList[i].Show(dataList[index + i]);
		}
	}
}
