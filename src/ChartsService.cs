/*
 * Caches two server lists, the ranking activities and this player's info for each activity, and
 * answers queries from them without new requests. UpdateData refreshes both lists in order and
 * then fires onRefreshDetail; a broadcast handler registered through ChartsRefreshActivityPacketBc
 * runs it again. The query methods fall back to 0, a dash or false when an activity has no info.
 * Reward lists, player lists and exchanges are fetched on demand through callbacks. Player prefs
 * remember which activities were read and which rank rewards were already requested.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Packet;

/// <summary>
/// Keeps the ranking activities and this player's standing in each of them.
/// </summary>
public class ChartsService : ServiceBase, IChartsService {

    /// <summary>
    /// Callback type for onRefreshDetail, called with no arguments once UpdateData has finished.
    /// </summary>
    public delegate void OnRefresh();

    /// <summary>
    /// Each list is replaced whole, and only when its response has errorCode 0, so a failed request
    /// keeps the previous contents.
    /// </summary>
    private List<ChartsActivityDetail> activityDetails = new List<ChartsActivityDetail>();
    private List<ChartsMyActivityInfo> myActivityInfos = new List<ChartsMyActivityInfo>();

    public OnRefresh onRefreshDetail { get; set; }

    /// <summary>
    /// Fetches the activity list and this player's standing again, then calls onRefreshDetail.
    /// </summary>
    public IEnumerator UpdateData() {
        // The activity list is refreshed first and the contribution request waits for it;
        // onRefreshDetail runs even if either request failed.
        yield return SendChartsGetActivityPacket();

        yield return View.SendPacketAndWait<ChartsGetMyContributionPacketRes>(new ChartsGetMyContributionPacket(), resPacket => {
            if (resPacket.errorCode == 0) {
                myActivityInfos = resPacket.myActivityInfos;
            }
        });

        if (onRefreshDetail != null) {
            onRefreshDetail();
        }
    }

    /// <summary>
    /// 登入時註冊活動刷新廣播，收到後重新取得活動資料
    /// </summary>
    public void ChartsRefreshActivityPacketBc() {
        TeldatiaModuleManager.networkModule.AddPacketHandler<Packet.ChartsRefreshActivityPacketBc>(OnChartsRefreshActivityPacketBc, -1);
    }

    private void OnChartsRefreshActivityPacketBc(Packet.ChartsRefreshActivityPacketBc bcPacket) {
        // The handler cannot yield, so UpdateData is handed to TeldatiaThread.Start to run as a
        // coroutine.
        TeldatiaThread.Start(UpdateData());
    }

    public IEnumerator ChartsTimeupGetRankReward(UnityEngine.MonoBehaviour coroutineObject, ChartsActivityDetail detail) {
        // Waits for the activity's end, then asks for its rank rewards once; the reward of the
        // player's rank is marked as taken for that activity.
        while (TeldatiaModuleManager.timeModule.Now < TeldatiaModuleManager.timeModule.ConvertToLocalTime(detail.endTime)) {
            // Yields null between checks, and endTime is converted to local time again on every
            // check.
            yield return null;
        }
        // The key is the constant followed by the activity id; for activity 12 the text "12" is
        // appended.
        string key = Constants.Charts.IS_GET_RANK_REWARD_ACTIVITY + detail.activityId;
        if (TeldatiaModuleManager.playerPrefsModule.GetBool(key)) {
            yield break;
        }
        // The response is ignored; the key is written once the request returns, so later runs for
        // this activity stop at the check above.
        yield return View.SendPacketAndWait<ChartsGetActivityRewardListPacketRes>(new ChartsGetActivityRewardListPacket() { activityId = (int)detail.activityId }, resPacket => { });
        TeldatiaModuleManager.playerPrefsModule.SetBool(key, true);
    }

    public IEnumerator SendChartsGetActivityPacket() {
        yield return View.SendPacketAndWait<ChartsGetActivityPacketRes>(new ChartsGetActivityPacket(), resPacket => {
            if (resPacket.errorCode == 0) {
                activityDetails = resPacket.details;
            }
        });
    }

    public List<ChartsActivityDetail> GetChartsActivityDetail() {
        return activityDetails;
    }

    public List<ChartsActivityDetail> GetSortChartsActivityDetail() {
        // Running activities first, each group by its end time.
        DateTime now = TeldatiaModuleManager.timeModule.Now;
        // Now is read once, so every item is judged against the same moment. For example, running
        // A (ends on the 5th) and B (ends on the 3rd) with ended C (ends on the 1st) come out as
        // B, A, C.
        return activityDetails.OrderBy(x => IsRunning(x, now) ? 0 : 1).ThenBy(x => x.endTime).ToList();
    }

    public ChartsMyActivityInfo GetChartsMyActivityInfo(long activityId) {
        // Returns null when no info has that activityId; the getters below turn that into 0 or
        // false.
        return myActivityInfos.FirstOrDefault(x => x.activityId == activityId);
    }

    public void GetRankReward(long activityId, Action<List<ChartsRankReward>, int> endFunc) {
        ChartsGetActivityRewardListPacket packet = new ChartsGetActivityRewardListPacket() { activityId = (int)activityId };
        // endFunc receives the response's rewards and requiredContribution as they arrive.
        View.SendPacketToServer<ChartsGetActivityRewardListPacketRes>(packet, resPacket => endFunc(resPacket.rewards, resPacket.requiredContribution));
    }

    public void GetPlayerInfo(long activityId, Action<List<ChartsPlayerInfo>> endFunc) {
        GetChartsPacket packet = new GetChartsPacket() { activityId = (int)activityId };
        View.SendPacketToServer<GetChartsPacketRes>(packet, resPacket => endFunc(resPacket.players));
    }

    /// <summary>
    /// The personal and global variants differ only in the type constant sent to the server.
    /// </summary>
    public void GetPersonalExchangeList(long activityId, Action<List<ChartsExchangeReward>> endFunc) {
        GetExchangeList(activityId, Constants.Charts.TYPE_PERSONAL, endFunc);
    }

    public void GetGlobalExchangeList(long activityId, Action<List<ChartsExchangeReward>> endFunc) {
        GetExchangeList(activityId, Constants.Charts.TYPE_GLOBAL, endFunc);
    }

    public void ExchangePersonalReward(long activityId, int itemSid, Action<Acquisition> endFunc) {
        ExchangeReward(activityId, itemSid, Constants.Charts.TYPE_PERSONAL, endFunc);
    }

    public void ExchangeGlobalReward(long activityId, int itemSid, Action<Acquisition> endFunc) {
        ExchangeReward(activityId, itemSid, Constants.Charts.TYPE_GLOBAL, endFunc);
    }

    public int GetRank(long activityId) {
        ChartsMyActivityInfo info = GetChartsMyActivityInfo(activityId);
        // 0 stands for missing info, and GetRankToString shows it as a dash.
        return info != null ? info.myRank : 0;
    }

    public string GetRankToString(long activityId) {
        // No rank yet shows as a dash.
        int rank = GetRank(activityId);
        // Ranks above zero get thousands separators; 12345 becomes "12,345".
        return rank > 0 ? GetThousands(rank) : "-";
    }

    public int GetContribution(long activityId) {
        ChartsMyActivityInfo info = GetChartsMyActivityInfo(activityId);
        return info != null ? info.myContribution : 0;
    }

    public int GetRemainContribution(long activityId) {
        ChartsMyActivityInfo info = GetChartsMyActivityInfo(activityId);
        return info != null ? info.myRemainContribution : 0;
    }

    public int GetGlobalContribution(long activityId) {
        ChartsMyActivityInfo info = GetChartsMyActivityInfo(activityId);
        return info != null ? info.globalContribution : 0;
    }

    public bool HasGlobalReward(long activityId) {
        ChartsMyActivityInfo info = GetChartsMyActivityInfo(activityId);
        // hasGlobalReward is an int, and any positive value counts as a waiting reward.
        return info != null && info.hasGlobalReward > 0;
    }

    /// <summary>
    /// An activity is new until the player has looked at it (RecordKnowActivity).
    /// </summary>
    public bool IsNewActivity(long activityId) {
        return !TeldatiaModuleManager.playerPrefsModule.GetBool(Constants.Charts.IS_READ_ACTIVITY + activityId);
    }

    public void RecordKnowActivity(long activityId) {
        // Writes the flag that IsNewActivity negates, under the same key: IS_READ_ACTIVITY plus
        // the id.
        TeldatiaModuleManager.playerPrefsModule.SetBool(Constants.Charts.IS_READ_ACTIVITY + activityId, true);
    }

    public string GetThousands(int _value) {
        // N0 with the invariant culture always uses commas and no decimals; 1234567 becomes
        // "1,234,567".
        return _value.ToString("N0", System.Globalization.CultureInfo.InvariantCulture);
    }

    public ChartsActivityDetail GetChartsActivityDetailByType(int type) {
        // Returns the first activity of that type, or null if there is none; later activities of
        // the same type are not reachable here.
        return activityDetails.FirstOrDefault(x => x.type == type);
    }

    /// <summary>
    /// Whether an activity is new or a global reward is waiting, for the homepage's hint.
    /// </summary>
    public bool CheckChartsHint() {
        return CheckNewCharts() || CheckGlobalReward();
    }

    public bool CheckNewCharts() {
        // Both checks scan only the cached activity list, so an empty list before UpdateData gives
        // false.
        return activityDetails.Exists(x => IsNewActivity(x.activityId));
    }

    public bool CheckGlobalReward() {
        return activityDetails.Exists(x => HasGlobalReward(x.activityId));
    }

    private bool IsRunning(ChartsActivityDetail detail, DateTime now) {
        ITimeModule timeModule = TeldatiaModuleManager.timeModule;
        // Start is inclusive and end exclusive, so an activity whose end equals now counts as not
        // running.
        return timeModule.ConvertToLocalTime(detail.startTime) <= now && now < timeModule.ConvertToLocalTime(detail.endTime);
    }

    private void GetExchangeList(long activityId, int type, Action<List<ChartsExchangeReward>> endFunc) {
        ChartsGetExchangeListPacket packet = new ChartsGetExchangeListPacket() { activityId = (int)activityId, type = type };
        View.SendPacketToServer<ChartsGetExchangeListPacketRes>(packet, resPacket => endFunc(resPacket.rewards));
    }

    /// <summary>
    /// The exchanged items go to the bag; endFunc gets them, or null when the server refused.
    /// </summary>
    private void ExchangeReward(long activityId, int itemSid, int type, Action<Acquisition> endFunc) {
        ChartsExchangeRewardPacket packet = new ChartsExchangeRewardPacket() { activityId = (int)activityId, itemSid = itemSid, type = type };
        View.SendPacketToServer<ChartsExchangeRewardPacketRes>(packet, resPacket => {
            if (resPacket.errorCode == 0) {
                // The bag is updated here before endFunc runs, so the callback already sees the
                // new item in the bag.
                TeldatiaModuleManager.dataModule.bagService.AddAcquisition(resPacket.item);
            } else {
                MessageWindow.OpenServerError(resPacket.errorCode);
            }
            endFunc(resPacket.errorCode == 0 ? resPacket.item : null);
        }, true);
    }
}
