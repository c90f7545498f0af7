/*
 * Declares the contract for three timed purchase packages, named small money god, material and
 * level update. Each kind exposes its time as a long property and as a DateTime, along with an
 * is-over flag and an end-time setter. Purchases and open-time queries go out through Send methods
 * whose callbacks take an int first. The level-update purchase also has separate success and
 * failure response handlers. Action hooks for the button list, the home view and the first entry
 * to the home view are stored through set methods.
 */
using Packet;

public interface IPackageSystemService {

    #region get time

    //註冊小神精時間
    long SmallMoneyGodPackageReciprocalTime { get;}

    //註冊素材時間
    long MaterialPackageReciprocalTime { get;}

    //註冊升等箱時間
    long LevelUpdatePackageReciprocalTime { get;}

    System.DateTime getSmallMoneyGodPackageReciprocalTime();

    System.DateTime getMaterialPackageReciprocalTime();

    System.DateTime getLevelUpdatePackageReciprocalTime();

    bool getSmallMoneyGodPackageIsOver();

    bool getMaterialPackageIsOver();

    bool getLevelUpdatePackageIsOver();

    int BuyMaterialCount { get; set; }

    int ratioValue { get;}

    /// <summary>
    /// For level-update goods, the setter takes one ID while the getter returns a List&lt;long&gt;,
    /// and OnClearLevelUpdateGoodsPackageList sits beside them.
    /// </summary>
    void setLevelUpdateGoodsPackageList( long i_ItemId);

    System.Collections.Generic.List<long> getLevelUpdateGoodsPackageList();

    void OnClearLevelUpdateGoodsPackageList();

    void setSmallMoneyGodGoodsPackageList( long i_ItemId);

    /// <summary>
    /// Unlike the level-update getter, this returns a single long despite the List name, and the
    /// material getter below does the same.
    /// </summary>
    long getSmallMoneyGodGoodsPackageList();

    void setMaterialGoodsPackageList( long i_ItemId);

    long getMaterialGoodsPackageList();

    void setChangePackageBtnListEvent(System.Action i_ChangePackageBtnList);

    void ReMoveChangePackageBtnListEvent();

    void setCtrlCtrlHomeViewBtnEvent(System.Action i_CtrlHomeViewBtnEvent);

    void CtrlCtrlHomeViewBtnEvent();

    bool getUserIsFirstLogin();

    void OnInitializePacket(ValuePackageInitPacket initPacket);

    void SendPackageBuyTypePacket(ValuePackage i_ValuePackage, System.Action<int, System.Collections.Generic.List<Acquisition>> i_BuyPackageCallback);

    void SendPackageOpenTimePacket(ValuePackage i_ValuePackage, System.Action<int> i_getPackageOpenTimeCallBack);

    void SendPackageBuyLvUpPacket(long i_ItemId, int i_System, string i_confirmTransactions, string i_billingData, int lv, System.Action<int, Acquisition, int, int> i_getPackageBuyLvUpCallBack);


    void OnPackageBuyLvUpPacketRes(PackageBuyLvUpPacketRes resPacket);

    SelectiveKitLevelData[] getLvUpPackageData(int i_id);

    SelectiveKitDiamondData[] getMoneyGodPackageData(long i_id);

    SelectiveKitMaterialData[] getMaterialPackageData(long i_id);

    long[] getLvUpPackageItemCount(SelectiveKitLevelData i_SelectiveKitLevelData);

    void setPackageBuyLvUpPacketCallBack(System.Action<int, Acquisition, int, int> i_getPackageBuyLvUpCallBack);

    System.Collections.Generic.List<string> getSelectiveKitTipData(PackageSystemEnum.ePackageSystemType i_PackageSystemType);

    void setMaterialEndTime( long i_EndTime);

    void setSmallMoneyGodPackageEndTime( long i_EndTime);

    void setFirstInToHomeViewEvent(System.Action i_FirstInToHomeView);

    void getFirstInToHomeViewEvent();

    void setLvUpEndTime( long i_EndTime);

    void OnPackageBuyLvUpFailPacketRes(PackageBuyLvUpPacketRes resPacket);

    #endregion
}
