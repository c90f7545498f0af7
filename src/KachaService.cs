/*
 * Keeps the client's view of the kacha machines: the machine list cached as JSON in player prefs,
 * the double and sale activities that come with it, chart rank, sale counters and first-topup
 * status. Server packets arrive through the Merge methods and SaveVersionPacketRes.
 * MergeKachaGetDataPacketRes only stores JSON; LoadKachaDetail parses it lazily on the first
 * GetKachaList call after kachaList is null, then fills the activity lists, schedules one activity
 * timer and sorts the machines. The free-draw and activity timers are BaseCounter subclasses
 * registered with counterModule, and they call back into this service to refresh the homepage hint
 * or notify registered UI listeners.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Newtonsoft.Json;
using Packet;

public class KachaService : ServiceBase, IKachaService
{
    public const int NO_FREE_TIME = -1;

    public const int KACHA_TYPE_SINGLE = 0;
    public const int KACHA_TYPE_TEN = 1;
    public const int KACHA_TYPE_TICKET = 2;
    public const int KACHA_TYPE_FIRST = 3;
    public const int KACHA_TYPE_FREE = 4;

    public int SaleCount
    {
        get { return saleCount; }
    }

    public int SaleTenCount
    {
        get { return saleTenCount; }
    }

    public int ChartRank
    {
        get { return chartRank; }
    }

    public long ChartsRankPoint
    {
        get { return chartsRankPoint; }
    }

    public KachaDetail KachaUsedMachine { get; set; }


    /// <summary>
    /// Null means not parsed yet; ClearData sets it back to null so the next GetKachaList re-reads
    /// the stored JSON.
    /// </summary>
    private List<KachaDetail> kachaList;
    /// <summary>
    /// Both activity lists are cleared and refilled only when LoadKachaDetail parses stored data,
    /// so they stay empty until the machine list has been loaded once.
    /// </summary>
    private List<KachaDoubleActivity> doubleActiveList = new List<KachaDoubleActivity>();

    private List<KachaSaleActivity> saleActiveList = new List<KachaSaleActivity>();

    /// <summary>
    /// Multicast delegate built by RegisterUpdateActivityEvent and invoked by the UpdateActivity
    /// counter when an activity window starts or ends.
    /// </summary>
    private Action updateActivityEvent;

    /// <summary>
    /// Both start at -1, and HasCharts treats -1 in both fields as no weekly chart data.
    /// </summary>
    private int chartRank = -1;
    private long chartsRankPoint = -1;
    /// <summary>
    /// A value of 1 is what IsFirstTopupStatus reports as true; MergeKachaPacketRes changes 1 to 2
    /// after a shop-coin draw.
    /// </summary>
    private int firstTopupStatus;
    private int saleCount;
    private int saleTenCount;

    /// <summary>
    /// The one free-draw counter currently registered with counterModule; UpdateKachaFreeTimer
    /// replaces it each time.
    /// </summary>
    private KachaFreeTimer nowFreeTimer;

    /// <summary>
    /// Loads the list if needed and keeps machines whose local-time window [open, close) contains
    /// now, or whose open or close time is negative, meaning no window. Example: open 10:00, close
    /// 12:00, now 12:00 is excluded because the upper bound is exclusive. The list returned is new
    /// on each call and never null.
    /// </summary>
    public List<KachaDetail> GetKachaList()
    {
        LoadKachaDetail();
        List<KachaDetail> resList = new List<KachaDetail>();
        foreach (KachaDetail k in kachaList)
        {
            if (k.openTime < 0 || k.closeTime < 0)
            {
                resList.Add(k);
            }
            else
            {
                DateTime openTime = TeldatiaModuleManager.timeModule.ConvertToLocalTime(k.openTime);
                DateTime closeTime = TeldatiaModuleManager.timeModule.ConvertToLocalTime(k.closeTime);
                if (TeldatiaModuleManager.timeModule.Now.Ticks >= openTime.Ticks
                    && TeldatiaModuleManager.timeModule.Now.Ticks < closeTime.Ticks)
                {
                    resList.Add(k);
                }
            }
        }

        // 移除大轉蛋機
        KachaDetail bigAnnR = resList.FirstOrDefault(x => x.kachaType == 11);
        // Runs on the filtered list, so type 9 machines are hidden only while a type 11 machine is
        // itself inside its window.
        if (bigAnnR != null)
        {
            resList.RemoveAll(x => x.kachaType == 9);
        }

        // 移除友情轉
        KachaDetail friendKacha = resList.FirstOrDefault(x => x.kachaType == 12);
        // Same rule for type 12 replacing type 4: it applies only while a type 12 machine is
        // currently listed.
        if (friendKacha != null)
        {
            resList.RemoveAll(x => x.kachaType == 4);
        }

        return resList;
    }

    public int GetKachaVersion()
    {
        // Defaults to 0 when no version has been stored yet.
        return TeldatiaModuleManager.playerPrefsModule.GetInt("KachaVersion", 0, true);
    }

    public bool IsFirstTopupStatus()
    {
        return firstTopupStatus.Equals(1);
    }

    public bool HasSpecailKacha()
    {
        // Does not trigger LoadKachaDetail, so it reports false until something has loaded the
        // list.
        if (kachaList == null)
        {
            return false;
        }

        return kachaList.FirstOrDefault(x => Constants.KachaPlayerPrefs.IsSpecialKacha(x.kachaType)) != null;
    }

    /// <summary>
    /// 處理轉蛋機首抽、主頁紅點
    /// </summary>
    /// <param name="kachaInitPacket"></param>
    public void MergeKachaInitPacket(KachaInitPacket kachaInitPacket)
    {
        firstTopupStatus = kachaInitPacket.firstTopupStatus;
        // A freeHint of 1 turns the KACHA homepage hint on; any other value turns it off.
        dataModule.homepageService.SetupHints(SystemIdEnum.KACHA, kachaInitPacket.freeHint == 1 ? true : false);
    }

    /// <summary>
    /// 處理轉蛋機資料版本
    /// </summary>
    /// <param name="kachaVerCheckPacketRes"></param>
    public void MergeKachaVerCheckPacketRes(KachaVerCheckPacketRes kachaVerCheckPacketRes)
    {
        TeldatiaModuleManager.playerPrefsModule.SetInt("KachaVersion", kachaVerCheckPacketRes.version, true);
    }

    /// <summary>
    /// 處理轉蛋機資料
    /// </summary>
    /// <param name="kachaGetDataPacketRes"></param>
    public void MergeKachaGetDataPacketRes(KachaGetDataPacketRes kachaGetDataPacketRes)
    {
        // The whole response is stored, not just the machine list. A list already parsed is not
        // replaced here; the new data is used only after ClearData resets kachaList.
        string source = JsonConvert.SerializeObject(kachaGetDataPacketRes);
        TeldatiaModuleManager.playerPrefsModule.SetString("KachaDetail", source, true);
    }

    /// <summary>
    /// 處理轉蛋結果
    /// </summary>
    public void MergeKachaPacketRes(KachaPacketRes kachaPacketRes, int kachaType)
    {
        // A result can carry a partner, an acquisition, both or neither; each present part is
        // applied on its own.
        foreach (KachaResult result in kachaPacketRes.kachaResultList)
        {
            if (result.partner != null)
            {
                TeldatiaModuleManager.dataModule.partnerService.AddNewPartner(result.partner);
                // A new partner clears the sync flag so the check at the end of the method can
                // queue every partner again once the next star collection is reached.
                TeldatiaModuleManager.dataModule.partnerService.IsSyncStarCollectionAbility = false;
                TeldatiaModuleManager.dataModule.partnerService.AddNeedSyncPartnerID(result.partner.id);
            }
            if (result.acquisition != null)
            {
                TeldatiaModuleManager.dataModule.bagService.AddAcquisition(result.acquisition);
            }
        }

        // The change from 1 to 2 happens only on a shop-coin draw; other draws leave the status as
        // it is.
        if (Constants.KachaPlayerPrefs.IsShopCoinKacha(kachaType)
            && firstTopupStatus.Equals(1))
        {
            firstTopupStatus = 2;
        }

        chartRank = kachaPacketRes.chartsRank;
        chartsRankPoint = kachaPacketRes.chartsRankPoint;
        // A -1 in either sale count leaves both stored counts unchanged.
        if (kachaPacketRes.saleKachaSingleCount != -1 && kachaPacketRes.saleKachaTenCount != -1)
        {
            saleCount = kachaPacketRes.saleKachaSingleCount;
            saleTenCount = kachaPacketRes.saleKachaTenCount;
        }
        if (TeldatiaModuleManager.dataModule.partnerService.IsAchieveNextStarCollection()
            && !TeldatiaModuleManager.dataModule.partnerService.IsSyncStarCollectionAbility)
        {
            TeldatiaModuleManager.dataModule.partnerService.IsSyncStarCollectionAbility = true;
            foreach (Partner p in TeldatiaModuleManager.dataModule.partnerService.partners)
            {
                TeldatiaModuleManager.dataModule.partnerService.AddNeedSyncPartnerID(p.id);
            }
        }
        // Sent after every draw result, with whatever partner IDs were queued above.
        TeldatiaModuleManager.dataModule.partnerService.SendPartnerSyncPacket();
    }

    /// <summary>
    /// 排序轉蛋機，以便顯示
    /// </summary>
    private void SortKachaType()
    {
        // Rebuilds the list in group order: special, activity, shop coin, friend, money. A machine
        // matching none of the five checks is dropped from kachaList, and one matching several is
        // added once for each group it matches.
        List<KachaDetail> kachaResult = new List<KachaDetail>();

        kachaResult.AddRange(
            kachaList.Where(x => Constants.KachaPlayerPrefs.IsSpecialKacha(x.kachaType)).ToList());

        kachaResult.AddRange(
            kachaList.Where(x => Constants.KachaPlayerPrefs.IsActivityKacha(x.kachaType)).ToList());

        kachaResult.AddRange(
            kachaList.Where(x => Constants.KachaPlayerPrefs.IsShopCoinKacha(x.kachaType)).ToList());

        kachaResult.AddRange(
            kachaList.Where(x => Constants.KachaPlayerPrefs.IsFriendKacha(x.kachaType)).ToList());

        kachaResult.AddRange(
            kachaList.Where(x => Constants.KachaPlayerPrefs.IsMoneyKacha(x.kachaType)).ToList());

        kachaList = kachaResult;
    }

    private void LoadKachaDetail()
    {
        if (kachaList != null)
        {
            return;
        }

        // Set to an empty list before reading, so when no data is stored the list stays empty and
        // non-null and is not re-read until ClearData.
        kachaList = new List<KachaDetail>();

        string value = TeldatiaModuleManager.playerPrefsModule.GetString("KachaDetail", null, true);
        if (string.IsNullOrEmpty(value))
        {
            TeldatiaDebug.LogWarning("KachaService.LoadKachaDetail()：前端無轉蛋機資料！");
            return;
        }
        
        KachaGetDataPacketRes res = JsonConvert.DeserializeObject<KachaGetDataPacketRes>(value);
        kachaList = res.kachaDetail;

        doubleActiveList.Clear();
        doubleActiveList.AddRange(res.kachaDoubleActivity);

        saleActiveList.Clear();
        saleActiveList.AddRange(res.kachaSaleActivity);

        // The timer depends only on the activity lists, so it is created before sorting, right
        // after they are refilled.
        CreateUpdateActivityTimer();
        SortKachaType();
    }

    public void SaveVersionPacketRes(KachaVerCheckPacketRes versionRes)
    {
        // Applies the same -1 rule for sale counts as MergeKachaPacketRes, but leaves
        // firstTopupStatus untouched.
        chartRank = versionRes.chartsRank;
        chartsRankPoint = versionRes.chartsRankPoint;
        if (versionRes.saleKachaSingleCount != -1 && versionRes.saleKachaTenCount != -1)
        {
            saleCount = versionRes.saleKachaSingleCount;
            saleTenCount = versionRes.saleKachaTenCount;
        }
    }

    /// <summary>
    /// 指定的轉蛋機是否有雙倍券
    /// </summary>
    public bool IsDoubleActiveTime(int kachaType)
    {
        // True when any double activity that lists this machine type has now inside its local-time
        // window [start, end).
        if (doubleActiveList.Count <= 0)
        {
            return false;
        }

        var timeService = TeldatiaModuleManager.timeModule;
        DateTime nowTime = timeService.Now;

        foreach (var item in doubleActiveList)
        {
            if (!item.kachaType.Contains(kachaType))
                continue;

            if (timeService.ConvertToLocalTime(item.startTime) <= nowTime
                && nowTime < timeService.ConvertToLocalTime(item.endTime))
                return true;
        }

        return false;
    }

    /// <summary>
    /// 取得目前開啟的雙倍券活動
    /// </summary>
    /// <returns></returns>
    public KachaDoubleActivity GetDoubleActivityNow(int kachaType)
    {
        // Same search as IsDoubleActiveTime, but returns the first matching activity in list
        // order, or null.
        if (doubleActiveList.Count <= 0)
        {
            return null;
        }

        var timeService = TeldatiaModuleManager.timeModule;
        DateTime nowTime = timeService.Now;

        foreach (var item in doubleActiveList)
        {
            if (!item.kachaType.Contains(kachaType))
                continue;

            if (timeService.ConvertToLocalTime(item.startTime) <= nowTime
                && nowTime < timeService.ConvertToLocalTime(item.endTime))
                return item;
        }

        return null;
    }

    /// <summary>
    /// 登入活動頁面註冊
    /// 用來通知UI更新活動結束時間
    /// </summary>
    public void RegisterUpdateActivityEvent(Action updateEvent)
    {
        // Delegates combine, so registering the same handler twice makes it run twice; each
        // removal takes off one copy.
        updateActivityEvent += updateEvent;
    }

    /// <summary>
    /// 退出活動面板移除
    /// </summary>
    public void RemoveUpdateActivityEvent(Action updateEvent)
    {
        updateActivityEvent -= updateEvent;
    }

    /// <summary>
    /// 移除所有活動事件
    /// </summary>
    public void RemoveAllUpdateActivityEvent()
    {
        updateActivityEvent = null;
    }

    /// <summary>
    /// 指定的轉蛋機是否有折扣
    /// </summary>
    public bool IsSaleActiveTime(int kachaType)
    {
        if (saleActiveList.Count <= 0)
        {
            return false;
        }

        var timeService = TeldatiaModuleManager.timeModule;
        DateTime nowTime = timeService.Now;

        foreach (var item in saleActiveList)
        {
            if (!item.kachaType.Contains(kachaType))
                continue;
            // Logs the start and end of every activity that lists this type, even ones outside
            // their window.
            DateTime dt = timeService.ConvertToLocalTime(item.startTime);
            TeldatiaDebug.LogWarning("折扣開始 " + dt.ToString());
            dt = timeService.ConvertToLocalTime(item.endTime);
            TeldatiaDebug.LogWarning("折扣結束 " + dt.ToString());

            if (timeService.ConvertToLocalTime(item.startTime) <= nowTime
                && nowTime < timeService.ConvertToLocalTime(item.endTime))
                return true;
        }

        return false;
    }

    /// <summary>
    /// 取得目前活動中的指定轉蛋
    /// </summary>
    public KachaSaleActivity GetSaleActive(int kachaType)
    {
        // Same half-open window check as IsSaleActiveTime; returns the first active match in list
        // order, or null.
        if (saleActiveList.Count <= 0)
        {
            return null;
        }

        var timeService = TeldatiaModuleManager.timeModule;
        DateTime nowTime = timeService.Now;

        foreach (var item in saleActiveList)
        {
            if (!item.kachaType.Contains(kachaType))
                continue;

            if (timeService.ConvertToLocalTime(item.startTime) <= nowTime
                && nowTime < timeService.ConvertToLocalTime(item.endTime))
                return item;
        }

        return null;
    }

    /// <summary>
    /// 找無 當週排名資料
    /// </summary>
    /// <returns></returns>
    public bool HasCharts()
    {
        // Chart data counts as present unless both rank and points are still -1.
        if(chartRank == -1  &&  chartsRankPoint == -1)
        { return false; }
        return true;
    }

    public void ClearData()
    {
        // Only the machine list is reset; activity lists, sale counters, chart values and
        // registered counters remain until the next load replaces the lists.
        kachaList = null;
    }

    public void UpdateKachaFreeTimer()
    {
        // Finds the earliest NextFreeTime among the listed machines, skipping DateTime.MinValue,
        // and includes times already past. With no candidate the timer is set for
        // DateTime.MaxValue.
        DateTime nextNeedTime = DateTime.MaxValue;
        List<KachaDetail> kachaData = GetKachaList();
        DateTime nowTime = TeldatiaModuleManager.timeModule.Now;
        foreach (var item in kachaData)
        {
            DateTime t = item.NextFreeTime;
            if (t == DateTime.MinValue)
                continue;

            if (nextNeedTime >= t)
                nextNeedTime = t;
        }

        // Only one free timer is kept: any existing one is removed from counterModule before the
        // new one is added.
        if (nowFreeTimer == null)
        {
            nowFreeTimer = new KachaFreeTimer(this, nextNeedTime);
            TeldatiaModuleManager.counterModule.AddCounter(nowFreeTimer);
        }
        else
        {
            TeldatiaModuleManager.counterModule.RemoveCounter(nowFreeTimer);
            nowFreeTimer = new KachaFreeTimer(this, nextNeedTime);
            TeldatiaModuleManager.counterModule.AddCounter(nowFreeTimer);
        }

        // GetKachaList never returns null, so in effect the hint is updated only when at least one
        // machine is listed.
        if (kachaData != null && kachaData.Count > 0)
        {
            TeldatiaModuleManager.dataModule.homepageService.SetupHints(SystemIdEnum.KACHA, HasFreeKacha());
        }
    }

    /// <summary>
    /// True when any listed machine has a NextFreeTime other than MinValue that is at or before
    /// now.
    /// </summary>
    public bool HasFreeKacha()
    {
        List<KachaDetail> kachaData = GetKachaList();
        DateTime nowTime = TeldatiaModuleManager.timeModule.Now;

        foreach (var item in kachaData)
        {
            DateTime t = item.NextFreeTime;
            if (t == DateTime.MinValue)
                continue;

            if (nowTime >= t)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Shop-coin machines show the activity mark while a sale still has single or ten-draw slots
    /// left, or a double activity is running, or the type is 11. Activity machines always show it,
    /// and friend machines only when the type is 12. Example: discount_type 3 with cost.Count 3 and
    /// SaleTenCount 2 gives true; with SaleTenCount 3 the double check comes next.
    /// </summary>
    public bool IsShowActivity(KachaDetail kachaDetail)
    {
        if (Constants.KachaPlayerPrefs.IsShopCoinKacha(kachaDetail.kachaType))
        {
            if (IsSaleActiveTime(kachaDetail.kachaType))
            {
                var act = GetSaleActive(kachaDetail.kachaType);

                // discount_type 1 or 2 limits single draws by the number of cost entries; 1 or 3
                // limits ten draws the same way.
                if (act.discount_type == 1 || act.discount_type == 2)
                {
                    if (SaleCount < act.cost.Count)
                    {
                        return true;
                    }
                }
                if (act.discount_type == 1 || act.discount_type == 3)
                {
                    if (SaleTenCount < act.cost.Count)
                    {
                        return true;
                    }
                }
            }

            if (IsDoubleActiveTime(kachaDetail.kachaType))
            {
                return true;
            }

            if (kachaDetail.kachaType == 11)
            {
                return true;
            }
        }

        if (Constants.KachaPlayerPrefs.IsActivityKacha(kachaDetail.kachaType))
        {
            return true;
        }

        if (Constants.KachaPlayerPrefs.IsFriendKacha(kachaDetail.kachaType))
        {
            if (kachaDetail.kachaType == 12)
            {
                return true;
            }
        }

        return false;
    }

    #region Timer

    /// <summary>
    /// 建立轉蛋機更新計時器
    /// </summary>
    private void CreateUpdateActivityTimer()
    {
        // Works in server time units and picks the earliest future activity boundary. For each
        // item the start is taken if it is still ahead and earlier than the best so far; only
        // otherwise is the end considered. Example: now 100, A starts 150 and ends 300, B starts
        // 50 and ends 120; A gives 150, then B gives 120, so the timer fires at 120.
        DateTime nowTime = TeldatiaModuleManager.timeModule.Now;
        long time = TeldatiaModuleManager.timeModule.ConvertToServerTime(nowTime);
        long updateTime = long.MaxValue;

        foreach (var item in doubleActiveList)
        {
            if (time < item.startTime && item.startTime < updateTime)
            {
                updateTime = item.startTime;
            }
            else if (time < item.endTime && item.endTime < updateTime)
            {
                updateTime = item.endTime;
            }
        }

        foreach (var item in saleActiveList)
        {
            if (time < item.startTime && item.startTime < updateTime)
            {
                updateTime = item.startTime;
            }
            else if (time < item.endTime && item.endTime < updateTime)
            {
                updateTime = item.endTime;
            }
        }

        // When no start or end lies in the future, no counter is added.
        if (updateTime != long.MaxValue)
        {
            var t = new UpdateActivity(this, TeldatiaModuleManager.timeModule.ConvertToLocalTime(updateTime));
            TeldatiaModuleManager.counterModule.AddCounter(t);
        }
    }

    /// <summary>
    /// When the earliest free time is reached, recomputes HasFreeKacha and sets the KACHA homepage
    /// hint to match.
    /// </summary>
    private class KachaFreeTimer : BaseCounter
    {
        private KachaService kService;

        public KachaFreeTimer(KachaService service, DateTime freeTime) : base(freeTime)
        {
            kService = service;
        }

        public override IEnumerator TimeUp()
        {
            TeldatiaModuleManager.dataModule.homepageService.SetupHints(SystemIdEnum.KACHA, kService.HasFreeKacha());
            yield break;
        }
    }

    /// <summary>
    /// At the chosen activity boundary, calls every registered update handler, if any, so open
    /// panels can refresh their end times.
    /// </summary>
    private class UpdateActivity : BaseCounter
    {
        private KachaService kService;

        public UpdateActivity(KachaService service, DateTime finishedTime) : base(finishedTime)
        {
            kService = service;
        }

        public override IEnumerator TimeUp()
        {
            if (kService.updateActivityEvent != null)
            {
                kService.updateActivityEvent();
            }

            yield break;
        }
    }
    #endregion
}
