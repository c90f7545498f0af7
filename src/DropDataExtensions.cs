/*
 * Expands a DropData into item rewards. Every mustDropGroup entry is added first, then dropTimes
 * rolls follow. Each roll picks a category (none, normal, material or equipment) from the DropData
 * weights through D100.GetIndex, then picks a dropGroup row from that category's per-row weights,
 * so each roll adds at most one entry. Equipment rolls also draw an identify flag against
 * unidentifiedPr.
 */
using System;
using System.Linq;
using System.Collections.Generic;

public static class DropDataExtensions
{
	public static Packet.ItemAmount[] GetItems(this DropData dropData)
	{
		var lstItems = new List<Packet.ItemAmount>();

		GetMustDrop(dropData, lstItems);

		GetReward(dropData, lstItems);

		return lstItems.ToArray();
	}

	static void GetMustDrop(DropData dropData, List<Packet.ItemAmount> ret)
	{
		var mustDrops = dropData.mustDropGroup;

		for (int i = 0; i < mustDrops.Length; i++)
		{
			var mustDrop = mustDrops[i];
			ret.Add(CreateItemAmount(mustDrop.dropItem, mustDrop.amount));
		}
	}

	static void GetReward(DropData dropData, List<Packet.ItemAmount> ret)
	{
		// Columns are taken from dropGroup in the same order, so the index returned for a weight
		// column also selects the item and amount of the same row.
		var normalDropIDs		= dropData.dropGroup.Select(x => x.normalDropID)		.ToArray();
		var normalPrs			= dropData.dropGroup.Select(x => x.normalPr)			.ToArray();
		var normalDropAmounts	= dropData.dropGroup.Select(x => x.normalDropAmount)	.ToArray();

		var materialDropIDs		= dropData.dropGroup.Select(x => x.materialDropID)		.ToArray();
		var materialPrs			= dropData.dropGroup.Select(x => x.materialPr)			.ToArray();
		var materialAmounts		= dropData.dropGroup.Select(x => x.materialDropAmount)	.ToArray();

		var equipmentIDs		= dropData.dropGroup.Select(x => x.equipmentDropID)		.ToArray();
		var equipmentPrs		= dropData.dropGroup.Select(x => x.equipmentPr)			.ToArray();
		var equipmentAmounts	= dropData.dropGroup.Select(x => x.equipmentAmount)		.ToArray();

		// A dropTimes of zero or less adds no rolled rewards; guaranteed drops stay in the list.
		for (int l = 0; l < dropData.dropTimes; l++)
		{
			switch (GetRandomDropType(dropData))
			{
				case DropType.NORMAL:
					ret.Add(toGetItemReward(normalDropIDs, normalPrs, normalDropAmounts));
					break;
				case DropType.MATERIAL:
					ret.Add(toGetItemReward(materialDropIDs, materialPrs, materialAmounts));
					break;
				case DropType.EQUIP:
					ret.Add(toGetEquipmentReward(equipmentIDs, equipmentPrs, equipmentAmounts, dropData.unidentifiedPr));
					break;
				case DropType.NOT:
				default:
					continue;
			}
		}
	}

	static Packet.ItemAmount toGetItemReward(ItemData[] itemDatas, int[] weights, int[] amounts)
	{
		int 	index	= D100.GetIndex(weights);
		return CreateItemAmount(itemDatas[index]	, amounts[index]);
	}

	static Packet.ItemAmount toGetEquipmentReward(ItemData[] itemDatas, int[] weights, int[] amounts, int unidentifiedPr)
	{
		int 	index	= D100.GetIndex(weights);
		// Unity's int Range excludes the max, giving 0 to 99. With unidentifiedPr 30, values 30 to
		// 99 mark the item identified; 0 makes every roll identified, and 100 or more makes none
		// identified.
		var 	pr		= UnityEngine.Random.Range(0, 100);
		bool	isIdentify = pr >= unidentifiedPr;
		
		return CreateItemAmount(itemDatas[index], amounts[index], isIdentify);
	}

	static DropType GetRandomDropType(DropData dropData)
	{
		int[] weights = new int[] { dropData.noDropPr, dropData.normalPr, dropData.materialPr, dropData.equipmentPr };
		// The cast relies on weights following the DropType member order, with NOT first.
		// Reordering either side changes which category a roll yields.
		return (DropType)D100.GetIndex(weights);
	}


	static Packet.ItemAmount CreateItemAmount(ItemData itemData, int amount, bool isIdentify = false)
	{
		return new Packet.ItemAmount() { itemId = itemData.id, amount = amount, isIdentify = isIdentify };
	}

	enum DropType
	{
		NOT,
		NORMAL,
		MATERIAL,
		EQUIP,
	}
}
