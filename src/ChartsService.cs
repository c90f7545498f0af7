using System;
using System.Collections;
using System.Collections.Generic;
using Packet;

/// <summary>
/// Keeps the ranking activities and this player's standing in each of them.
/// </summary>
public class ChartsService : ServiceBase, IChartsService {

    public delegate void OnRefresh();

    private List<ChartsActivityDetail> activityDetails = new List<ChartsActivityDetail>();
    private List<ChartsMyActivityInfo> myActivityInfos = new List<ChartsMyActivityInfo>();
    private const string KNOWN_ACTIVITY_KEY = "ChartsKnownActivity_";

    public OnRefresh onRefreshDetail { get; set; }

    /// <summary>
    /// Fetches the activity list and this player's standing again, then calls onRefreshDetail.
    /// </summary>
    public IEnumerator UpdateData() {
        yield return SendChartsGetActivityPacket();

        bool isReceived = false;
        var networkModule = TeldatiaModuleManager.networkModule;
        networkModule.AddPacketHandler<ChartsGetMyContributionPacketRes>(resPacket => {
            if (resPacket.errorCode == 0) {
                myActivityInfos = resPacket.myActivityInfos;
            }
            isReceived = true;
        }, 1);
        networkModule.SendPacket(new ChartsGetMyContributionPacket(), true);

        while (!isReceived) {
            yield return null;
        }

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
        TeldatiaThread.Start(UpdateData());
    }

    public IEnumerator ChartsTimeupGetRankReward(UnityEngine.MonoBehaviour coroutineObject, ChartsActivityDetail detail) {
        throw new NotImplementedException();
    }

    public IEnumerator SendChartsGetActivityPacket() {
        bool isReceived = false;
        var networkModule = TeldatiaModuleManager.networkModule;
        networkModule.AddPacketHandler<ChartsGetActivityPacketRes>(resPacket => {
            if (resPacket.errorCode == 0) {
                activityDetails = resPacket.details;
            }
            isReceived = true;
        }, 1);
        networkModule.SendPacket(new ChartsGetActivityPacket(), true);

        while (!isReceived) {
            yield return null;
        }
    }

    public List<ChartsActivityDetail> GetChartsActivityDetail() {
        throw new NotImplementedException();
    }

    public List<ChartsActivityDetail> GetSortChartsActivityDetail() {
        throw new NotImplementedException();
    }

    public ChartsMyActivityInfo GetChartsMyActivityInfo(long activityId) {
        throw new NotImplementedException();
    }

    public void GetRankReward(long activityId, Action<List<ChartsRankReward>, int> endFunc) {
        throw new NotImplementedException();
    }

    public void GetPlayerInfo(long activityId, Action<List<ChartsPlayerInfo>> endFunc) {
        throw new NotImplementedException();
    }

    public void GetPersonalExchangeList(long activityId, Action<List<ChartsExchangeReward>> endFunc) {
        throw new NotImplementedException();
    }

    public void GetGlobalExchangeList(long activityId, Action<List<ChartsExchangeReward>> endFunc) {
        throw new NotImplementedException();
    }

    public void ExchangePersonalReward(long activityId, int itemSid, Action<Acquisition> endFunc) {
        throw new NotImplementedException();
    }

    public void ExchangeGlobalReward(long activityId, int itemSid, Action<Acquisition> endFunc) {
        throw new NotImplementedException();
    }

    public int GetRank(long activityId) {
        throw new NotImplementedException();
    }

    public string GetRankToString(long activityId) {
        throw new NotImplementedException();
    }

    public int GetContribution(long activityId) {
        throw new NotImplementedException();
    }

    public int GetRemainContribution(long activityId) {
        throw new NotImplementedException();
    }

    public int GetGlobalContribution(long activityId) {
        throw new NotImplementedException();
    }

    public bool HasGlobalReward(long activityId) {
        ChartsMyActivityInfo info = myActivityInfos.Find(x => x.activityId == activityId);
        return info != null && info.hasGlobalReward > 0;
    }

    /// <summary>
    /// An activity is new until the player has looked at it (RecordKnowActivity).
    /// </summary>
    public bool IsNewActivity(long activityId) {
        return !TeldatiaModuleManager.playerPrefsModule.GetBool(KNOWN_ACTIVITY_KEY + activityId);
    }

    public void RecordKnowActivity(long activityId) {
        TeldatiaModuleManager.playerPrefsModule.SetBool(KNOWN_ACTIVITY_KEY + activityId, true);
    }

    public string GetThousands(int _value) {
        throw new NotImplementedException();
    }

    public ChartsActivityDetail GetChartsActivityDetailByType(int type) {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Whether an activity is new or a global reward is waiting, for the homepage's hint.
    /// </summary>
    public bool CheckChartsHint() {
        return CheckNewCharts() || CheckGlobalReward();
    }

    public bool CheckNewCharts() {
        return activityDetails.Exists(x => IsNewActivity(x.activityId));
    }

    public bool CheckGlobalReward() {
        return activityDetails.Exists(x => HasGlobalReward(x.activityId));
    }
}
