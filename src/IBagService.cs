/// <summary>
/// Bag contract: a list of Packet.Pack entries with lookup by pack id or item id, adding and
/// removing items, new-item tags, capacity checks, item use, and fixed accessors for currency-like
/// packs. Reward containers, such as acquisitions and packages, are added through their own
/// methods.
/// </summary>
public interface IBagService
{
	System.Collections.Generic.List<Packet.Pack> items { get; set; }

	/// <summary>
	/// Two keys exist: pack_id for a bag entry and item_id for the item kind, so use the lookup
	/// that matches the id you hold.
	/// </summary>
	Packet.Pack Find(long pack_id);

	Packet.Pack FindByItemId(long item_id);

	/// <summary>
	/// checkNew is true when omitted.
	/// </summary>
	bool AddItem(Packet.Pack iItem, bool checkNew = true);

	bool AddItem(long item_id, int amount);

	bool AddItems(System.Collections.Generic.IList<Packet.Pack> iItems, bool checkNew = true);

	bool InitBag(System.Collections.Generic.IList<Packet.Pack> iItems);

	bool RemoveItem(Packet.Pack iItem);

	bool RemoveItem(long packId, int amount);

	bool RemoveItemByItemId(long itemId, int amount);

	/// <summary>
	/// itemId is -1 when omitted.
	/// </summary>
	void RemoveNewTag(long itemId = -1);

	System.Collections.Generic.List<long> newItemIds { get; }

	bool IsItemFull(long itemId);

	/// <summary>
	/// Takes mail attachments and returns a list of Packet.Pack.
	/// </summary>
	System.Collections.Generic.IList<Packet.Pack> IsAddItemsFull(System.Collections.Generic.IList<Packet.MailAttachment> items);

	void UseItemSuccess(Packet.Pack usedItem, Packet.UseItemPacketRes resPacket);

	void UseItemPacket(Packet.Pack usedItem, System.Action<Packet.UseItemPacketRes> useItemRes);

	/// <summary>
	/// DecreaseItemAmount and RemoveItemByPackID take int indices and ids, while Find and
	/// RemoveItem take long ids.
	/// </summary>
	void DecreaseItemAmount(int iPackIdx_, int iDecAmount_);

	void RemoveItemByPackID(int iPackID_);

	int GetCurrentMaxIdx();

	void AddAcquisitions(System.Collections.Generic.List<Packet.Acquisition> acquisitionList);

	void AddAcquisition(Packet.Acquisition acq);

	void AddPackages(System.Collections.Generic.List<Packet.Package> packageList);

	void AddPackage(Packet.Package package);

	/// <summary>
	/// The outcome comes back through resFunc as a bool.
	/// </summary>
	void GetDoublePackage(System.Collections.Generic.List<Packet.Package> doublePackageList, System.Action<bool> resFunc);

	Packet.Pack itemMoney { get; }

	Packet.Pack itemEcoin { get; }

	Packet.Pack itemAp { get; }

	Packet.Pack itemArenaPoint { get; }

	Packet.Pack itemCp { get; }

	Packet.Pack itemFriendPoint { get; }

	Packet.Pack itemHonor { get; }

	Packet.Pack itemTrial { get; }

	Packet.Pack itemPurify { get; }

	Packet.Pack storeRefreshTicket { get; }

	Packet.Pack clover { get; }

	Packet.Pack itemInfiniteTicket { get; }

	Packet.Pack purifyTicket { get; }

	ItemData GetItemDataById(long itemId);

	Packet.ItemAmount[] GetRandomItems(ItemGroupData[] itemGroup);

	ItemData[] GetAllRewards(ItemGroupData[] itemGroup);
}
