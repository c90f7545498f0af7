/*
 * Keeps the in-app store catalogue in step with the game server and runs purchases through a
 * platform SDK wrapper, then reports each purchase back to the server. GetVersion starts every
 * refresh: it compares the server's catalogue version with the saved one and asks for basic
 * account info. It then loads the goods list either from the server or from the local prefs cache.
 * When both replies have arrived, the product list goes to the SDK, and the single pending
 * GetVersionCallback gets 0 or an error code. A purchase stores the chosen product in buyProduct,
 * and SDK success or failure sends either a package level-up packet or a cash-buy packet; the
 * server reply then ends in BuyCallback. Subscribers added through CashInfoBcRefreshData are
 * called with 0 when a VIP broadcast arrives or an activity timer fires, and with GetVersion's
 * result when the server announces a new catalogue version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class IapSdkModule : TeldatiaModule, IIapSdkModule
{
    public const string CannotPaymentErrorMsg = "CannotPayment";
    /// <summary>
    /// Error code that GetProductListResponce passes to the pending GetVersionCallback when the SDK
    /// cannot load the product list.
    /// </summary>
    public const int CannotPaymentErrorCode = -99999;

    /// <summary>
    /// A non-zero value that matches a SelectiveKitLevelData id sends the next SDK purchase result
    /// down the package level-up path instead of the normal cash-buy path; BuyOneProduct(int)
    /// resets it to 0.
    /// </summary>
    public int productForPackageID = 0;
    public bool IsDoubleActionTime = false;

    /// <summary>
    /// Client-side view of one server goods entry, built from a Packet.CashGoods; it holds its
    /// module so it can read the owned list and the activity list.
    /// </summary>
    public class sellItemDetail
    {
        private IapSdkModule iapModule = null;

        /// <summary>
        /// Needs goods.getItems to hold at least one entry, since changeAmount reads index 0; an
        /// empty bounusGet list gives a bonus of 0.
        /// </summary>
        public sellItemDetail(Packet.CashGoods goods, IapSdkModule iIapModule)
        {
            this.iapModule = iIapModule;

            name = goods.SellTitle;

            costAmount = goods.sellPrice;
            changeAmount = goods.getItems[0].amount;
            bonusAmount = (goods.bounusGet.Count > 0) ? goods.bounusGet[0].amount : 0;
            
            anotherValue = goods.anotherValue;
            tagAtlas = "IAPStoreSystem1Atlas";

            // A tag of -1 clears the sprite, and tags 0 to 4 pick a frame sprite; any other value
            // leaves tagSprite null.
            switch (goods.tag)
            {
            case -1:
                tagSprite = String.Empty;
                break;
            case 0:             //Hot
                tagSprite = "ImgVIPFrame_001";
                break;
            case 1:             //Best price
                tagSprite = "ImgVIPFrame_003";
                break;
            case 2:             //  loser event
                tagSprite = "ImgVIPFrame_005";
                break;  
            case 3:             //  Discount
                tagSprite = "ImgVIPFrame_004";
                break;
            case 4:             //  new
                tagSprite = "ImgVIPFrame_002";
                break;
               
            } 

            iconSprite = goods.iconSprite;

            buyMessage = goods.sellText;

            rareTop = goods.rareTop;
            rareBottom = goods.rareBottom;
            // The server's numeric type is cast straight to the enum, so its values must match
            // enumItemType (0 normal up to 4 month_count).
            itemType = (enumItemType)goods.type;

            // Store-side product id sent to the SDK and matched against ServerProductList in
            // SellItemList.
            this.Platrome_Product_Id = goods.productId;

            // Server goods id, used for owned-goods lookups and in purchase packets.
            this.product_Id = goods.goodId;
        }

        public enum enumItemType
        {
            normal          = 0,
            normal_count    = 1,
            month_season    = 2,
            month_month     = 3,
            month_count     = 4,
        }

        public enum enumActionType
        {
            None,
            doubleType,
            randomType, 
        }

        public string name;
        public double costAmount;                       //販賣價格
        public int bonusAmount;                         //加碼數量
        public int changeAmount;                        //一般情況下贈送的數量
        public int anotherValue;
        public string tagAtlas;
        public string tagSprite;
        public string iconAtlas;
        public string iconSprite;
        public string buyMessage;

        public int rareTop;                             //  機率浮動:Max:上限
        public int rareBottom;                          //  機率浮動:Min:下限

        public enumItemType itemType;                   //  商品類型
        public int product_Id;                          //  商品Id
        public string Platrome_Product_Id;

        /// <summary>
        /// Remaining-time end point for subscription-like items: it is DateTime.MinValue for normal
        /// and normal_count items, for an empty owned list, and for goods the player does not own;
        /// otherwise it is the owned record's EndTime converted to local time.
        /// </summary>
        public DateTime timeLeft
        {
            get 
            {
                //一般商品
                if ((int)itemType == (int)enumItemType.normal || itemType == enumItemType.normal_count)
                {
                    return DateTime.MinValue;
                }
                //如果沒有服務器數據
                if (iapModule.alreadyHaved.Count == 0)
                {
                    return DateTime.MinValue;
                }
                // Matches the owned record by server goods id, not by platform product id.
                Packet.CashGoodsOwned aaa = (from x in iapModule.alreadyHaved where x.goodId == this.product_Id select x).FirstOrDefault();
                if (aaa != null)
                {
                    return TeldatiaModuleManager.timeModule.ConvertToLocalTime(aaa.EndTime);
                }
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Extra currency shown on top of changeAmount. Only the normal type has special rules:
        /// during the first-purchase state the bonus equals changeAmount, which doubles the amount;
        /// during a doubleType activity it is derived from the ratio; in every other case the fixed
        /// bonusAmount applies.
        /// </summary>
        public int GetBonusAmount(enumItemType itemType)
        {
            ActionTimeInfo tmpActionTimeInfo = IsActionTime();
            int tmpBonusAmount = 0;
            if ((int)itemType == (int)enumItemType.normal)
            {
                if (iapModule.IsFirstActionTime)
                {
                    tmpBonusAmount = changeAmount;
                }
                else
                {
                    if (null != tmpActionTimeInfo)
                    {
                        if (tmpActionTimeInfo.activityType == enumActionType.doubleType)
                        {
                            // Integer division runs before the cast, so Floor changes nothing. For
                            // example, changeAmount 33 and ratio 150 give 4950 / 100 = 49, and 49
                            // - 33 = 16 bonus; a ratio of 200 on 100 gives 200 - 100 = 100.
                            tmpBonusAmount = System.Convert.ToInt32((System.Math.Floor((double)((changeAmount * tmpActionTimeInfo.ratio) / 100)))) - changeAmount;
                        }
                        else
                        {
                            tmpBonusAmount = bonusAmount;
                        }
                    }
                    else
                    {
                        tmpBonusAmount = bonusAmount;
                    }
                }
            }
            else
            {
                tmpBonusAmount = bonusAmount;
            }

            return tmpBonusAmount;    
        }

        /// <summary>
        /// Returns the first activity in the module list whose start and end times (both inclusive)
        /// contain the time module's Now, or null. It does not look at this item, so every item
        /// gets the same answer at a given moment.
        /// </summary>
        public ActionTimeInfo IsActionTime()
        {
            if (this.iapModule.actionTimeInfoList.Count == 0)
            {
                return null;
            }
            DateTime dt = TeldatiaModuleManager.timeModule.Now;
            foreach (ActionTimeInfo info in iapModule.actionTimeInfoList)
            {
                if (info.ActionStartTime <= dt && dt <= info.ActionEndTime)
                {
                    return info;
                }
            }
            return null;

        }

        /// <summary>
        /// One server activity window, with its times converted to local time when it is built, so
        /// that the comparison in IsActionTime uses local time on both sides.
        /// </summary>
        public class ActionTimeInfo
        {
            public sellItemDetail.enumActionType activityType;
            public DateTime ActionStartTime;
            public DateTime ActionEndTime;
            public int ratio;
            public int activityId;
            public ActionTimeInfo(Packet.CashGoodsActivity cashGoodsActivity)
            {
                ITimeModule tModule = TeldatiaModuleManager.timeModule;

                this.activityType = (sellItemDetail.enumActionType)cashGoodsActivity.activityType;
                this.ActionStartTime = tModule.ConvertToLocalTime(cashGoodsActivity.activityStartTime);
                this.ActionEndTime = tModule.ConvertToLocalTime(cashGoodsActivity.activityEndTime);
                this.ratio = cashGoodsActivity.activityRate;
                activityId = cashGoodsActivity.activityId;
            }
        }
    }

    /// <summary>
    /// Catalogue version; it starts from the prefs value, or -1 if nothing is saved, and is sent
    /// with goods-list and purchase packets.
    /// </summary>
    public int Version = -1;
    /// <summary>
    /// Every goods entry from the last goods-list reply. SellItemList filters it for display, and
    /// successful purchases of count-limited items remove entries from it.
    /// </summary>
    public List<sellItemDetail> sellItemList = new List<sellItemDetail>();
    public List<sellItemDetail.ActionTimeInfo> actionTimeInfoList = new List<sellItemDetail.ActionTimeInfo>();
    /// <summary>
    /// Goods the player owns along with their end times. It is replaced by each basic-info reply
    /// and updated after a month_month purchase.
    /// </summary>
    public List<Packet.CashGoodsOwned> alreadyHaved = new List<Packet.CashGoodsOwned>();
    public List<string> TalkList = new List<string>();

    private IIapSdkInterface sdkInterface;

    private bool GetListSuccess = false;    //決定能不能儲值 - 已確認能否向Play Store get商品列表
    private bool NeedUpdate = false;        //要不要向Server get商品列表

    /// <summary>
    /// Counts the two replies that a refresh waits for, basic info and goods list;
    /// UpdateDataSuccess moves on only once it reaches 2.
    /// </summary>
    private int updateState = 0;

    public bool IsFirstTimeTopUpState  { get; set; }
    public bool IsFirstActionTime { get; set; }
    public bool IsCheckFirstActionTime  { get; set; }

    public bool IsItemListReady { get; private set; }

    private List<Packet.CashGoods> ServerProductList = new List<Packet.CashGoods>();
    private List<Packet.CashGoodsActivity> ActionTimeList = new List<Packet.CashGoodsActivity>();

    /// <summary>
    /// Builds a new filtered list on every read. First it keeps only items whose platform id
    /// appears in the last server goods list. Then it drops normal_count items the player already
    /// owns, so a one-time pack disappears once it has been bought.
    /// </summary>
    public List<sellItemDetail> SellItemList
    {
        get
        {
            var tmp = sellItemList.Where(x=> 
            {
                //  如果在這邊找不到，表示itemTable上有設定，但是service沒有設定
                var checkSellListItem = ServerProductList.FirstOrDefault(y => y.productId == x.Platrome_Product_Id);
                return checkSellListItem != null;
            }).ToList();
            return tmp.Where(x =>
            {
                if (x.itemType == sellItemDetail.enumItemType.normal_count)
                {
                    var userAlreadyHad = alreadyHaved.FirstOrDefault(y => y.goodId == x.product_Id);
                    return userAlreadyHad == null;
                }
                else
                {
                    return true;
                }
            }).ToList();
        }
    }
    public bool IsActionState { get; set; }

    /// <summary>
    /// Picks store items to offer when needECoin currency is short, looking only at normal and
    /// normal_count items.
    /// </summary>
    public List<sellItemDetail> GoodECoinList(int needECoin)
    {
        // Reads the goods id saved under "BuyProductId" (0 if absent); if that item alone covers
        // the need, the list holds just that item.
        int buyProductId = TeldatiaModuleManager.playerPrefsModule.GetInt("BuyProductId",0);
        List<sellItemDetail> tmpList = SellItemList.Where(x => (int)x.itemType == (int)IapSdkModule.sellItemDetail.enumItemType.normal || x.itemType == IapSdkModule.sellItemDetail.enumItemType.normal_count).ToList();
        sellItemDetail tmpProductDetail = tmpList.FirstOrDefault(x =>x.product_Id == buyProductId);
        int tmpValue=0;
        if(tmpProductDetail != null)
        {
            tmpValue = tmpProductDetail.changeAmount + tmpProductDetail.GetBonusAmount(tmpProductDetail.itemType);
        }
        if (tmpProductDetail != null && tmpValue >= needECoin)
        {
            return tmpList.Where(x => x.product_Id == buyProductId).ToList();
        }

        // Total per item is changeAmount plus the current bonus. For example, a need of 500
        // against totals 300, 600 and 1000 keeps the 600 and 1000 items, cheapest first.
        List<sellItemDetail> tmpList2 = tmpList.Where(x => x.changeAmount + x.GetBonusAmount(x.itemType)  >= needECoin).ToList();

        // If nothing covers the need, every candidate is returned, most expensive first.
        if (tmpList2.Count <= 0)
        {
            return tmpList.OrderByDescending(x => x.costAmount).ToList();
        }
        return tmpList2.OrderBy(x => x.costAmount).ToList();
    }

    public List<string> catTalkList 
    {
        get{ return TalkList.ToList();}
    }

    #region lifecycle
    public void OnDestroy()
    {
        Remove();
    }
    #endregion

    /// <summary>
    /// 取得 Iap 大型Banner 連結
    /// </summary>
    /// <returns>Iap Banner 連結</returns>
    public string bigBanner{ get; private set; }

    /// <summary>
    /// 取得 Iap 小型Banner 連結
    /// </summary>
    /// <returns>Iap Banner 連結</returns>
    public string smallBanner{ get; private set; }

    public bool IsOpenBigBanner { get; set; }

    //巴爾 機率
    public bool IsRandomPage { get; set; }
    public int getRandomAmount { get; set; }
    public int getRandomPercent { get; set; }



    #region Api
    /// <summary>
    /// Loads the saved version, picks the iOS SDK wrapper on iPhone and the Android wrapper on
    /// every other platform (including the editor), registers the two broadcast handlers, and then
    /// waits for the wrapper's own initialisation coroutine.
    /// </summary>
    public override System.Collections.IEnumerator Initialize()
    {
        IsItemListReady = false;
        Version = TeldatiaModuleManager.playerPrefsModule.GetInt("IapVersionKey", -1);

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            this.sdkInterface = new IapIOSManager();
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            this.sdkInterface = new IapAndroidManager();
        }
        else
        {
            this.sdkInterface = new IapAndroidManager();
        }

        INetworkModule netModule = TeldatiaModuleManager.networkModule;
        netModule.AddPacketHandler<Packet.CashInfoFromBackendToClientPacket>(OnCashInfoFromBackendToClientPacket);
        netModule.AddPacketHandler<Packet.CashRefreshVerPacket>(OnCashRefreshVerPacket);

        yield return StartCoroutine(this.sdkInterface.Initialize(this));
    }

    /// <summary>
    /// Server push with fresh VIP data; after storing it, every registered refresh subscriber is
    /// called with 0.
    /// </summary>
    public void OnCashInfoFromBackendToClientPacket(Packet.CashInfoFromBackendToClientPacket vipBc)
    {

        TeldatiaModuleManager.dataModule.playerService.vipLevel = vipBc.vipLevel;
        TeldatiaModuleManager.dataModule.playerService.vipExp = vipBc.nowPurchaseMoney;
        DoFunc();
    }

    //刷新商品Packet
    public void OnCashRefreshVerPacket(Packet.CashRefreshVerPacket verBc)
    {
        // The loading animation opens only when a subscriber will get the result.
        if(doFunc != null)
        {
            LoadingAnimation.Open(LoadingAnimationType.NoMask);
        }
        // A version broadcast reruns the whole refresh, and its result code goes to all
        // subscribers.
        GetVersion(delegate(int errorCode) {
            if (doFunc != null)
            {
                doFunc(errorCode);
            }
        });
    }

    /// <summary>
    /// Adds to a multicast delegate, so registering the same callback twice makes it run twice per
    /// event.
    /// </summary>
    public void CashInfoBcRefreshData(Action<int> _doFunc = null)
    {
        if (_doFunc != null)
        {
            doFunc += _doFunc;
        }
        
    }
    
    public void DoFunc()
    {
        if (doFunc != null)
        {
            doFunc(0);
        }
    }

    public void DelDoFunc(Action<int> _doFunc = null)
    {
        // Any non-null argument clears every subscriber, not only the one passed in, and a null
        // argument changes nothing.
        if (_doFunc != null)
        {
            doFunc = null;
        }

    }

    /// <summary>
    /// Unregisters both broadcast handlers and shuts down the SDK wrapper; OnDestroy calls it.
    /// </summary>
    public override void Remove()
    {
        INetworkModule netModule = TeldatiaModuleManager.networkModule;
        netModule.RemovePacketHandler<Packet.CashInfoFromBackendToClientPacket>();
        netModule.RemovePacketHandler<Packet.CashRefreshVerPacket>();

        this.sdkInterface.Remove();
    }

    private Action<int> doFunc = null;
    /// <summary>
    /// Only one refresh caller is tracked at a time: a new GetVersion overwrites the previous
    /// callback, and each completion path calls it once and then clears it.
    /// </summary>
    private Action<int> GetVersionCallback = null;

    /// <summary>
    /// 0:成功, 其餘為錯誤碼
    /// </summary>
    public void GetVersion(Action<int> callback)
    {
        // The callback is stored before any send, because the replies are handled in other methods
        // that report through this field.
        this.GetVersionCallback = callback;

        Packet.CashVerCheckPacket versionPack = new Packet.CashVerCheckPacket();
        
        this.SendPacketToServer<Packet.CashVerCheckPacketRes>(versionPack, delegate (Packet.CashVerCheckPacketRes resPacket)
        {
            if (resPacket.errorCode == 0)
            {
                this.updateState = 0;
                // A different version is saved to prefs at once. refreshState 1 forces a reload
                // even when the version matches.
                if (resPacket.version != this.Version)
                {
                    this.NeedUpdate = true;
                    this.Version = resPacket.version;
                    TeldatiaModuleManager.playerPrefsModule.SetInt("IapVersionKey", this.Version);
                }
                else if (resPacket.refreshState == 1)
                {
                    this.NeedUpdate = true;
                }
                // Basic info is always requested, whether or not the goods list is reloaded.
                Packet.CashGetBasicInfoPacket infoPack = new Packet.CashGetBasicInfoPacket{ version = this.Version };
                this.SendPacketToServer<Packet.CashGetBasicInfoPacketRes>(infoPack, this.OnGetInfoPacketRes);

                // With no update needed, the goods and activity lists saved in prefs stand in for
                // a server reply; if the goods cache is missing, a server fetch is forced instead.
                if (!this.NeedUpdate)
                {
                    var save1 = TeldatiaModuleManager.playerPrefsModule.GetObject<List<Packet.CashGoods>>("IapSellItemsFromServerKey");
                    if (save1 == null)
                    {
                        this.NeedUpdate = true;
                    }
                    else
                    {
                        var res = new Packet.CashGetGoodsListPacketRes{errorCode = 0};
                        res.cashGoods.AddRange(save1);
                        var save2 = TeldatiaModuleManager.playerPrefsModule.GetObject<List<Packet.CashGoodsActivity>>("IapActionTimeInfoFromServer");
                        if (save2 != null)
                        {
                           res.cashGoodsActivity.AddRange(save2);
                        }
                        // The cached reply goes through the same handler as a server reply, which
                        // counts it toward updateState and writes it back to prefs.
                        this.OnGetProductListRes(res);
                    }

                }

            }
            else
            {
                if (this.GetVersionCallback != null)
                    this.GetVersionCallback(resPacket.errorCode);
                this.GetVersionCallback = null;
            }

            // This also runs after the error branch, since NeedUpdate can still be true from an
            // earlier refresh that did not finish.
            if(this.NeedUpdate)
            {
                this.StartUpdate();
            }
        });
    }

    //拿商品List
    private void StartUpdate()
    {
        // UpdateDataSuccess clears NeedUpdate only after both replies have been counted.
        if (!this.NeedUpdate)
            return;

        this.updateState = 0;

        Packet.CashGetGoodsListPacket productPack = new Packet.CashGetGoodsListPacket {version = this.Version, osType = this.sdkInterface.OsType };

        // The cached goods list is deleted before the request, so a failed fetch leaves no old
        // cache for the next GetVersion, which then forces a server fetch.
        TeldatiaModuleManager.playerPrefsModule.DeleteKey("IapSellItemsFromServerKey");
        this.SendPacketToServer<Packet.CashGetGoodsListPacketRes>(productPack, this.OnGetProductListRes);

    }
    
    /// <summary>
    /// Replaces the talk messages, VIP values, first-purchase flags, banner links and owned goods,
    /// then counts as one of the two replies for UpdateDataSuccess.
    /// </summary>
    private void OnGetInfoPacketRes(Packet.CashGetBasicInfoPacketRes resPacket)
    {
        if (resPacket.errorCode == 0)
        {
            this.alreadyHaved.Clear();

            this.TalkList.Clear();
            this.TalkList.AddRange(resPacket.catMessage);
            TeldatiaModuleManager.dataModule.playerService.vipLevel = resPacket.vipLevel;
            TeldatiaModuleManager.dataModule.playerService.vipExp = resPacket.nowPurchaseMoney;
            // A firstTimeBuyState of any non-zero value makes normal items show a bonus equal to
            // their base amount; see GetBonusAmount.
            this.IsFirstActionTime = ((resPacket.firstTimeBuyState == 0) ? false : true);
            this.IsCheckFirstActionTime = this.IsFirstActionTime;
            this.IsFirstTimeTopUpState = ((resPacket.firstTimeTopUpState == 0) ? false : true);
            this.bigBanner = resPacket.bigBanner;
            this.smallBanner = resPacket.smallBanner;

            this.alreadyHaved.Clear();
            this.alreadyHaved.AddRange(resPacket.goodsOwned);

            checkIsDefaultPage();

            this.updateState++;
            this.UpdateDataSuccess();
        }
        else
        {
            if (this.GetVersionCallback != null)
                this.GetVersionCallback(resPacket.errorCode);
            this.GetVersionCallback = null;
        }
    }

    private void checkIsDefaultPage()
    {
        bool isMonthNotEndInFiveDays = false;
        bool isWeekNotEndInFiveDays = false;

        for (int i = 0; i < this.alreadyHaved.Count; i++)
        {
            DateTime  endTime = TeldatiaModuleManager.timeModule.ConvertToLocalTime(this.alreadyHaved[i].EndTime);
            if (this.alreadyHaved[i].type == (int)sellItemDetail.enumItemType.month_month)
            {
                if ((endTime - TeldatiaModuleManager.timeModule.Now).Days >= 5)
                {
                    isMonthNotEndInFiveDays = true;
                }
            }
            if(this.alreadyHaved[i].type == (int)sellItemDetail.enumItemType.month_season)
            {
                if ((endTime - TeldatiaModuleManager.timeModule.Now).Days >= 5)
                {
                    isWeekNotEndInFiveDays = true;
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the goods and activity lists from the reply and counts as the second reply for
    /// UpdateDataSuccess.
    /// </summary>
    private void OnGetProductListRes(Packet.CashGetGoodsListPacketRes resPacket)
    {
        if (resPacket.errorCode == 0)
        {
            this.ServerProductList.Clear();
            this.ServerProductList.AddRange(resPacket.cashGoods);
            this.ActionTimeList.Clear();
            this.ActionTimeList.AddRange(resPacket.cashGoodsActivity);

            this.sellItemList.Clear();
            foreach (var obj in resPacket.cashGoods)
            {
                sellItemDetail item = new sellItemDetail(obj, this);
                this.sellItemList.Add(item);
            }

            this.actionTimeInfoList.Clear();
            foreach (var actionTime in resPacket.cashGoodsActivity)
            {
                sellItemDetail.ActionTimeInfo item = new sellItemDetail.ActionTimeInfo(actionTime);
                this.actionTimeInfoList.Add(item);
                // Two timers per activity, one at its start and one at its end, call the refresh
                // subscribers so the UI can redraw when an offer begins or ends.
                TeldatiaModuleManager.counterModule.AddCounter(new ActivityUpdateTimer(item.ActionStartTime, this));
                TeldatiaModuleManager.counterModule.AddCounter(new ActivityUpdateTimer(item.ActionEndTime, this));
            }

            // IsActionTime does not depend on the item, so this is true exactly when SellItemList
            // is non-empty and some activity window contains now.
            this.IsActionState = false;
            for (int i = 0; i < SellItemList.Count; i++)
            {
                if (SellItemList[i].IsActionTime() != null)
                { 
                    this.IsActionState = true;
                    break;
                }
            }

            // The counter and completion check come before the save to prefs, so the subscribers'
            // callback runs before the cache is written.
            this.updateState++;
            this.UpdateDataSuccess();

            TeldatiaModuleManager.playerPrefsModule.SetObject("IapSellItemsFromServerKey", ServerProductList);
            TeldatiaModuleManager.playerPrefsModule.SetObject("IapActionTimeInfoFromServer", ActionTimeList);
        }
        else
        {
            if (this.GetVersionCallback != null)
                this.GetVersionCallback(resPacket.errorCode);
            this.GetVersionCallback = null;
        }
    }

    //等待拿完Cat Message跟 商品表
    private void UpdateDataSuccess()
    {
        // For example, after the info reply alone the count is 1 and nothing happens; the goods
        // reply brings it to 2, and the product list then goes to the SDK.
        if(this.updateState<2)
            return;

         this.NeedUpdate = false;

        this.GetProductList();
    }

    #region Google Iap Functions
    // Retrieve the product price list.
    private void GetProductList()
    {
        // The full unfiltered list goes to the SDK. With no wrapper, the response handler runs at
        // once with success set to true.
        if (this.sdkInterface != null)
            this.sdkInterface.GetAllProductList(this.sellItemList.ToArray());
        else
            this.GetProductListResponce(true, "sdkInterface not found.");
    }

    /// <summary>
    /// Ends a refresh: on success the pending GetVersion caller gets 0; on failure it gets
    /// CannotPaymentErrorCode and the error is logged.
    /// </summary>
    public void GetProductListResponce(bool success, string error)
    {
        if (success)
        {
            this.GetListSuccess = true;
            
            if (this.GetVersionCallback != null)
                this.GetVersionCallback(0);
            this.GetVersionCallback = null;
        }
        else
        {
            TeldatiaDebug.LogError("Get Product List error " + error);

            if (this.GetVersionCallback != null)
                this.GetVersionCallback(IapSdkModule.CannotPaymentErrorCode);
            this.GetVersionCallback = null;
        }
    }

    /// <summary>
    /// Single pending purchase callback; a new purchase replaces it, and it is cleared after its
    /// one call.
    /// </summary>
    private System.Action<long> BuyCallback = null;

    // Used to make a payment for a product.
    private void BuyOneProduct(string id, System.Action<long> callback)
    {
        TeldatiaDebug.LogWarning("BuyOneProduct");

        // The callback is stored even when no SDK wrapper exists, and in that case no purchase
        // starts.
        this.BuyCallback = callback;

        if (this.sdkInterface == null)
            return;
        this.sdkInterface.BuyProduct(id);
    }

    /// <summary>
    /// The product chosen by the last BuyOneProduct(int) call. The SDK success and failure handlers
    /// and the server replies all read it, so only one cash purchase can be in flight.
    /// </summary>
    sellItemDetail buyProduct = null;

    /// <summary>
    /// An id missing from SellItemList starts nothing and never calls the callback.
    /// </summary>
    public void BuyOneProduct(int productId, System.Action<long> callback)
    {
        if (this.sdkInterface == null)
            return;

        buyProduct = SellItemList.Where(x => x.product_Id == productId).FirstOrDefault();
        if (buyProduct != null)
        {
            this.productForPackageID = 0;
            BuyOneProduct(buyProduct.Platrome_Product_Id, callback);
        }
    }


    /// <summary>
    /// Receipt id from the last successful SDK purchase, kept for purchase tracking and cleared
    /// after a successful server reply.
    /// </summary>
    string receiptId = string.Empty;
    /// <summary>
    /// 點擊商城商品後，商店回復成功本地端呼叫
    /// </summary>
    /// <param name="base64Code">json.orderID</param>
    /// <param name="billingJson">json to string</param>
    public void OnBuyOneProductSuccess(string base64Code, string billingJson)
    {
        bool aaa = false;
        receiptId = base64Code;
        // Takes the package path only if productForPackageID is set and still found in
        // SelectiveKitLevelData; otherwise it takes the cash-buy path with buyProduct.
        if (productForPackageID != 0)
        {
            SelectiveKitLevelData[] levelData = TeldatiaModuleManager.dataModule.LoadSourceData<SelectiveKitLevelData>();
            aaa = levelData.FirstOrDefault(x => x.id == productForPackageID) != null ? true : false;
        }

        if (aaa)
        {
            Packet.PackageBuyLvUpPacket packet = new Packet.PackageBuyLvUpPacket();

            packet.id = productForPackageID;

            packet.system = this.sdkInterface.OsType;
            packet.confirmTransactions = base64Code;
            packet.billingData = billingJson;
            // The level sent is that of the matching SelectiveKitLevelData row.
            packet.lv = TeldatiaModuleManager.dataModule.LoadSourceData<SelectiveKitLevelData>().FirstOrDefault(x => x.id == productForPackageID).level;

            this.SendPacketToServer<Packet.PackageBuyLvUpPacketRes>(packet, delegate (Packet.PackageBuyLvUpPacketRes resPacket)
                {
                    SelectiveKitLevelData tmpData = TeldatiaModuleManager.dataModule.LoadSourceData<SelectiveKitLevelData>().FirstOrDefault(x=>x.id == productForPackageID);

                    if (tmpData != null)
                    {
					    TrackingSdkManager.Inst.TrackingPurchaseSuccess(tmpData.goodId);
                    }
                    TeldatiaModuleManager.dataModule.packageSystemService.OnPackageBuyLvUpPacketRes(resPacket);
                });
        }
        else
        {
            Packet.CashBuyPacket buyPacket;
            // activityId -1 marks a purchase outside any activity; otherwise the active activity's
            // id is sent.
            if (buyProduct.IsActionTime() == null)
            {
                buyPacket = new Packet.CashBuyPacket()
                {
                    goodId = buyProduct.product_Id,
                        confirmTransactions = base64Code,
                        billingData = billingJson,
                        version = Version,
                        activityId = -1,
                };
            }
            else
            {
                buyPacket = new Packet.CashBuyPacket()
                {
                    goodId = buyProduct.product_Id,
                        confirmTransactions = base64Code,
                        billingData = billingJson,
                        version = Version,
                        activityId = buyProduct.IsActionTime().activityId,
                };
            }
            this.SendPacketToServer<Packet.CashBuyPacketRes>(buyPacket , delegate (Packet.CashBuyPacketRes resPacket)
                {
                    TrackingSdkManager.Inst.TrackingPurchaseSuccess(buyProduct.Platrome_Product_Id);
                    OnBuyProductServerRes(resPacket);
                });
        }
    }

    /// <summary>
    /// Reports a failed SDK purchase to the server along the same two paths as success, with the
    /// error text in confirmTransactions; for cash purchases the caller always gets -1 through
    /// OnBuyProductFailServerRes.
    /// </summary>
    public void OnBuyOneProductFail(string error, string billingJson)
    {
        bool aaa= false;
        if (productForPackageID != 0)
        {
            SelectiveKitLevelData[] levelData = TeldatiaModuleManager.dataModule.LoadSourceData<SelectiveKitLevelData>();
            aaa = levelData.FirstOrDefault(x => x.id == productForPackageID) != null ? true : false;
        }

        if (aaa)
        {
            Packet.PackageBuyLvUpPacket packet = new Packet.PackageBuyLvUpPacket();

            packet.id = productForPackageID;

            packet.system = this.sdkInterface.OsType;
            packet.confirmTransactions = error;
            packet.billingData = billingJson;
            packet.lv = TeldatiaModuleManager.dataModule.LoadSourceData<SelectiveKitLevelData>().FirstOrDefault(x => x.id == productForPackageID).level;
            this.SendPacketToServer<Packet.PackageBuyLvUpPacketRes>(packet, TeldatiaModuleManager.dataModule.packageSystemService.OnPackageBuyLvUpFailPacketRes);

        }
        else
        {
            Packet.CashBuyPacket buyPacket;
            if (buyProduct.IsActionTime() == null)
            {
                buyPacket = new Packet.CashBuyPacket()
                {
                    goodId = buyProduct.product_Id,
                        confirmTransactions = error,
                        billingData = billingJson,
                        version = Version,
                        activityId = -1,
                };
            }
            else
            {
                buyPacket = new Packet.CashBuyPacket()
                {
                    goodId = buyProduct.product_Id,
                        confirmTransactions = error,
                        billingData = billingJson,
                        version = Version,
                        activityId = buyProduct.IsActionTime().activityId,
                };
            }
            this.SendPacketToServer<Packet.CashBuyPacketRes>(buyPacket , OnBuyProductFailServerRes);
        }
    }

    /// <summary>
    /// On success it applies the received items and VIP data before it completes the purchase
    /// callback; on error it passes the server's code to the callback.
    /// </summary>
    public void OnBuyProductServerRes(Packet.CashBuyPacketRes resPacket)
    {
        if (resPacket.errorCode == 0)
        {
            TeldatiaModuleManager.dataModule.bagService.AddAcquisition(resPacket.getItems);
            TeldatiaModuleManager.dataModule.playerService.vipLevel = resPacket.vipLevel;
            TeldatiaModuleManager.dataModule.playerService.vipExp = resPacket.nowPurchaseMoney;
            if (buyProduct.itemType == sellItemDetail.enumItemType.month_count ||
                buyProduct.itemType == sellItemDetail.enumItemType.month_count ||
                buyProduct.itemType == sellItemDetail.enumItemType.normal_count)
            {
                // Count-limited items are removed from the local list after a purchase so they are
                // not offered again before the next refresh.
                if (this.sellItemList.Contains(buyProduct))
                {
                    this.sellItemList.Remove(buyProduct);
                }
            }

            // Random extra for normal items is what the server gave beyond base plus bonus, as a
            // percentage of the base, rounded up. For example, 130 received on base 100 with bonus
            // 20 gives 10, which is 10%.
            if (buyProduct.itemType == sellItemDetail.enumItemType.normal)
            {
                //巴爾機率
                getRandomAmount = resPacket.getItems.packs[0].amount - (buyProduct.changeAmount + buyProduct.GetBonusAmount(buyProduct.itemType));
                double temp = (Convert.ToDouble(getRandomAmount) / Convert.ToDouble(buyProduct.changeAmount)) * 100;
                getRandomPercent = Convert.ToInt32(Math.Ceiling(temp));
            }


            // For month_month purchases the callback waits for the new end time from
            // OnCashGetTimeLeftPacketRes.
            if (buyProduct.itemType == sellItemDetail.enumItemType.month_month)
            {
                Packet.CashGetTimeLeftPacket timeReq = new Packet.CashGetTimeLeftPacket
                {
                    goodId = buyProduct.product_Id,
                    version = Version
                }; 

                this.SendPacketToServer<Packet.CashGetTimeLeftPacketRes>(timeReq, OnCashGetTimeLeftPacketRes);
            }
            else
            {
                if (this.BuyCallback != null)
                    this.BuyCallback(0);
                this.BuyCallback = null;
            }

            TrackingSdkManager.Inst.TrackingPurchase(buyProduct.costAmount,receiptId,buyProduct.Platrome_Product_Id);
            receiptId = string.Empty;
        }
        else
        {
            if (this.BuyCallback != null)
                this.BuyCallback(resPacket.errorCode);
            this.BuyCallback = null;
        }
    }

    /// <summary>
    /// Whatever the server replies, a reported SDK failure reaches the caller as -1.
    /// </summary>
    public void OnBuyProductFailServerRes(Packet.CashBuyPacketRes resPacket)
    {
        if (this.BuyCallback != null)
            this.BuyCallback(-1);
        this.BuyCallback = null;
    }


    
    public void OnCashGetTimeLeftPacketRes(Packet.CashGetTimeLeftPacketRes resPacket)
    {
        if (resPacket.errorCode == 0)
        {
            // Updates the owned record, or adds one, so timeLeft for this product shows the new
            // end time.
            var ownItem = this.alreadyHaved.FirstOrDefault(x => x.goodId == buyProduct.product_Id);
            if (ownItem == null)
            {
                this.alreadyHaved.Add(new Packet.CashGoodsOwned {goodId = buyProduct.product_Id, EndTime = resPacket.timeLeft,type = (int)buyProduct.itemType});
            }
            else
            {
                ownItem.EndTime = resPacket.timeLeft;
            }

            if (this.BuyCallback != null)
                this.BuyCallback(0);
            this.BuyCallback = null;
        }
        else
        {
            if (this.BuyCallback != null)
                this.BuyCallback(resPacket.errorCode);
            this.BuyCallback = null;
        }
    }
    #endregion Google Iap Functions

    /// <summary>
    /// The handler for reply type T is registered before the packet is sent, so the reply cannot
    /// arrive without a handler.
    /// </summary>
    private void SendPacketToServer<T>(object sendPacket , System.Action<T> responceEvent)
    {
        INetworkModule netModule = TeldatiaModuleManager.networkModule;
        netModule.AddPacketHandler<T>(responceEvent, 1);
        netModule.SendPacket(sendPacket);
    }

    /// <summary>
    /// Starts an SDK purchase for a package level. Its result goes to the package service callback
    /// and not to BuyCallback, which stays null; the product id must exist in
    /// SelectiveKitLevelData.
    /// </summary>
    public void BuyOneProductForPackageSystem(int productId, System.Action<int, Packet.Acquisition, int, int> callback)
    {
        this.productForPackageID = productId;
        TeldatiaModuleManager.dataModule.packageSystemService.setPackageBuyLvUpPacketCallBack(callback);

        this.BuyOneProduct(TeldatiaModuleManager.dataModule.LoadSourceData<SelectiveKitLevelData>().FirstOrDefault(x => x.id == productId).goodId, null);

    }

    #endregion

    public void OnGUI()
    {
        GUILayout.Space(20);
    }
    /// <summary>
    /// Counter that fires at an activity start or end time and calls the module's refresh
    /// subscribers with 0.
    /// </summary>
    public class ActivityUpdateTimer : BaseCounter
    {
        private IapSdkModule iapsdkModule;
        public ActivityUpdateTimer(DateTime updateTime, IapSdkModule _iapsdkModule)
            : base(updateTime)
        {
            this.iapsdkModule = _iapsdkModule;
        }

        public override System.Collections.IEnumerator TimeUp()
        {
            if (iapsdkModule == null)
            {    
                yield break;
            }

            iapsdkModule.DoFunc();
        }

    }
}
