/*
 * Declares store data access and actions. Network work is declared as IEnumerator routines for the
 * caller to step, while lookups read stores by type and goods by ID. Travel store end times and
 * per-store remind and watch state sit alongside these.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using Packet;

public interface IStoreService {

    StoreRefreshCostData GetRefreshCostData(RefreshGoodsPacketRes refreshGoodsPacketRes);
    int GetRefreshCostShopCoin(RefreshGoodsPacketRes refreshGoodsPacketRes);
    int StoreVersion { get; set; }
    List<Store> StoreList { get; set; }
    RefreshGoodsPacketRes GetGoodsPacket(Store store);
    Store GetStore(Store.StoreType storeType);
    StoreGoods GetStoreGoods(Store store, int storeGoodsId);
    int GetExcessRefreshCount(Store store);

    /// <summary>
    /// The completion action is optional and defaults to null.
    /// </summary>
    IEnumerator UpdateStoreData(Action _updateEndRefreshDataFunc = null);
    IEnumerator UpdateGoodsData(Store store);
    IEnumerator RefreshGoodsData(Store store);
    IEnumerator BuyGoods(Store store, StoreGoods storeGoods);

    bool GetResponse();

    void SaveTravelStoreEndTime(BattleResultPacketRes battleResultPacketRes);
    /// <summary>
    /// This overload takes the store ID and close time directly instead of a battle result.
    /// </summary>
    void SaveTravelStoreEndTime(long businessStoreId, long closeTime);
    void ClearTravelStoreKey();
    bool IsTravelStoreOpen();
    long GetTravelStoreLocalEndTime();

    //商店提示相关
    bool IsStoreRemind(Store store);
    void WatchStore(Store store);
    void ClearWatchStore(Store store);
}
