/*
 * Declares VIP data: tables for levels and rewards, lookup by level, reward info lists set by
 * level through setVipRewardInfoList, and reward purchase with an int and Acquisition callback.
 */
using System;
using System.Collections.Generic;
using Packet;

public interface IVipService
{
    VipData[] GetVipData();
    VipRewardData[] GetVipRewardData();
    string itemIconName(long itemID);
    List<VipService.VipRewardInfo> vipRewardInfoList { get; set; }
    List<int> vipRewardBuyInfoList{ get; set;}
    void setVipRewardInfoList(int vipLevel);
    void GetBuyVipReward(Action<int, Acquisition> getRewardCallback);

    void GetVipBuyInfo(Action<int> callback);

    int rewardVipLevel { get; set; }

    VipData GetVipDataByLevel(long vipLevel);
}
