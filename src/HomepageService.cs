/*
 * Runs the homepage's client-side logic: a timed treasure-hunt reward, the banner URL list,
 * per-system hint flags, the cached list of closed systems, the bulletin URL, invite-code rewards
 * and the ranking list. Most requests go through SendPacketToServer, which registers a response
 * handler and then sends the packet. Many features keep one pending UI callback field, which a new
 * request overwrites and the response handler usually clears. Server replies are cached in fields
 * (closed systems, treasure condition, bulletin URL, invite data). Several checks read those
 * caches, so ShouldShowReward depends on the treasure condition reply and IsShowHintNow depends on
 * the closed-system reply.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Kept as a single service instance; its state lives for the session until OnDestroy, apart from
/// the values persisted through the player-prefs module.
/// </summary>
public class HomepageService : ServiceBase, IHomepageService {

    /// <summary>
    /// Values written to InviteAchievedReward.rewardState: 0 means not yet claimed, 1 means
    /// claimed; IsInviteCodeRewardCanReceive looks for state 0.
    /// </summary>
    public enum InviteRewardState{
        None=-1,
        Yet=0,
        Already=1,
    }

    /// <summary>
    /// Upper bound on RewardShowCount; CheckShowRule stops showing chests once the persisted count
    /// reaches this value.
    /// </summary>
    private const int ShowCountMax = 1000;
    private int NoRewardRatio = 50; // 尋寶沒有寶箱的機率
    /// <summary>
    /// Remaining treasure claims, set from the condition reply's remainTimes and decremented on
    /// each successful claim; at 0 or below no chest is shown.
    /// </summary>
    private int CanRewardCount;
    /// <summary>
    /// Cooldown length in minutes, used both for the post-claim wait and for the next stored wait
    /// time.
    /// </summary>
    private float RewardWaitMinute = 1f;
    private int RewardShowCount; // 寶箱出現的次數
    /// <summary>
    /// Chest chance out of the 1..99 roll in ShouldShowReward, set from the condition reply's
    /// probability; it stays 0 until that reply arrives.
    /// </summary>
    private int FindRewardRatio; // 尋寶有寶箱的機率
    /// <summary>
    /// Starts true so the first ShouldShowReward call loads the stored wait time and today's show
    /// count once.
    /// </summary>
    private bool IsCalculateRewardTimeYet = true;
    /// <summary>
    /// True only while the cooldown has elapsed; chests can appear only in that state.
    /// </summary>
    private bool IsWaitTimeZero;
    /// <summary>
    /// Multicast delegate; Add and Remove combine or detach handlers with += and -=.
    /// </summary>
    private System.Action ShowRewardEvent;

    /// <summary>
    /// Holds every image URL followed by every active URL from the last banner reply that differed
    /// from the stored list, in that order.
    /// </summary>
    private List<string> bannerUrlList = new List<string>();

    private GameInfoData[] gameInfo;
    public GameInfoData[] gameInfoData {
        get { return gameInfo; }
    }

    public bool IsDailyRewardChecked { get; set; }
    // 確認是否為第一次進入首頁
    public bool IsFirstTimeHomepage { get; set; }

    #region 初始化

    /// <summary>
    /// Sets up the broadcast handlers and session flags; the matching handlers are removed in
    /// OnDestroy.
    /// </summary>
    public override void Initialize() {
        RegistHintBroadcast();
        IsDailyRewardChecked = false;
        IsFirstTimeHomepage = true;

        gameInfo = TeldatiaModuleManager.dataModule.LoadSourceData<GameInfoData>();

        TeldatiaModuleManager.networkModule.AddPacketHandler<Packet.RefreshBannerPacketBc>(OnRefreshBannerPacketBc, -1);
    }

    public override void OnDestroy() {
        TeldatiaModuleManager.networkModule.RemovePacketHandler<Packet.HintPacketBc>();
        TeldatiaModuleManager.networkModule.RemovePacketHandler<Packet.RefreshBannerPacketBc>();
    }

    #endregion

    #region 尋寶機制

    // 計算倒數計時的時間
    public void CalculateRewardTime() {
        // Reads the persisted next-allowed time and either starts a countdown for the remaining
        // minutes or opens the window at once.
        IPlayerPrefsModule PlayerPrefsModule = TeldatiaModuleManager.playerPrefsModule;

        // The stored value is DateTime ticks written by WaitTimeFinished.
        var NowTicks = PlayerPrefsModule.GetLong("Homepage_Reward_Wait_Time_Key", true);
        var waitTime = new DateTime(NowTicks);
        var dif = TeldatiaModuleManager.timeModule.Now - waitTime;
        // A zero or negative difference means the stored time is still ahead of now. Example:
        // stored time 30 s ahead gives dif -0.5 min, so the coroutine waits 0.5 × 60 = 30 s. At
        // exactly 0 the coroutine receives 0 and waits the full RewardWaitMinute instead.
        if (dif.TotalMilliseconds <= 0) {
            // 尚未到達寶箱時間
            IsWaitTimeZero = false;
            // 計算剩餘時間
            TeldatiaThread.Start(WaitTimeFinished(-dif.TotalMinutes));
        } else {
            // 到達寶箱時間後才可尋找
            IsWaitTimeZero = true;
        }
        IsCalculateRewardTimeYet = false;
        // Restores the persisted show count, defaulting to 0, so ShowCountMax is enforced across
        // restarts.
        RewardShowCount = PlayerPrefsModule.GetInt("BonusCountToday", 0, true);
    }

    public void AddShowRewardEvent(System.Action _event) {
        ShowRewardEvent += _event;
    }

    public void RemoveShowRewardEvent(System.Action _event) {
        ShowRewardEvent -= _event;
    }

    // 收下寶藏
    public void GetRewardItem(System.Action<Packet.GetMonsterTreasurePacketRes> resPacket) {
        // The reply goes to OnGetMonsterTreasurePacketRes, which applies the reward before it
        // hands the packet to resPacket.
        SendGetMonsterTreasurePacket(resPacket);
    }

    // 當收下寶藏Response成功時 更新資訊
    public void OnRewardItemRes(Packet.Acquisition rewardItem) {
        // Adds the item to the bag, uses up one claim and closes the window. It then starts a full
        // RewardWaitMinute countdown, because 0 selects the default wait.
        TeldatiaModuleManager.dataModule.bagService.AddAcquisition(rewardItem);
        CanRewardCount--;
        IsWaitTimeZero = false;
        TeldatiaThread.Start(WaitTimeFinished(0));
    }

    /// <summary>
    /// Waits waitMinute minutes, or RewardWaitMinute when 0 is passed. It then stores now +
    /// RewardWaitMinute as the next-allowed time and reopens the window. A restart within that
    /// minute therefore makes CalculateRewardTime wait out the rest of it.
    /// </summary>
    private IEnumerator WaitTimeFinished(double waitMinute = 0) {
        if (waitMinute == 0) {
            yield return new WaitForSeconds(RewardWaitMinute * 60);
        } else {
            yield return new WaitForSeconds((float)waitMinute * 60);
        }
        // 更新狀態
        DateTime NextTime = TeldatiaModuleManager.timeModule.Now.AddMinutes(RewardWaitMinute);
        TeldatiaModuleManager.playerPrefsModule.SetLong("Homepage_Reward_Wait_Time_Key", NextTime.Ticks, true);
        IsWaitTimeZero = true;
    }

    // 決定是否要顯示寶箱
    public bool ShouldShowReward() {
        // 第一次尋找時 計算倒數可使用次數
        if (IsCalculateRewardTimeYet) {
            CalculateRewardTime();
        }

        // Gate checks come before the roll, so no random value is drawn while the cooldown is
        // running, claims are used up or the cap is reached.
        if (CheckShowRule() == false) {
            return false;
        }

        int total = 100;
        // Integer Random.Range excludes its maximum, so the roll is 1..99. With FindRewardRatio
        // 30, rolls 1–30 succeed, which is 30 of 99 outcomes; a ratio of 99 or more always
        // succeeds.
        int random = UnityEngine.Random.Range(1, total);
        if (random <= FindRewardRatio) {
            // Counts the shown chest in memory only; SaveDataToLocal or ResetReward writes it to
            // player prefs.
            UpdateShowRewardState();
            return true;
        }
        return false;
    }

    // 是否可出現寶箱 (必須等待時間倒數結束 且有取得次數)
    private bool CheckShowRule() {
        // All three conditions must hold: cooldown elapsed, claims remaining and the show count
        // below ShowCountMax.
        if (IsWaitTimeZero == false) {
            return false;
        }
        if (CanRewardCount <= 0) {
            return false;
        }
        if (RewardShowCount >= ShowCountMax) {
            return false;
        }
        return true;
    }

    // 當最終確認要顯示寶箱時 更新相關數值
    private void UpdateShowRewardState() {
        RewardShowCount++;
    }

    /// <summary>
    /// Clears the show count and remaining claims and persists the zero count right away.
    /// </summary>
    public void ResetReward() {
        RewardShowCount = 0;
        CanRewardCount = 0;
        TeldatiaThread.Stop(WaitTimeFinished());
        SaveDataToLocal();
    }

    public void SaveDataToLocal() {
        IPlayerPrefsModule PlayerPrefsModule = TeldatiaModuleManager.playerPrefsModule;
        PlayerPrefsModule.SetInt("BonusCountToday", RewardShowCount, true);
    }

    #endregion

    #region Set Banner

    private System.Action<Packet.GetBannerPacketRes> getBannerCallback;
    bool isBannerShowNow = true;

    /// <summary>
    /// Only one pending banner callback exists; a second call before the reply replaces the first.
    /// </summary>
    public void SendGetBannerPacket(System.Action<Packet.GetBannerPacketRes> callback) {
        getBannerCallback = callback;

        var Packet = new Packet.GetBannerPacket();

        var packetModule = TeldatiaModuleManager.networkModule;
        packetModule.AddPacketHandler<Packet.GetBannerPacketRes>((Packet.GetBannerPacketRes resPacket) => {
            bool hasDiffrence = false;
            // A different total count always counts as a change. With equal totals, entries are
            // compared by position: image URL x against list slot x, and active URL x against slot
            // x + imgUrls.Count. Example: 2 image and 2 active URLs compare slots 0,1 with the
            // images and slots 2,3 with the actives.
            if (bannerUrlList.Count != resPacket.imgUrls.Count + resPacket.activeUrls.Count) {
                hasDiffrence = true;
            } else {
                for (int i = resPacket.imgUrls.Count, x = 0; x < i; x++) {
                    if (bannerUrlList[x] != resPacket.imgUrls[x] || bannerUrlList[x + i] != resPacket.activeUrls[x]) {
                        hasDiffrence = true;
                        break;
                    }
                }
            }

            //發現不同的贊助資訊,再重新下載一次,不然就照舊了.
            if (hasDiffrence) {
                bannerUrlList.Clear();
                bannerUrlList.AddRange(resPacket.imgUrls);
                bannerUrlList.AddRange(resPacket.activeUrls);
                // Flags the banners for display again because their URLs changed; the UI can clear
                // the flag through IsBannerShowNow.
                isBannerShowNow = true;
            }

            // The callback is called for every reply, changed or not, and then dropped so a later
            // reply cannot call it twice.
            if (getBannerCallback != null) {
                getBannerCallback(resPacket);
            }
            getBannerCallback = null;
        }, 1);

        packetModule.SendPacket(Packet, true);
    }

    public void RemoveGetBannerCallback() {
        getBannerCallback = null;
    }
    #endregion

    #region hint相關

    /// <summary>
    /// Single listener called whenever hint data changes; SetHintCallback replaces any earlier
    /// listener.
    /// </summary>
    private System.Action getHintCallback;
    /// <summary>
    /// Server hint windows keyed by system id; each new hint for an id replaces the earlier one.
    /// </summary>
    protected Dictionary<int, Packet.Hint> hintArray = new Dictionary<int, Packet.Hint>();
    /// <summary>
    /// Local on/off flags keyed by system id, used by IsShowHintNow when no server window matches.
    /// </summary>
    protected Dictionary<int, bool> hintBoolArray = new Dictionary<int, bool>();

    public void SetHintCallback(System.Action callback) {
        getHintCallback = callback;
    }

    public void RegistHintBroadcast() {
        TeldatiaModuleManager.networkModule.AddPacketHandler<Packet.HintPacketBc>(OnHintPacketBroadcast, -1);
    }

    /// <summary>
    /// The other services inspect the packet first; this service then stores each hint by system
    /// id, and the last hint wins when a packet repeats an id.
    /// </summary>
    public void OnHintPacketBroadcast(Packet.HintPacketBc hintResPacket) {
        TeldatiaDebug.Log("收到hint封包 開始檢查");

        TeldatiaModuleManager.dataModule.achievementService.CheckHintPacket(hintResPacket);
        TeldatiaModuleManager.dataModule.mailService.CheckHintPacket(hintResPacket);
        TeldatiaModuleManager.dataModule.beginnerMissionService.CheckHintPacket(hintResPacket);
        TeldatiaModuleManager.dataModule.activityService.CheckHintPacket(hintResPacket);

        foreach (var hint in hintResPacket.hints) {
            if (hintArray.ContainsKey(hint.systemId)) {
                // Remove followed by Add avoids the exception Dictionary.Add throws on an existing
                // key.
                hintArray.Remove(hint.systemId);
            }

            hintArray.Add(hint.systemId, hint);
        }

        RunHintCallback();
    }

    protected void RunHintCallback() {
        if (getHintCallback != null) {
            getHintCallback();
        }
    }

    /// <summary>
    /// Returns null when no hint for the id has been received or set locally.
    /// </summary>
    public Packet.Hint GetHint(SystemIdEnum systemIdEnum) {
        var systemId = GetSystemId(systemIdEnum);
        if (hintArray.ContainsKey(systemId)) {
            return hintArray[systemId];
        }

        return null;
    }

    /// <summary>
    /// The id is the enum's integer value.
    /// </summary>
    public int GetSystemId(SystemIdEnum systemIdEnum) {
        SystemIdData[] gameTextDatas = dataModule.LoadSourceData<SystemIdData>();
        return (int)systemIdEnum;
    }

    public void SetupHints(SystemIdEnum systemIdEnum, bool bShow) {
        SetupHints(systemIdEnum, bShow, true);
    }

    /// <summary>
    /// Stores the local flag. When hiding a hint that is currently visible, it walks the windows in
    /// order. At the first open-ended window (expire -1) it sets the expiry to the current server
    /// time, which closes it. At the first window that contains now it stops and leaves it as is.
    /// bUpdate false skips notifying the listener.
    /// </summary>
    public void SetupHints(SystemIdEnum systemIdEnum, bool bShow, bool bUpdate) {
        var systemId = GetSystemId(systemIdEnum);
        if (hintBoolArray.ContainsKey(systemId)) {
            hintBoolArray[systemId] = bShow;
        }
        else {
            hintBoolArray.Add(systemId, bShow);
        }

        if (!bShow && IsShowHintNow(systemIdEnum)) {
            var timeModule = TeldatiaModuleManager.timeModule;
            var nowTime = timeModule.Now;
            var serverTime = timeModule.ConvertToServerTime(timeModule.Now);
            var hint = GetHint(systemIdEnum);
            if (hint != null) {
                for (int i = 0; i < hint.triggerTimes.Count; ++i) {
                    if (hint.expireTimes[i] == -1) {
                        hint.expireTimes[i] = serverTime;
                        break;
                    }
                    else {
                        if (hint.triggerTimes[i] <= serverTime && serverTime < hint.expireTimes[i]) {
                            break;
                        }
                    }
                }
            }
        }

        if (bUpdate) {
            RunHintCallback();
        }
    }

    /// <summary>
    /// Replaces the stored server hint for the id with a locally built one and notifies the
    /// listener.
    /// </summary>
    private void SetupHints(SystemIdEnum systemIdEnum, Packet.Hint newHint) {
        var systemId = GetSystemId(systemIdEnum);
        if (hintArray.ContainsKey(systemId)) {
            hintArray.Remove(systemId);
        }

        hintArray.Add(systemId, newHint);

        RunHintCallback();
    }

    /// <summary>
    /// Builds a hint with one window from local times converted to server time, so the same
    /// comparisons in IsShowHintNow apply to it.
    /// </summary>
    public void SetupHints(SystemIdEnum systemIdEnum, System.DateTime showTime, System.DateTime finishedTime) {
        var timeModule = TeldatiaModuleManager.timeModule;

        var newHint = new Packet.Hint();
        newHint.systemId = GetSystemId(systemIdEnum);
        newHint.triggerTimes.Add(timeModule.ConvertToServerTime(showTime));
        newHint.expireTimes.Add(timeModule.ConvertToServerTime(finishedTime));

        SetupHints(systemIdEnum, newHint);
    }

    public bool IsShowHintNow(SystemIdEnum systemIdEnum) {

        // Closed systems never show hints, and neither does any system before the closed-system
        // reply has been cached.
        if (!IsSystemOpen(systemIdEnum)) {
            return false;
        }
        var timeModule = TeldatiaModuleManager.timeModule;
        var nowTime = timeModule.Now;
        var serverTime = timeModule.ConvertToServerTime(timeModule.Now);
        var hint = GetHint(systemIdEnum);
        if (hint != null) {
            bool bFind = false;
            for (int i = 0; i < hint.triggerTimes.Count; ++i) {
                // An expiry of -1 marks an open-ended window that is active whatever its trigger
                // time is.
                if (hint.expireTimes[i] == -1) {
                    bFind = true;
                    break;
                } else {
                    // Windows include the start and exclude the end. Example: trigger 100 and
                    // expire 200 are active at 150 and at 100, but not at 200.
                    if (hint.triggerTimes[i] <= serverTime && serverTime < hint.expireTimes[i]) {
                        bFind = true;
                        break;
                    }
                }

            }
            if (bFind) {
                return bFind;
            }


        }

        // When no server window is active, the local flag from SetupHints decides, and an unset
        // flag means hidden.
        var systemId = GetSystemId(systemIdEnum);
        if (hintBoolArray.ContainsKey(systemId)) {
            return hintBoolArray[systemId];
        }

        return false;
    }

    /// <summary>
    /// Returns the earliest trigger or expiry time strictly after now, so the caller knows when
    /// visibility may next change. Example: triggers [100, 300], expires [200, 400] at time 250
    /// give 300. Open-ended -1 expiries never qualify. Int64.MaxValue means no hint exists or
    /// nothing is upcoming.
    /// </summary>
    public long FindNextHint(SystemIdEnum systemIdEnum) {
        var hint = GetHint(systemIdEnum);
        if (hint == null) {
            return Int64.MaxValue;
        }

        var timeModule = TeldatiaModuleManager.timeModule;
        var serverTime = timeModule.ConvertToServerTime(timeModule.Now);
        var minTime = Int64.MaxValue;
        for (int i = 0; i < hint.triggerTimes.Count; ++i) {
            if (hint.triggerTimes[i] > serverTime && hint.triggerTimes[i] < minTime) {
                minTime = hint.triggerTimes[i];
            }
            if (hint.expireTimes[i] > serverTime && hint.expireTimes[i] < minTime) {
                minTime = hint.expireTimes[i];
            }
        }

        return minTime;
    }
    #endregion

    #region packet通用相關

    /// <summary>
    /// The response handler is registered before the send so it is in place when the reply arrives.
    /// </summary>
    private void SendPacketToServer<T>(object sendPacket, System.Action<T> responceEvent) {
        var networkModule = TeldatiaModuleManager.networkModule;
        networkModule.AddPacketHandler<T>(responceEvent, 1);
        networkModule.SendPacket(sendPacket, true);
    }

    #endregion

    #region CheckSystemSwitch
    private System.Action<List<int>> UICallback_GetSystemCloseState;
    private Packet.CheckSystemSwitchPacketRes checkSystemClosePacket = null;

    /// <summary>
    /// Answers from the cache when possible. Otherwise it sends a request and keeps the callback; a
    /// null callback leaves an earlier pending one in place.
    /// </summary>
    public void GetSystemCloseState(System.Action<List<int>> callback) {
        if (checkSystemClosePacket != null) {
            if (callback != null) {
                callback.Invoke(checkSystemClosePacket.systemId);
            }
            return;
        }

        if (callback != null) {
            UICallback_GetSystemCloseState = callback;
        }

        SendCheckSystemSwitchPacket();
    }

    public void SendCheckSystemSwitchPacket() {
        // Cleared before sending and set again only by a successful reply.
        IsGetSystemOpenStateSuccess = false;
        var Packet = new Packet.CheckSystemSwitchPacket();
        SendPacketToServer<Packet.CheckSystemSwitchPacketRes>(Packet, OnCheckSystemSwitchPacketRes);
    }

    private void OnCheckSystemSwitchPacketRes(Packet.CheckSystemSwitchPacketRes resPacket) {
        // A failed reply changes nothing: the cache stays empty, the pending callback is kept and
        // the success flag stays false.
        if (resPacket.errorCode != 0) {
            return;
        }
        checkSystemClosePacket = resPacket;

        if ((object)UICallback_GetSystemCloseState != null) {
            UICallback_GetSystemCloseState.Invoke(checkSystemClosePacket.systemId);
            UICallback_GetSystemCloseState = null;
        }
        IsGetSystemOpenStateSuccess = true;
    }

    public bool IsSystemOpen(SystemIdEnum systemIdEnum) {
        if (checkSystemClosePacket == null) {
            return false;
        }

        var systemId = GetSystemId(systemIdEnum);
        // The reply lists closed system ids, so a system is open only when its id is absent.
        return !checkSystemClosePacket.systemId.Contains(systemId);
    }

    /// <summary>
    /// Drops the cache and any pending callback, so the next GetSystemCloseState call asks the
    /// server again.
    /// </summary>
    public void ResetSystemCloseType() {
        UICallback_GetSystemCloseState = null;
        checkSystemClosePacket = null;
    }
    #endregion

    #region GetMonsterTreasure

    private System.Action<Packet.GetMonsterTreasurePacketRes> UICallback_GetMonsterTreasuer;
    private System.Action<Packet.GetTreasureMonsterConditionPacketRes> UICallback_GetMonsterTreasuerCondition;
    private Packet.GetTreasureMonsterConditionPacketRes bonusMonsterCondition = null;
    public void SendGetMonsterTreasurePacket(System.Action<Packet.GetMonsterTreasurePacketRes> callback) {
        UICallback_GetMonsterTreasuer = callback;

        var Packet = new Packet.GetMonsterTreasurePacket();
        SendPacketToServer<Packet.GetMonsterTreasurePacketRes>(Packet, OnGetMonsterTreasurePacketRes);
    }

    /// <summary>
    /// A successful reply grants the item and restarts the cooldown. The UI callback receives the
    /// reply whether or not it succeeded, and is then cleared.
    /// </summary>
    private void OnGetMonsterTreasurePacketRes(Packet.GetMonsterTreasurePacketRes resPacket) {
        if (resPacket.errorCode == 0) {
            // 收下寶藏
            OnRewardItemRes(resPacket.rewardItem);
        }

        if ((object)UICallback_GetMonsterTreasuer != null) {
            UICallback_GetMonsterTreasuer.Invoke(resPacket);
            UICallback_GetMonsterTreasuer = null;
        }
    }

    public void ReleaseGetMonsterTreasurePacketCallback() {
        if ((object)UICallback_GetMonsterTreasuer != null) {
            UICallback_GetMonsterTreasuer = null;
        }

        if ((object)UICallback_GetMonsterTreasuerCondition != null) {
            UICallback_GetMonsterTreasuerCondition = null;
        }
    }

    /// <summary>
    /// With a cached reply the handler runs at once, which puts the cached remainTimes and
    /// probability back into CanRewardCount and FindRewardRatio. Otherwise the server is asked and
    /// the reply is cached.
    /// </summary>
    public void SendGetTreasureMonsterConditionPacket(System.Action<Packet.GetTreasureMonsterConditionPacketRes> callback) {
        if (callback != null) {
            UICallback_GetMonsterTreasuerCondition = callback;
        }

        if(bonusMonsterCondition != null) {
            OnGetTreasureMonsterConditionPacketRes(bonusMonsterCondition);
        } else {
            var Packet = new Packet.GetTreasureMonsterConditionPacket();
            SendPacketToServer<Packet.GetTreasureMonsterConditionPacketRes>(Packet, OnGetTreasureMonsterConditionPacketRes);
        }
    }

    private void OnGetTreasureMonsterConditionPacketRes(Packet.GetTreasureMonsterConditionPacketRes resPacket) {
        CanRewardCount = resPacket.remainTimes;
        FindRewardRatio = resPacket.probability;
        bonusMonsterCondition = resPacket;

        // This callback is not cleared after use; it stays until
        // ReleaseGetMonsterTreasurePacketCallback or a new non-null callback replaces it.
        if ((object)UICallback_GetMonsterTreasuerCondition != null) {
            UICallback_GetMonsterTreasuerCondition.Invoke(resPacket);
        }
    }

    #endregion

    #region GetBulletinUrl

    public string BulletinUrl { get; private set; }
    private System.Action<string> webCallback;

    /// <summary>
    /// A cached URL is returned at once only when a callback is given. Otherwise a request is sent
    /// and a 5 s timeout coroutine starts.
    /// </summary>
    public void GetBulletinUrl(System.Action<string> getCallback) {
        if (BulletinUrl != null && getCallback != null) {
            getCallback(BulletinUrl);
            return;
        }
        webCallback = getCallback;

        Packet.GetBulletinUrlPacket Packet = new Packet.GetBulletinUrlPacket();
        SendPacketToServer<Packet.GetBulletinUrlPacketRes>(Packet, resPacket => {
            if (webCallback != null) {
                webCallback(resPacket.bulletinUrl);
            }
            // Clearing the callback here stops waitBulletin from calling it again, and caching the
            // URL lets later calls skip the request.
            webCallback = null;
            BulletinUrl = resPacket.bulletinUrl;
        });

        TeldatiaThread.Start(waitBulletin());
    }

    /// <summary>
    /// After 5 s without a URL, the pending callback receives an empty string and is dropped. A
    /// reply that arrives later is still cached but calls nothing.
    /// </summary>
    IEnumerator waitBulletin() {
        yield return new WaitForSeconds(5.0f);

        if (string.IsNullOrEmpty(BulletinUrl) && webCallback != null) {
            webCallback(string.Empty);
            webCallback = null;
        }
    }
    #endregion

    #region GetInviteInfo

    public string InvitedSomeoneCode { get; private set; }
    public List<Packet.ItemAmount> SetupInvitedRewardList { get; private set; }
    public int InvitedCount { get; private set; }
    public int InvitedAchievedCount { get; private set; }
    public List<Packet.InviteAchievedReward> InviteCountAchievedRewardList { get; private set; }

    public void GetInviteInfo(Action<Packet.GetInviteInfoPacketRes> getCallback) {
        Packet.GetInviteInfoPacket Packet = new Packet.GetInviteInfoPacket();
        SendPacketToServer<Packet.GetInviteInfoPacketRes>(Packet, (Packet.GetInviteInfoPacketRes resPacket) => {
            if(resPacket.errorCode == 0){
                InvitedSomeoneCode = resPacket.invitedCode;
                SetupInvitedRewardList = resPacket.setupInvitedReward;
                InvitedCount = resPacket.invitedCount;
                InvitedAchievedCount = resPacket.achievedCount;
                InviteCountAchievedRewardList = resPacket.rewardList;

                // rewardState is a bit mask in which bit i is the claim state of list entry i.
                // Example: on a little-endian platform a value of 5 (binary 101) gives entries 0
                // and 2 state 1 and entry 1 state 0. Entries beyond the mask's bit count are set
                // to 0.
                var rewardStateBits = new System.Collections.BitArray(System.BitConverter.GetBytes(resPacket.rewardState));
                var rewardStateArray = rewardStateBits.Cast<bool>().Select(bit => bit?1:0).ToArray(); //true=1:false=0

                for(int i = 0; i < InviteCountAchievedRewardList.Count(); i++){
                    if(i < rewardStateArray.Length){
                        InviteCountAchievedRewardList[i].rewardState = rewardStateArray[i];
                    } else {
                        InviteCountAchievedRewardList[i].rewardState = 0;
                    }
                }

                // Updates the invite hint flag and notifies the hint listener.
                SetupHints(SystemIdEnum.INVITE_CODE, IsInviteCodeRewardCanReceive());
            }

            // The caller receives the reply even when it failed, in which case the cached invite
            // data is left unchanged.
            if(getCallback != null) {
                getCallback(resPacket);
            }

        });
    }

    /// <summary>
    /// True when any entry is unclaimed and its required count has been reached; false before the
    /// invite info has been loaded.
    /// </summary>
    public bool IsInviteCodeRewardCanReceive(){
        if(InviteCountAchievedRewardList == null){
            return false;
        }
        var castTarget = InviteCountAchievedRewardList.Find(x => 
            x.rewardState == 0 &&
            InvitedAchievedCount >= x.requiredAchievedCount );
        if(castTarget != null){
            return true;
        }
        return false;
    }

    public bool IsAlreadyInputSomeoneInvitedCode(){
        if(InvitedSomeoneCode == null || InvitedSomeoneCode == string.Empty){
            return false;
        }
        return true;
    }
    #endregion

    #region SendInviteCode

    /// <summary>
    /// A code already stored locally is rejected with errorCode 1 and no request is sent.
    /// </summary>
    public void SendInviteCodeToServer(string inviteCode, Action<Packet.GetInviteRewardPacketRes> callback) {
        if(IsAlreadyInputSomeoneInvitedCode()){
            if(callback != null){
                callback.Invoke(new Packet.GetInviteRewardPacketRes(){
                    errorCode = 1, // 已輸入過邀請碼
                });
            }
            return;
        }

        var Packet = new Packet.GetInviteRewardPacket() {
            inviteCode = inviteCode,
        };

        SendPacketToServer<Packet.GetInviteRewardPacketRes>(Packet, (Packet.GetInviteRewardPacketRes resPacket) => {
            if(resPacket.errorCode == 0){
                // Stores the code only after the server accepts it, which blocks later submissions
                // in this session.
                InvitedSomeoneCode = inviteCode;
            }

            if(callback != null) {
                callback(resPacket);
            }
        });
    }
    #endregion
#region SendInvitedCount

    /// <summary>
    /// Matches on the entry's index field, not its list position, and ignores rewardState. The list
    /// must be loaded by GetInviteInfo first, because Find on a null list throws.
    /// </summary>
    public bool IsInvitedCountCanReward(int index){
        var castTarget=InviteCountAchievedRewardList.Find(x => x.index == index);        
        if(castTarget != null && InvitedAchievedCount >= castTarget.requiredAchievedCount ){
            return true;
        }
        return false;
    }

    public void GetInvitedCountReward(Packet.InviteAchievedReward achievedData, Action<Packet.GetInviteAchievedRewardPacketRes> callback){
        GetInvitedCountReward(achievedData.index,callback);
    }

    /// <summary>
    /// When the count is not reached, the callback receives a local error code and nothing is sent.
    /// On success the items go to the bag, the entry is marked claimed and the hint is recomputed.
    /// </summary>
    public void GetInvitedCountReward(int index, Action<Packet.GetInviteAchievedRewardPacketRes> callback) {
        if(IsInvitedCountCanReward(index)){
            var Packet = new Packet.GetInviteAchievedRewardPacket() {
                rewardIndex = index,
            };

            SendPacketToServer<Packet.GetInviteAchievedRewardPacketRes>(Packet, (Packet.GetInviteAchievedRewardPacketRes resPacket) => {
                if(resPacket.errorCode == 0){
                    dataModule.bagService.AddAcquisition(resPacket.rewardItemList);

                    var castTarget=InviteCountAchievedRewardList.FirstOrDefault(x => x.index == index);
                    if(castTarget != null){
                        castTarget.rewardState = (int)InviteRewardState.Already;                        
                    }
                    SetupHints(SystemIdEnum.INVITE_CODE, IsInviteCodeRewardCanReceive());
                }
                if(callback != null) {
                    callback(resPacket);
                }
            });
        }else{
            if(callback != null) {
                var errorPacket = new Packet.GetInviteAchievedRewardPacketRes(){
                    errorCode = -330501 // 達成次數不足，無法領取
                };
                callback(errorPacket);
            }
        }

    }

    /// <summary>
    /// Asks the server for the current count only while some tier is still unreached. Example:
    /// required counts [1, 3, 5] with 5 achieved send no request.
    /// </summary>
    public void UpdateInvitedCount(){
        if(InviteCountAchievedRewardList == null){
            return;
        }

        var maxRequired = 0;
        foreach (var item in InviteCountAchievedRewardList)
        {
            if(item.requiredAchievedCount > maxRequired){
                maxRequired = item.requiredAchievedCount;
            }
        }

        if(InvitedAchievedCount >= maxRequired){ //全部都已經達成
            return;
        }

        var Packet = new Packet.GetInviteAchievedCountPacket();
        SendPacketToServer<Packet.GetInviteAchievedCountPacketRes>(Packet, (Packet.GetInviteAchievedCountPacketRes resPacket) => {
            // Only a positive count that differs from the stored one is applied, and only then is
            // the hint recomputed.
            if(resPacket.achievedCount>0 && resPacket.achievedCount != InvitedAchievedCount){
                InvitedAchievedCount = resPacket.achievedCount;
                SetupHints(SystemIdEnum.INVITE_CODE, IsInviteCodeRewardCanReceive());
            }
        });
    }
#endregion

#region GetSystemOpenState

    /// <summary>
    /// True after a successful closed-system reply; false while a request is pending or after a
    /// failed reply.
    /// </summary>
    public bool IsGetSystemOpenStateSuccess { get; private set; }

#endregion

#region IsBannerShowNow

    /// <summary>
    /// Set to true by the banner reply handler when the URL list changes; the UI can clear it once
    /// it has shown the banners.
    /// </summary>
    public bool IsBannerShowNow {
        get {
            return isBannerShowNow;
        }
        set {
            isBannerShowNow = value;
        }
    }

#endregion

#region GetRankingList

    public Packet.GetRankingListPacketRes GetRankingListPacketRes { get; private set; }
    private System.Action<Packet.GetRankingListPacketRes> UICallback_GetRankingList; // 取得排行榜

    /// <summary>
    /// On success the reply is cached and the callback runs and is cleared. On failure an error
    /// window shows the error code and the pending callback stays in place.
    /// </summary>
    public void SendGetRankingListPacket(System.Action<Packet.GetRankingListPacketRes> callback) {
        UICallback_GetRankingList = callback;

        var Packet = new Packet.GetRankingListPacket();
        SendPacketToServer<Packet.GetRankingListPacketRes>(Packet, (Packet.GetRankingListPacketRes resPacket) => {
            if(resPacket.errorCode == 0){
                GetRankingListPacketRes = resPacket;
                if((object)UICallback_GetRankingList != null) {
                    UICallback_GetRankingList.Invoke(resPacket);
                }
                UICallback_GetRankingList = null;
            } else {
                var gameTextModule = TeldatiaModuleManager.dataModule;
                string title = gameTextModule.GetGameText(GameTextEnum.ERROR_MESSAGE_TITLE);
                NewMessageWindow.ErrorCode(title, resPacket.errorCode, false, null, "確  定", false);
            }
        });
    }

    public void ReleaseGetRankingListCallback() {
        if((object)UICallback_GetRankingList != null) {
            UICallback_GetRankingList = null;
        }
    }

#endregion

#region Other

    /// <summary>
    /// Single listener for banner refresh broadcasts; registering again replaces the earlier one.
    /// </summary>
    private System.Action UICallback_RefreshBanner;

    public void RegisterRefreshBannerCallback(Action callback) {
        UICallback_RefreshBanner = callback;
    }

    public void ReleaseRefreshBannerCallback() {
        if((object)UICallback_RefreshBanner != null) {
            UICallback_RefreshBanner = null;
        }
    }

    /// <summary>
    /// Only forwards the broadcast to the UI; it does not fetch banners itself.
    /// </summary>
    private void OnRefreshBannerPacketBc(Packet.RefreshBannerPacketBc bcPacket) {
        if((object)UICallback_RefreshBanner != null) {
            UICallback_RefreshBanner();
        }
    }

#endregion
}
