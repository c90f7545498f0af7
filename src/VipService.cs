/*
 * Serves VIP level data and the VIP reward packs. setVipRewardInfoList turns one row of the reward
 * table into up to five VipRewardInfo entries, each carrying its item's limit from the bag
 * service. GetVipBuyInfo refreshes vipRewardBuyInfoList from the server, and GetBuyVipReward buys
 * the pack for rewardVipLevel; both register their response handler through SendPacketToServer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class VipService : ServiceBase, IVipService
{
    // vip升级的獎勵
    public class VipRewardInfo
    {
        public long itemID;
        public int itemAmount;
        public bool hightLightOn;
        public int itemLimit;

        /// <summary>
        /// Only a highlight value of 1 turns highlighting on; 0 or any other value leaves it off.
        /// </summary>
        public VipRewardInfo(long _itemID, int _itemAmount, int _hightLight)
        {
            itemID = _itemID;
            itemAmount = _itemAmount;
            hightLightOn = false;
            if (_hightLight == 1)
            {
                hightLightOn = true;
            }

            itemLimit = TeldatiaModuleManager.dataModule.bagService.GetItemDataById(itemID).limit;
        }
    }

    public VipService()
	{
	}

    public VipData[] GetVipData()
    {
        return TeldatiaModuleManager.dataModule.LoadSourceData<VipData>();
    }

    public VipRewardData[] GetVipRewardData()
    {
        return TeldatiaModuleManager.dataModule.LoadSourceData<VipRewardData>();
    }

    public string itemIconName(long itemID)
    {
        ItemData data = TeldatiaModuleManager.dataModule.bagService.GetItemDataById(itemID);
        return data.spriteName;
    }
        
    // vip獎勵箱
    public int rewardVipLevel { get; set; }
    public List<VipRewardInfo> vipRewardInfoList { get; set; }
    public List<int> vipRewardBuyInfoList { get; set; }

    public void setVipRewardInfoList(int vipLevel)
    {

        // The list is created once, then cleared and refilled in place on each call.
        if (vipRewardInfoList == null)
        {
            vipRewardInfoList = new List<VipRewardInfo>();
        }       

        if (vipRewardInfoList.Count > 0)
        {
            vipRewardInfoList.Clear();
        }

        // 獎勵一
        if (GetVipRewardData()[vipLevel].item_1 != null)
        {
            vipRewardInfoList.Add(
                new VipRewardInfo(GetVipRewardData()[vipLevel].item_1.id,
                GetVipRewardData()[vipLevel].itemAmount_1,
                GetVipRewardData()[vipLevel].hightLight_1)
                );
        }

        // 獎勵二
        if (GetVipRewardData()[vipLevel].item_2 != null)
        {
            vipRewardInfoList.Add(
                new VipRewardInfo(
                GetVipRewardData()[vipLevel].item_2.id,
                GetVipRewardData()[vipLevel].itemAmount_2,
                GetVipRewardData()[vipLevel].hightLight_2)
                );
        }

        // 獎勵三
        if (GetVipRewardData()[vipLevel].item_3 != null)
        {
            vipRewardInfoList.Add(
                new VipRewardInfo(
                GetVipRewardData()[vipLevel].item_3.id,
                GetVipRewardData()[vipLevel].itemAmount_3,
                GetVipRewardData()[vipLevel].hightLight_3)
                ); 
        }

        // 獎勵四
        if (GetVipRewardData()[vipLevel].item_4 != null)
        {
            vipRewardInfoList.Add(
                new VipRewardInfo(GetVipRewardData()[vipLevel].item_4.id,
                GetVipRewardData()[vipLevel].itemAmount_4,
                GetVipRewardData()[vipLevel].hightLight_4)
                );
        }
        // 獎勵五
        if (GetVipRewardData()[vipLevel].item_5 != null)
        {
            vipRewardInfoList.Add(
                new VipRewardInfo(GetVipRewardData()[vipLevel].item_5.id,
                GetVipRewardData()[vipLevel].itemAmount_5,
                GetVipRewardData()[vipLevel].hightLight_5)
                );
        }
    }

    public void GetBuyVipReward(Action<int, Packet.Acquisition> getRewardCallback)
    {
        // rewardVipLevel is read at send time, so it must be set before this call.
        var sendPacket = new Packet.VipBuyRewardPacket()
        {
            vipLevel = rewardVipLevel
        };

        SendPacketToServer<Packet.VipBuyRewardPacketRes>(sendPacket, (resPacket) =>
        {
            if (getRewardCallback != null)
            {
                // The callback gets the server's error code and the acquired reward unchanged.
                getRewardCallback(resPacket.errorCode, resPacket.getReward);
            }
        });
    }
     
    public void GetVipBuyInfo(Action<int> callback)
    {
        var packet = new Packet.VipGetInfoPacket();

        SendPacketToServer<Packet.VipGetInfoPacketRes>(packet, (resPacket) =>
        {
            // The list is reused, cleared and refilled with the server's vipPackCanBuy values in
            // order; the callback always gets 0.
            if (vipRewardBuyInfoList == null)
            {
                vipRewardBuyInfoList = new List<int>();
            }

            if (vipRewardBuyInfoList.Count > 0)
            {
                vipRewardBuyInfoList.Clear();
            }

            foreach (var i in resPacket.vipPackCanBuy)
            {
                vipRewardBuyInfoList.Add(i);
            }

            if (callback != null)
            {
                callback(0);
            }
        });
    }

    #region private functions
    private void SendPacketToServer<T>(object sendPacket, Action<T> responceEvent)
    {
        INetworkModule network = TeldatiaModuleManager.networkModule;

        // The response handler is added before the request is sent.
        network.AddPacketHandler(responceEvent);
        network.SendPacket(sendPacket);
    }
    #endregion

    /// <summary>
    /// Unlike setVipRewardInfoList, this matches on the vipLevel field rather than an index; it
    /// returns null when the table is missing, no row matches, or the search throws, which is
    /// logged first.
    /// </summary>
    public VipData GetVipDataByLevel(long vipLevel)
    {
        VipData[] vipDataArray = this.dataModule.LoadSourceData<VipData>();
        if (vipDataArray == null)
        {
            return null;
        }

        try
        {
            return vipDataArray.FirstOrDefault(x => x.vipLevel == vipLevel);
        }
        catch (Exception e)
        {
            TeldatiaDebug.LogError("取得Vip " + vipLevel + " 錯誤: " + e.ToString());
            return null;
        }
    }
}
