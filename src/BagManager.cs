using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Packet;

/// <summary>
/// The bag view's keeper of the bag: the held items of each shown pack type, the item types each
/// pack type lists, the new-item tags, and the requests to use items and synthesise gems.
/// </summary>
public class BagManager : MonoBehaviour
{
	public static BagManager Instance { get; private set; }

	/// <summary>
	/// The pack types the bag shows, Constants.BagType's.
	/// </summary>
	private static readonly int[] shownPackTypes = Enumerable.Range((int)Constants.BagType.Partner, Constants.BagType.Max - Constants.BagType.Partner).ToArray();

	private Dictionary<int, int[]> bagType;

	private IBagService bagService
	{
		get { return TeldatiaModuleManager.dataModule.bagService; }
	}

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	/// <summary>
	/// The held items of each pack type, by item id.
	/// </summary>
	public Dictionary<int, List<Pack>> BagItemList
	{
		get
		{
			return shownPackTypes.ToDictionary(packType => packType, packType => bagService.items
				.Where(x => x.amount > 0 && x.detail != null && x.detail.packType == packType)
				.OrderBy(x => x.itemId).ToList());
		}
	}

	/// <summary>
	/// The item types of each pack type, as the item table gives them, in rising order.
	/// </summary>
	public Dictionary<int, int[]> BagType
	{
		get
		{
			if (bagType == null)
			{
				ItemData[] items = TeldatiaModuleManager.dataModule.LoadSourceData<ItemData>();
				bagType = shownPackTypes.ToDictionary(packType => packType, packType => items
					.Where(x => x.packType == packType).Select(x => x.type).Distinct().OrderBy(x => x).ToArray());
			}
			return bagType;
		}
	}

	public bool IsNewItem(long itemId)
	{
		return bagService.newItemIds.Contains(itemId);
	}

	public void RemoveNewTag(long itemId)
	{
		bagService.RemoveNewTag(itemId);
	}

	public void ClearNewTag()
	{
		bagService.RemoveNewTag();
	}

	/// <summary>
	/// Asks to use useAmount of the item's pack.
	/// </summary>
	public void UseItem(Pack item, Action<UseItemPacketRes> resFunc, int useAmount)
	{
		bagService.UseItemPacket(new Pack() { id = item.id, itemId = item.itemId, amount = useAmount }, resFunc);
	}

	/// <summary>
	/// Asks to make toItem's next gem from toItem and the materials; on success the bag gives them
	/// up and takes the gem the answer holds.
	/// </summary>
	public void UseSynthesisGemPacket(ItemAmount toItem, ItemAmount[] fromItems, Action<SynthesisGemPacketRes> resFunc)
	{
		UseSynthesisGemPacket packet = new UseSynthesisGemPacket() { toItem = toItem };
		packet.fromItems.AddRange(fromItems);
		View.SendPacketToServer<SynthesisGemPacketRes>(packet, resPacket =>
		{
			if (resPacket.errorCode == 0)
			{
				bagService.RemoveItemByItemId(toItem.itemId, toItem.amount);
				foreach (ItemAmount fromItem in fromItems)
				{
					bagService.RemoveItemByItemId(fromItem.itemId, fromItem.amount);
				}
				bagService.AddAcquisition(resPacket.items);
			}
			resFunc(resPacket);
		}, false);
	}
}
