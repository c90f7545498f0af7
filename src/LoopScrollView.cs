/*
 * Shows part of the data as at most showCount rows cloned from a template. Show clears the old
 * rows and stores the template and click callback. UpdateData creates rows only when they are
 * first needed and reuses them on later calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scroll list that shows showCount rows cloned from a template, from firstDataIndex on, and
/// refills them when the data changes.
/// </summary>
public class LoopScrollView : MonoBehaviour
{
	public int firstDataIndex;

	GameObject template;
	int showCount;
	Action<ScrollItem> onClick;
	List<ScrollItem> items = new List<ScrollItem>();

	public void Show(GameObject template, int showCount, IList datas, Action<ScrollItem> onClick, string noDataText)
	{
		ClearContent();
		this.template = template;
		this.showCount = showCount;
		this.onClick = onClick;
		UpdateData(datas);
	}

	public void UpdateData(IList datas)
	{
		// Example: with showCount 5, firstDataIndex 2 and four data items, two rows are filled,
		// with items 2 and 3.
		for (int i = 0; i < showCount && firstDataIndex + i < datas.Count; i++)
		{
			if (i == items.Count)
			{
				GameObject row = CreateUtils.CreateByPrefab(template, transform, true);
				row.name = template.name + i;
				row.SetActive(true);
				ScrollItem item = row.GetComponent<ScrollItem>();
				UIButton button = row.GetComponent<UIButton>();
				if (button != null && onClick != null)
				{
					// Each row captures its own item, so a click reports the row that was pressed.
					EventDelegate.Add(button.onClick, () => onClick(item));
				}
				items.Add(item);
			}
			items[i].SetData(datas[firstDataIndex + i]);
		}
	}

	public void ClearContent()
	{
		foreach (ScrollItem item in items)
		{
			Destroy(item.gameObject);
		}
		items.Clear();
		// Clearing the rows also resets the position to the start of the data.
		firstDataIndex = 0;
	}
}
