using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Packet;

/// <summary>
/// Shows one acquisition under a title: its money (coin packs) in one row, and its other items,
/// equipment and treasures in a grid.
/// </summary>
public class AcquisitionObject : MonoBehaviour
{
	[SerializeField]
	protected UILabel titleText;
	[SerializeField]
	protected UIGrid moneyGrid;
	[SerializeField]
	protected GameObject originMoneyPrefab;
	[SerializeField]
	protected UIGrid itemGrid;
	[SerializeField]
	protected GameObject originItemPrefab;

	protected List<Pack> moneyPacks = new List<Pack>();
	protected List<object> itemPacks = new List<object>();
	protected List<ItemObjectDoubleDynamic> moneyList = new List<ItemObjectDoubleDynamic>();

	protected virtual void Init()
	{
		originMoneyPrefab.SetActive(false);
		originItemPrefab.SetActive(false);
		moneyGrid.gameObject.SetActive(false);
		itemGrid.gameObject.SetActive(false);
	}

	protected void GetAcquisitionData(Acquisition acquisition)
	{
		moneyPacks = acquisition.packs.Where(x => x.detail != null && x.detail.type == Constants.ItemType.COIN).ToList();
		itemPacks = acquisition.packs.Where(x => x.detail != null && x.detail.type != Constants.ItemType.COIN).Cast<object>().ToList();
		itemPacks.AddRange(acquisition.equipments.Cast<object>());
		itemPacks.AddRange(acquisition.treasures.Cast<object>());
	}

	/// <summary>
	/// One line of items is centred; more lines start at the top left.
	/// </summary>
	protected void SetUIAnchor()
	{
		itemGrid.pivot = itemPacks.Count <= itemGrid.maxPerLine ? UIWidget.Pivot.Center : UIWidget.Pivot.TopLeft;
	}

	protected IEnumerator CreateMoney()
	{
		while (moneyList.Count < moneyPacks.Count)
		{
			moneyList.Add(CreateUtils.CreateByPrefab<ItemObjectDoubleDynamic>(originMoneyPrefab, moneyGrid.transform, true));
			yield return null;
		}

		moneyGrid.gameObject.SetActive(true);
		for (int i = 0; i < moneyList.Count; i++)
		{
			if (i < moneyPacks.Count)
			{
				moneyList[i].SetItem(moneyPacks[i].detail, moneyPacks[i].amount);
			}
			else
			{
				moneyList[i].Close();
			}
		}
		moneyGrid.Reposition();
	}
}
