/*
 * Keeps the client's state for three timed value packs (level-up, small money god and material):
 * their end times, their goods ids and the count of material buys. Login data comes in through
 * OnInitializePacket. Buying or opening a pack sends a packet, and the reply updates the bag, the
 * end times or the VIP values before the caller's callback runs. The level-up buy reply reaches
 * OnPackageBuyLvUpPacketRes or its fail twin through a callback stored beforehand. Views hook in
 * through single-slot actions that each setter replaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Packet;

/// <summary>
/// Timed value packages: level-up, small money god and material kits.
/// </summary>
public class PackageSystemService : ServiceBase, IPackageSystemService {

    /// <summary>
    /// Kept between the level-up buy request and its reply handlers. It is never cleared, so a
    /// later reply reaches the last callback set.
    /// </summary>
    private Action<int, Acquisition, int, int> packageBuyLvUpCallBack;
    /// <summary>
    /// Each of these three actions holds one listener. Setting one replaces the last, and each is
    /// called only when not null.
    /// </summary>
    private Action changePackageBtnListEvent;
    private Action ctrlHomeViewBtnEvent;
    private Action firstInToHomeViewEvent;

    /// <summary>
    /// Set from login data and raised by one after each successful material pack buy.
    /// </summary>
    public int BuyMaterialCount { get; set; }

    // End times of the three timed packs in server time; 0 while the pack is not on offer.
    private long smallMoneyGodEndTime;
    private long materialEndTime;
    private long levelUpdateEndTime;
    /// <summary>
    /// Level-up packs may be several, so their ids form a list. The other two packs keep one id
    /// each, and the last one set wins.
    /// </summary>
    private List<long> levelUpdateGoodsIds = new List<long>();
    private long smallMoneyGodGoodsId;
    private long materialGoodsId;

    /// <summary>
    /// The Reciprocal properties give the raw server end time; the get methods below convert it to
    /// local time.
    /// </summary>
    public long SmallMoneyGodPackageReciprocalTime {
        get { return smallMoneyGodEndTime; }
    }

    public long MaterialPackageReciprocalTime {
        get { return materialEndTime; }
    }

    public long LevelUpdatePackageReciprocalTime {
        get { return levelUpdateEndTime; }
    }

    public DateTime getSmallMoneyGodPackageReciprocalTime() {
        return TeldatiaModuleManager.timeModule.ConvertToLocalTime(smallMoneyGodEndTime);
    }

    public DateTime getMaterialPackageReciprocalTime() {
        return TeldatiaModuleManager.timeModule.ConvertToLocalTime(materialEndTime);
    }

    public DateTime getLevelUpdatePackageReciprocalTime() {
        return TeldatiaModuleManager.timeModule.ConvertToLocalTime(levelUpdateEndTime);
    }

    /// <summary>
    /// A pack counts as over once local now reaches its end time, so a time exactly equal to the
    /// end already counts as over.
    /// </summary>
    public bool getSmallMoneyGodPackageIsOver() {
        return TeldatiaModuleManager.timeModule.Now >= getSmallMoneyGodPackageReciprocalTime();
    }

    public bool getMaterialPackageIsOver() {
        return TeldatiaModuleManager.timeModule.Now >= getMaterialPackageReciprocalTime();
    }

    public bool getLevelUpdatePackageIsOver() {
        return TeldatiaModuleManager.timeModule.Now >= getLevelUpdatePackageReciprocalTime();
    }

    public int ratioValue {
        get { throw new NotImplementedException(); }
    }

    /// <summary>
    /// Ids only accumulate here. OnInitializePacket adds without clearing, so a second load keeps
    /// the first load's ids unless OnClearLevelUpdateGoodsPackageList runs in between.
    /// </summary>
    public void setLevelUpdateGoodsPackageList(long i_ItemId) {
        levelUpdateGoodsIds.Add(i_ItemId);
    }

    /// <summary>
    /// Returns the field itself, so changes made by the caller show up in this service.
    /// </summary>
    public List<long> getLevelUpdateGoodsPackageList() {
        return levelUpdateGoodsIds;
    }

    public void OnClearLevelUpdateGoodsPackageList() {
        levelUpdateGoodsIds.Clear();
    }

    public void setSmallMoneyGodGoodsPackageList(long i_ItemId) {
        smallMoneyGodGoodsId = i_ItemId;
    }

    public long getSmallMoneyGodGoodsPackageList() {
        return smallMoneyGodGoodsId;
    }

    public void setMaterialGoodsPackageList(long i_ItemId) {
        materialGoodsId = i_ItemId;
    }

    public long getMaterialGoodsPackageList() {
        return materialGoodsId;
    }

    public void setChangePackageBtnListEvent(Action i_ChangePackageBtnList) {
        changePackageBtnListEvent = i_ChangePackageBtnList;
    }

    public void ReMoveChangePackageBtnListEvent() {
        changePackageBtnListEvent = null;
    }

    public void setCtrlCtrlHomeViewBtnEvent(Action i_CtrlHomeViewBtnEvent) {
        ctrlHomeViewBtnEvent = i_CtrlHomeViewBtnEvent;
    }

    public void CtrlCtrlHomeViewBtnEvent() {
        if (ctrlHomeViewBtnEvent != null) {
            ctrlHomeViewBtnEvent();
        }
    }

    public bool getUserIsFirstLogin() {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Takes the packs on offer at login: each one's end time and goods by its type, and the
    /// material buys made so far.
    /// </summary>
    public void OnInitializePacket(ValuePackageInitPacket initPacket) {
        BuyMaterialCount = initPacket.materialBuyTimes;
        // If two packs share a type, the later one's end time stays. Level-up ids are all added,
        // while the money god and material ids take the later pack's.
        foreach (ValuePackage package in initPacket.packages) {
            switch (package.type) {
                case ValuePackage.ValuePackageType.LevelUp:
                    levelUpdateEndTime = package.finishTime;
                    setLevelUpdateGoodsPackageList(package.id);
                    break;
                case ValuePackage.ValuePackageType.GodofWealth:
                    smallMoneyGodEndTime = package.finishTime;
                    setSmallMoneyGodGoodsPackageList(package.id);
                    break;
                case ValuePackage.ValuePackageType.Material:
                    materialEndTime = package.finishTime;
                    setMaterialGoodsPackageList(package.id);
                    break;
            }
        }
    }

    public void SendPackageBuyTypePacket(ValuePackage i_ValuePackage, Action<int, List<Acquisition>> i_BuyPackageCallback) {
        // A diamond-bought pack: the items go to the bag and the price leaves it; a material pack
        // counts as one more bought.
        PackageBuyTypePacket packet = new PackageBuyTypePacket() { id = i_ValuePackage.id, type = (int)i_ValuePackage.type };
        View.SendPacketToServer<PackageBuyTypePacketRes>(packet, resPacket => {
            if (resPacket.errorCode == 0) {
                DataModule dm = TeldatiaModuleManager.dataModule;
                foreach (Acquisition items in resPacket.items) {
                    dm.bagService.AddAcquisition(items);
                }
                // The cost is taken by adding its negative amount: a price of 300 adds -300 to
                // that item.
                dm.bagService.AddItem(resPacket.cost.itemId, -resPacket.cost.amount);
                if (i_ValuePackage.type == ValuePackage.ValuePackageType.Material) {
                    BuyMaterialCount++;
                }
                // The button-list listener runs after the bag and the count are updated, so it
                // sees the new state.
                if (changePackageBtnListEvent != null) {
                    changePackageBtnListEvent();
                }
            }
            // The callback runs on failure too, with the server's error code and whatever items
            // the reply holds.
            i_BuyPackageCallback(resPacket.errorCode, resPacket.items);
        }, true);
    }

    public void SendPackageOpenTimePacket(ValuePackage i_ValuePackage, Action<int> i_getPackageOpenTimeCallBack) {
        // The pack's offer starts now; the server answers when it ends.
        PackageOpenTimePacket packet = new PackageOpenTimePacket() { id = i_ValuePackage.id, type = (int)i_ValuePackage.type };
        View.SendPacketToServer<PackageOpenTimePacketRes>(packet, resPacket => {
            if (resPacket.errorCode == 0) {
                // Only a successful reply moves an end time, and a type outside the three leaves
                // all of them alone.
                switch (i_ValuePackage.type) {
                    case ValuePackage.ValuePackageType.LevelUp:
                        setLvUpEndTime(resPacket.finishTime);
                        break;
                    case ValuePackage.ValuePackageType.GodofWealth:
                        setSmallMoneyGodPackageEndTime(resPacket.finishTime);
                        break;
                    case ValuePackage.ValuePackageType.Material:
                        setMaterialEndTime(resPacket.finishTime);
                        break;
                }
            }
            // The callback always gets the error code, which is 0 on success.
            i_getPackageOpenTimeCallBack(resPacket.errorCode);
        });
    }

    public void SendPackageBuyLvUpPacket(long i_ItemId, int i_System, string i_confirmTransactions, string i_billingData, int lv, Action<int, Acquisition, int, int> i_getPackageBuyLvUpCallBack) {
        // Sent with the store's receipt of a paid level-up pack.
        setPackageBuyLvUpPacketCallBack(i_getPackageBuyLvUpCallBack);
        // The callback is stored before sending because the reply goes to
        // OnPackageBuyLvUpPacketRes, not to a closure. The id travels as an int, so it has to fit
        // in one.
        PackageBuyLvUpPacket packet = new PackageBuyLvUpPacket() {
            id = (int)i_ItemId,
            system = i_System,
            confirmTransactions = i_confirmTransactions,
            billingData = i_billingData,
            lv = lv
        };
        View.SendPacketToServer<PackageBuyLvUpPacketRes>(packet, OnPackageBuyLvUpPacketRes, true);
    }

    /// <summary>
    /// On success the items go to the bag and the VIP level and purchase total are updated. The
    /// callback gets the error code, the items, the VIP level and the purchase total.
    /// </summary>
    public void OnPackageBuyLvUpPacketRes(PackageBuyLvUpPacketRes resPacket) {
        if (resPacket.errorCode == 0) {
            DataModule dm = TeldatiaModuleManager.dataModule;
            dm.bagService.AddAcquisition(resPacket.getItems);
            dm.playerService.vipLevel = resPacket.vipLevel;
            dm.playerService.vipExp = resPacket.nowPurchaseMoney;
        }

        // The stored callback runs whether or not the purchase succeeded; it is skipped only when
        // none was set.
        if (packageBuyLvUpCallBack != null) {
            packageBuyLvUpCallBack(resPacket.errorCode, resPacket.getItems, resPacket.vipLevel, resPacket.nowPurchaseMoney);
        }
    }

    public SelectiveKitLevelData[] getLvUpPackageData(int i_id) {
        // Every kit row with this id is returned, in source order; no match gives an empty array.
        return TeldatiaModuleManager.dataModule.LoadSourceData<SelectiveKitLevelData>().Where(x => x.id == i_id).ToArray();
    }

    public SelectiveKitDiamondData[] getMoneyGodPackageData(long i_id) {
        return TeldatiaModuleManager.dataModule.LoadSourceData<SelectiveKitDiamondData>().Where(x => x.id == i_id).ToArray();
    }

    public SelectiveKitMaterialData[] getMaterialPackageData(long i_id) {
        // The material packs of an item are its kit group.
        ItemData item = TeldatiaModuleManager.dataModule.bagService.GetItemDataById(i_id);
        // A missing item, or one without a kit group, gives an empty array, so callers never get
        // null.
        return item != null && item.kitGroup != null ? item.kitGroup : new SelectiveKitMaterialData[0];
    }

    public long[] getLvUpPackageItemCount(SelectiveKitLevelData i_SelectiveKitLevelData) {
        SelectiveKitLevelData d = i_SelectiveKitLevelData;
        // Always returns five amounts, amount1 to amount5 in that order.
        return new long[] { d.amount1, d.amount2, d.amount3, d.amount4, d.amount5 };
    }

    public void setPackageBuyLvUpPacketCallBack(Action<int, Acquisition, int, int> i_getPackageBuyLvUpCallBack) {
        packageBuyLvUpCallBack = i_getPackageBuyLvUpCallBack;
    }

    public List<string> getSelectiveKitTipData(PackageSystemEnum.ePackageSystemType i_PackageSystemType) {
        // Tips are matched by the enum's int value against kitType, and their contents come back
        // in source order.
        return TeldatiaModuleManager.dataModule.LoadSourceData<SelectiveKitTipData>().Where(x => x.kitType == (int)i_PackageSystemType).Select(x => x.content).ToList();
    }

    public void setMaterialEndTime(long i_EndTime) {
        materialEndTime = i_EndTime;
    }

    public void setSmallMoneyGodPackageEndTime(long i_EndTime) {
        smallMoneyGodEndTime = i_EndTime;
    }

    public void setFirstInToHomeViewEvent(Action i_FirstInToHomeView) {
        firstInToHomeViewEvent = i_FirstInToHomeView;
    }

    public void getFirstInToHomeViewEvent() {
        if (firstInToHomeViewEvent != null) {
            firstInToHomeViewEvent();
        }
    }

    public void setLvUpEndTime(long i_EndTime) {
        levelUpdateEndTime = i_EndTime;
    }

    /// <summary>
    /// A failed store purchase: the callback gets -1 whatever the server answered.
    /// </summary>
    public void OnPackageBuyLvUpFailPacketRes(PackageBuyLvUpPacketRes resPacket) {
        if (packageBuyLvUpCallBack != null) {
            packageBuyLvUpCallBack(-1, null, 0, 0);
        }
    }
}
