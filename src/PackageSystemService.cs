using System;
using System.Collections.Generic;
using Packet;

/// <summary>
/// Timed value packages: level-up, small money god and material kits.
/// </summary>
public class PackageSystemService : ServiceBase, IPackageSystemService {

    private Action<int, Acquisition, int, int> packageBuyLvUpCallBack;

    public int BuyMaterialCount { get; set; }

    public long SmallMoneyGodPackageReciprocalTime {
        get { throw new NotImplementedException(); }
    }

    public long MaterialPackageReciprocalTime {
        get { throw new NotImplementedException(); }
    }

    public long LevelUpdatePackageReciprocalTime {
        get { throw new NotImplementedException(); }
    }

    public DateTime getSmallMoneyGodPackageReciprocalTime() {
        throw new NotImplementedException();
    }

    public DateTime getMaterialPackageReciprocalTime() {
        throw new NotImplementedException();
    }

    public DateTime getLevelUpdatePackageReciprocalTime() {
        throw new NotImplementedException();
    }

    public bool getSmallMoneyGodPackageIsOver() {
        throw new NotImplementedException();
    }

    public bool getMaterialPackageIsOver() {
        throw new NotImplementedException();
    }

    public bool getLevelUpdatePackageIsOver() {
        throw new NotImplementedException();
    }

    public int ratioValue {
        get { throw new NotImplementedException(); }
    }

    public void setLevelUpdateGoodsPackageList(long i_ItemId) {
        throw new NotImplementedException();
    }

    public List<long> getLevelUpdateGoodsPackageList() {
        throw new NotImplementedException();
    }

    public void OnClearLevelUpdateGoodsPackageList() {
        throw new NotImplementedException();
    }

    public void setSmallMoneyGodGoodsPackageList(long i_ItemId) {
        throw new NotImplementedException();
    }

    public long getSmallMoneyGodGoodsPackageList() {
        throw new NotImplementedException();
    }

    public void setMaterialGoodsPackageList(long i_ItemId) {
        throw new NotImplementedException();
    }

    public long getMaterialGoodsPackageList() {
        throw new NotImplementedException();
    }

    public void setChangePackageBtnListEvent(Action i_ChangePackageBtnList) {
        throw new NotImplementedException();
    }

    public void ReMoveChangePackageBtnListEvent() {
        throw new NotImplementedException();
    }

    public void setCtrlCtrlHomeViewBtnEvent(Action i_CtrlHomeViewBtnEvent) {
        throw new NotImplementedException();
    }

    public void CtrlCtrlHomeViewBtnEvent() {
        throw new NotImplementedException();
    }

    public bool getUserIsFirstLogin() {
        throw new NotImplementedException();
    }

    public void OnInitializePacket(ValuePackageInitPacket initPacket) {
        throw new NotImplementedException();
    }

    public void SendPackageBuyTypePacket(ValuePackage i_ValuePackage, Action<int, List<Acquisition>> i_BuyPackageCallback) {
        throw new NotImplementedException();
    }

    public void SendPackageOpenTimePacket(ValuePackage i_ValuePackage, Action<int> i_getPackageOpenTimeCallBack) {
        throw new NotImplementedException();
    }

    public void SendPackageBuyLvUpPacket(long i_ItemId, int i_System, string i_confirmTransactions, string i_billingData, int lv, Action<int, Acquisition, int, int> i_getPackageBuyLvUpCallBack) {
        throw new NotImplementedException();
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

        if (packageBuyLvUpCallBack != null) {
            packageBuyLvUpCallBack(resPacket.errorCode, resPacket.getItems, resPacket.vipLevel, resPacket.nowPurchaseMoney);
        }
    }

    public SelectiveKitLevelData[] getLvUpPackageData(int i_id) {
        throw new NotImplementedException();
    }

    public SelectiveKitDiamondData[] getMoneyGodPackageData(long i_id) {
        throw new NotImplementedException();
    }

    public SelectiveKitMaterialData[] getMaterialPackageData(long i_id) {
        throw new NotImplementedException();
    }

    public long[] getLvUpPackageItemCount(SelectiveKitLevelData i_SelectiveKitLevelData) {
        throw new NotImplementedException();
    }

    public void setPackageBuyLvUpPacketCallBack(Action<int, Acquisition, int, int> i_getPackageBuyLvUpCallBack) {
        packageBuyLvUpCallBack = i_getPackageBuyLvUpCallBack;
    }

    public List<string> getSelectiveKitTipData(PackageSystemEnum.ePackageSystemType i_PackageSystemType) {
        throw new NotImplementedException();
    }

    public void setMaterialEndTime(long i_EndTime) {
        throw new NotImplementedException();
    }

    public void setSmallMoneyGodPackageEndTime(long i_EndTime) {
        throw new NotImplementedException();
    }

    public void setFirstInToHomeViewEvent(Action i_FirstInToHomeView) {
        throw new NotImplementedException();
    }

    public void getFirstInToHomeViewEvent() {
        throw new NotImplementedException();
    }

    public void setLvUpEndTime(long i_EndTime) {
        throw new NotImplementedException();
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
