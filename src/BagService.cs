using System;
using System.Collections.Generic;
using System.Linq;
using Packet;

/// <summary>
/// Keeps the player's item packs. Packs are stacked by item id and an added amount is a change,
/// so a negative amount takes items away; a pack that reaches zero leaves the bag.
/// </summary>
public class BagService : ServiceBase, IBagService
{
	private List<Pack> bagItems = new List<Pack>();
	private List<long> newIds = new List<long>();

	public List<Pack> items
	{
		get { return bagItems; }
		set { bagItems = value; }
	}

	public Pack Find(long pack_id)
	{
		return bagItems.FirstOrDefault(x => x.id == pack_id);
	}

	/// <summary>
	/// An item the bag does not hold comes back as an empty pack with id -1.
	/// </summary>
	public Pack FindByItemId(long item_id)
	{
		Pack pack = bagItems.FirstOrDefault(x => x.itemId == item_id);
		if (pack == null)
		{
			pack = new Pack() { id = -1, itemId = item_id, amount = 0 };
		}
		return pack;
	}

	/// <summary>
	/// The total is capped at the item's limit.
	/// </summary>
	public bool AddItem(Pack iItem, bool checkNew = true)
	{
		Pack pack = bagItems.FirstOrDefault(x => x.itemId == iItem.itemId);
		if (pack == null)
		{
			pack = new Pack() { id = iItem.id, itemId = iItem.itemId, amount = 0 };
			if (pack.id <= 0 || Find(pack.id) != null)
			{
				pack.id = GetCurrentMaxIdx() + 1;
			}
			bagItems.Add(pack);
		}

		pack.amount += iItem.amount;
		ItemData data = GetItemDataById(pack.itemId);
		if (data != null && data.limit > 0 && pack.amount > data.limit)
		{
			pack.amount = data.limit;
		}

		if (pack.amount <= 0)
		{
			bagItems.Remove(pack);
		}
		else if (checkNew && iItem.amount > 0 && !newIds.Contains(pack.itemId))
		{
			newIds.Add(pack.itemId);
		}
		return true;
	}

	public bool AddItem(long item_id, int amount)
	{
		return AddItem(new Pack() { id = FindByItemId(item_id).id, itemId = item_id, amount = amount }, false);
	}

	public bool AddItems(IList<Pack> iItems, bool checkNew = true)
	{
		foreach (Pack item in iItems)
		{
			AddItem(item, checkNew);
		}
		return true;
	}

	/// <summary>
	/// Replaces the whole bag; no item counts as new.
	/// </summary>
	public bool InitBag(IList<Pack> iItems)
	{
		bagItems = iItems.ToList();
		newIds.Clear();
		return true;
	}

	public bool RemoveItem(Pack iItem)
	{
		throw new NotImplementedException();
	}

	public bool RemoveItem(long packId, int amount)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Returns false and leaves the bag unchanged when fewer than amount are held.
	/// </summary>
	public bool RemoveItemByItemId(long itemId, int amount)
	{
		Pack pack = bagItems.FirstOrDefault(x => x.itemId == itemId);
		if (pack == null || pack.amount < amount)
		{
			return false;
		}

		pack.amount -= amount;
		if (pack.amount <= 0)
		{
			bagItems.Remove(pack);
		}
		return true;
	}

	/// <summary>
	/// Takes the new tag off the item; with no item, off every item.
	/// </summary>
	public void RemoveNewTag(long itemId = -1)
	{
		if (itemId == -1)
		{
			newIds.Clear();
		}
		else
		{
			newIds.Remove(itemId);
		}
	}

	/// <summary>
	/// The items added since the bag was filled at login, until their new tag is taken off.
	/// </summary>
	public List<long> newItemIds
	{
		get { return newIds; }
	}

	/// <summary>
	/// Whether the bag holds as many of the item as its limit.
	/// </summary>
	public bool IsItemFull(long itemId)
	{
		ItemData data = GetItemDataById(itemId);
		return data != null && FindByItemId(itemId).amount >= data.limit;
	}

	public IList<Pack> IsAddItemsFull(IList<MailAttachment> items)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// The used amount leaves the pack, and what using it gave comes in.
	/// </summary>
	public void UseItemSuccess(Pack usedItem, UseItemPacketRes resPacket)
	{
		DecreaseItemAmount(usedItem.id, usedItem.amount);
		AddAcquisition(resPacket.items);
	}

	/// <summary>
	/// Asks the server to use the amount of usedItem's pack; the bag changes when it agrees, before
	/// useItemRes gets the answer.
	/// </summary>
	public void UseItemPacket(Pack usedItem, Action<UseItemPacketRes> useItemRes)
	{
		View.SendPacketToServer<UseItemPacketRes>(new UseItemPacket() { item = usedItem }, resPacket =>
		{
			if (resPacket.errorCode == 0)
			{
				UseItemSuccess(usedItem, resPacket);
			}
			useItemRes(resPacket);
		});
	}

	/// <summary>
	/// Takes the amount from the pack of that id; a pack that reaches zero leaves the bag.
	/// </summary>
	public void DecreaseItemAmount(int iPackIdx_, int iDecAmount_)
	{
		Pack pack = Find(iPackIdx_);
		if (pack == null)
		{
			return;
		}
		pack.amount -= iDecAmount_;
		if (pack.amount <= 0)
		{
			bagItems.Remove(pack);
		}
	}

	public void RemoveItemByPackID(int iPackID_)
	{
		throw new NotImplementedException();
	}

	public int GetCurrentMaxIdx()
	{
		return bagItems.Count > 0 ? bagItems.Max(x => x.id) : 0;
	}

	public void AddAcquisitions(List<Acquisition> acquisitionList)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Packs go into the bag; equipment and treasures go to their services.
	/// </summary>
	public void AddAcquisition(Acquisition acq)
	{
		AddItems(acq.packs);
		foreach (Equipment equipment in acq.equipments)
		{
			TeldatiaModuleManager.dataModule.equipService.AddNewEquipment(equipment);
		}
		foreach (Treasure treasure in acq.treasures)
		{
			TeldatiaModuleManager.dataModule.treasureService.AddNewTreasure(treasure);
		}
		foreach (HolyTreasure holyTreasure in acq.holyTreasures)
		{
			TeldatiaModuleManager.dataModule.holyTreasureService.AddNewHolyTreasure(holyTreasure);
		}
	}

	public void AddPackages(List<Package> packageList)
	{
		packageList.ForEach(AddPackage);
	}

	public void AddPackage(Package package)
	{
		AddAcquisition(package.acquisition);
	}

	/// <summary>
	/// Each package, already in the bag, comes in once more for DOUBLE_COST diamonds a package;
	/// with too few diamonds nothing changes and resFunc gets false.
	/// </summary>
	public void GetDoublePackage(List<Package> doublePackageList, Action<bool> resFunc)
	{
		int cost = (int)ParameterData.Find(ParameterEnum.DOUBLE_COST) * doublePackageList.Count;
		if (itemEcoin.amount < cost)
		{
			resFunc(false);
			return;
		}
		AddItem(Constants.ItemId.SHOP_COIN, -cost);
		foreach (Package package in doublePackageList)
		{
			AddPackage(package);
			package.doubleCount++;
		}
		resFunc(true);
	}

	public Pack itemMoney
	{
		get { return FindByItemId(Constants.ItemId.MONEY); }
	}

	public Pack itemEcoin
	{
		get { return FindByItemId(Constants.ItemId.SHOP_COIN); }
	}

	public Pack itemAp
	{
		get { return FindByItemId(Constants.ItemId.ACTION_POINT); }
	}

	public Pack itemArenaPoint
	{
		get { return FindByItemId(Constants.ItemId.PVP_COIN); }
	}

	public Pack itemCp
	{
		get { throw new NotImplementedException(); }
	}

	public Pack itemFriendPoint
	{
		get { return FindByItemId(Constants.ItemId.FRIEND_POINT); }
	}

	public Pack itemHonor
	{
		get { return FindByItemId(Constants.ItemId.HONOR_COIN); }
	}

	public Pack itemTrial
	{
		get { return FindByItemId(Constants.ItemId.TRIAL_COIN); }
	}

	public Pack itemPurify
	{
		get { return FindByItemId(Constants.ItemId.PURIFY); }
	}

	public Pack storeRefreshTicket
	{
		get { throw new NotImplementedException(); }
	}

	public Pack clover
	{
		get { throw new NotImplementedException(); }
	}

	public Pack itemInfiniteTicket
	{
		get { return FindByItemId(Constants.ItemId.INFINITE_TICKET); }
	}

	public Pack purifyTicket
	{
		get { throw new NotImplementedException(); }
	}

	public ItemData GetItemDataById(long itemId)
	{
		return TeldatiaModuleManager.dataModule.LoadSourceData<ItemData>().FirstOrDefault(x => x.id == itemId);
	}

	public ItemAmount[] GetRandomItems(ItemGroupData[] itemGroup)
	{
		throw new NotImplementedException();
	}

	public ItemData[] GetAllRewards(ItemGroupData[] itemGroup)
	{
		throw new NotImplementedException();
	}
}
