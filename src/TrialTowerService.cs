using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Packet;

/// <summary>
/// Trial tower state: the floor reached, the enemy of a floor, battle HP, resets and searches.
/// The server keeps the floor, the partners' HP and the search's end; the searches used and the
/// search whose reward was taken are kept in the account's prefs.
/// </summary>
public class TrialTowerService : ServiceBase, ITrialTowerService
{
    /// <summary>Resets of the tower the player may make.</summary>
    const int RESET_MAX_COUNT = 1;

    public enum ChangeViewType
    {
        none,
        home,
        startBattle,
        endBattle
    }

    public enum RewardState
    {
    }

    /// <summary>
    /// The enemy player guarding a floor and the partners defending it.
    /// </summary>
    public class FloorEnemyInfo
    {
        public int playerId;
        public string nickName;
        public int vipLevel;
        public int rank;
        public string iconSprite;
        public Partner[] defenders;
    }

    private TrialTowerFloorInfo floorInfo = new TrialTowerFloorInfo() { floorId = 1, rivalPartnerInfo = new RivalPartnerInfo() };
    // The partners' HP the server keeps between battles; a partner not listed has its full HP.
    private List<PartnerHP> playerHpList = new List<PartnerHP>();
    private PartnerHP[] attackTeamHpList = new PartnerHP[0];
    private PartnerHP[] endAttackTeamHpList = new PartnerHP[0];
    private PartnerHP[] endDefendTeamHpList = new PartnerHP[0];
    private List<long> newDeadIds = new List<long>();
    private long[] attackTeamIds;
    private int usedResetCount;
    private bool searchState;
    private long searchTime;
    private Action searchFinishedCallback;

    public int FloorNow {
        get { return floorInfo.floorId; }
    }

    public int ResetCount {
        get { return Math.Max(0, ResetMaxCount - usedResetCount); }
    }

    public int SearchCount {
        get { return Math.Max(0, SearchMaxCount - TeldatiaModuleManager.playerPrefsModule.GetInt(Constants.TrialTower.TrialTowerSearchCountKey)); }
    }

    public int ResetMaxCount {
        get { return RESET_MAX_COUNT; }
    }

    /// <summary>
    /// The searches the player's VIP level allows.
    /// </summary>
    public int SearchMaxCount {
        get { return dataModule.playerService.vipData.trialTowerSearchTime; }
    }

    /// <summary>
    /// The mission whose battle (its map) the floor's fight takes place in.
    /// </summary>
    public MissionData mMissionData {
        get { return GetRewardDataNow().missionData; }
    }

    public void GetLevelEnemyInfo(int level, Action<FloorEnemyInfo> callback) {
        View.SendPacketToServer<TrialTowerGetEnemyPacketRes>(new TrialTowerGetEnemyPacket() { floorId = level }, res => callback(ToEnemyInfo(res.floorInfo)));
    }

    public RewardState RewardItemState {
        get { throw new NotImplementedException(); }
    }

    public bool IsCanFightClick() {
        return !IsSearchState() && !IsCanGetReward() && !IsFloorBeaten();
    }

    public bool IsCanGetReward() {
        return floorInfo.hasReward == 1;
    }

    public bool IsCanReset() {
        return ResetCount > 0 && !IsSearching();
    }

    public bool IsCanStartSearch() {
        return !IsSearchState() && (SearchCount > 0 || IsVipAddCount());
    }

    /// <summary>
    /// Chosen to search, the search not sent yet, with searches left.
    /// </summary>
    public bool IsCanSearchClick() {
        return searchState && searchTime == 0 && SearchCount > 0;
    }

    public bool IsSearchButAcountEmpty() {
        return searchState && searchTime == 0 && SearchCount <= 0;
    }

    public bool IsSearching() {
        return searchTime != 0 && GetSearchTime() > TimeSpan.Zero;
    }

    public bool IsSearchFinished() {
        return searchTime != 0 && !IsSearching() && !IsGetSearchRewardFinished();
    }

    /// <summary>
    /// From choosing to search to the next reset the floor is not fought.
    /// </summary>
    public bool IsSearchState() {
        return searchState || searchTime != 0;
    }

    public bool IsGetSearchRewardFinished() {
        return searchTime != 0 && TeldatiaModuleManager.playerPrefsModule.GetLong(Constants.TrialTower.TrialTowerSearchRewardFinishedKey) == searchTime;
    }

    public bool IsAllPass() {
        return IsTopFloorNow() && IsFloorBeaten();
    }

    public bool IsAllClear() {
        return IsAllPass() && !IsCanGetReward();
    }

    public bool IsTopFloorNow() {
        return FloorNow >= Constants.TrialTower.FloorTop;
    }

    public bool IsNextFloorTop() {
        return FloorNow + 1 == Constants.TrialTower.FloorTop;
    }

    public bool IsNextFloorNotReady {
        get { return GetNextRewardData() == null; }
    }

    /// <summary>
    /// Whether a higher VIP level gives more searches.
    /// </summary>
    public bool IsVipAddCount() {
        return dataModule.LoadSourceData<VipData>().Any(x => x.trialTowerSearchTime > SearchMaxCount);
    }

    public TimeSpan GetSearchTime() {
        TimeSpan left = TeldatiaModuleManager.timeModule.GetDistance(searchTime);
        return left > TimeSpan.Zero ? left : TimeSpan.Zero;
    }

    /// <summary>
    /// A floor whose defenders have all fallen.
    /// </summary>
    private bool IsFloorBeaten() {
        return floorInfo.hpList.Count > 0 && floorInfo.hpList.All(x => x <= 0);
    }

    public void SetGetEnemyCallback(Action getEnemyCallback) {
        throw new NotImplementedException();
    }

    /// <summary>
    /// The tower starts again from its first floor, the partners at full HP and no search.
    /// </summary>
    public void SetReset(Action<int> resetCallback) {
        View.SendPacketToServer<TrialTowerResetPacketRes>(new TrialTowerResetPacket(), res =>
        {
            if (res.errorCode == 0)
            {
                usedResetCount++;
                floorInfo = res.nextFloorInfo;
                playerHpList.Clear();
                newDeadIds.Clear();
                searchState = false;
                searchTime = 0;
            }
            resetCallback(res.errorCode);
        });
    }

    public void SetSearchState() {
        searchState = true;
    }

    /// <summary>
    /// Starts the search: a search is used, and the finished callback runs once it ends.
    /// </summary>
    public void SetSearchCallback(Action<int> searchCallback) {
        View.SendPacketToServer<TrialTowerStartSearchPacketRes>(new TrialTowerStartSearchPacket(), res =>
        {
            if (res.errorCode == 0)
            {
                IPlayerPrefsModule prefs = TeldatiaModuleManager.playerPrefsModule;
                prefs.SetInt(Constants.TrialTower.TrialTowerSearchCountKey, prefs.GetInt(Constants.TrialTower.TrialTowerSearchCountKey) + 1);
                searchTime = res.rewardTime;
                TeldatiaThread.Start(WaitSearchFinished());
            }
            searchCallback(res.errorCode);
        });
    }

    IEnumerator WaitSearchFinished() {
        while (IsSearching())
        {
            yield return null;
        }
        if (searchFinishedCallback != null)
        {
            searchFinishedCallback();
        }
    }

    public void SetSearchFinishedCallback(Action searchFinisheCallback) {
        searchFinishedCallback = searchFinisheCallback;
    }

    /// <summary>
    /// Asks the floor's battle with the attack team; the HP both sides start with come back.
    /// </summary>
    public void SendBattleStartPacket(List<long> buffIds, Action<int> battleCallback) {
        TrialTowerStartBattlePacket packet = new TrialTowerStartBattlePacket() { floorId = FloorNow };
        packet.partnerIds.AddRange(GetAttackTeamIds().Where(x => x > 0));
        View.SendPacketToServer<TrialTowerStartBattlePacketRes>(packet, res =>
        {
            if (res.errorCode == 0)
            {
                attackTeamHpList = res.partnerHpList.ToArray();
            }
            battleCallback(res.errorCode);
        }, true);
    }

    public int GetPlayerPartnerHP(long partnerId) {
        PartnerHP partnerHp = playerHpList.FirstOrDefault(x => x.partnerId == partnerId);
        if (partnerHp != null)
        {
            return partnerHp.HP;
        }
        Partner partner = dataModule.partnerService.GetMyPartnerByID(partnerId);
        return partner == null ? 0 : (int)dataModule.partnerService.GetMyPartnerTotalAbility(partner).hp;
    }

    public int GetDefendPartnerHP(long partnerId) {
        PartnerHP partnerHp = DefendTeamHpList.FirstOrDefault(x => x.partnerId == partnerId);
        return partnerHp == null ? 0 : partnerHp.HP;
    }

    public void SetupAttackTeam(long[] attackTeam) {
        attackTeamIds = attackTeam;
        TeldatiaModuleManager.playerPrefsModule.SetLongArray(Constants.TrialTower.AttackTeamKey, true, attackTeam);
    }

    public long[] GetAttackTeamIds() {
        if (attackTeamIds == null)
        {
            attackTeamIds = TeldatiaModuleManager.playerPrefsModule.GetLongArray(Constants.TrialTower.AttackTeamKey, -1L, 3L, true);
        }
        return attackTeamIds;
    }

    /// <summary>
    /// The tower's floor, the partners' HP and the search, as the server keeps them.
    /// </summary>
    public void GetTrialTowerInfo(Action callback) {
        View.SendPacketToServer<TrialTowerGetInfoPacketRes>(new TrialTowerGetInfoPacket(), res =>
        {
            floorInfo = res.nowFloorInfo;
            playerHpList = res.partnerHpList.ToList();
            usedResetCount = res.usedTime;
            searchTime = res.searchTime;
            searchState = false;
            newDeadIds.Clear();
            callback();
        });
    }

    public FloorEnemyInfo FloorInfo {
        get { return ToEnemyInfo(floorInfo); }
    }

    private FloorEnemyInfo ToEnemyInfo(TrialTowerFloorInfo info) {
        PartnerData leader = dataModule.partnerService.GetPartnerDataByID(info.leaderId);
        return new FloorEnemyInfo()
        {
            playerId = info.playerId,
            nickName = info.nickName,
            vipLevel = info.vip,
            rank = info.rank,
            iconSprite = leader == null ? string.Empty : leader.icon,
            defenders = info.rivalPartnerInfo.partnerDatas.ToArray()
        };
    }

    public TrialTowerRewardData GetRewardDataNow() {
        return GetRewardData(FloorNow);
    }

    public TrialTowerRewardData GetOldRewardData() {
        return GetRewardData(FloorNow - 1);
    }

    public TrialTowerRewardData GetNextRewardData() {
        return GetRewardData(FloorNow + 1);
    }

    private TrialTowerRewardData GetRewardData(int floorId) {
        return dataModule.LoadSourceData<TrialTowerRewardData>().FirstOrDefault(x => x.floorId == floorId);
    }

    public Package RewardPackage { get; private set; }

    /// <summary>
    /// Takes the reward of the floor won into the bag.
    /// </summary>
    public void GetBattleReward(Action<int> getRewardCallback) {
        View.SendPacketToServer<TrialTowerGetFloorRewardPacketRes>(new TrialTowerGetFloorRewardPacket() { floorIndex = FloorNow }, res =>
        {
            if (res.errorCode == 0)
            {
                RewardPackage = res.Reward.rewardPackage;
                dataModule.bagService.AddPackage(RewardPackage);
            }
            getRewardCallback(res.errorCode);
        });
    }

    /// <summary>
    /// Takes the rewards of the floors the search went through into the bag.
    /// </summary>
    public void GetSearchReward(Action<int> getSearchRewardCallback) {
        View.SendPacketToServer<TrialTowerSearchRewardPacketRes>(new TrialTowerSearchRewardPacket(), res =>
        {
            if (res.errorCode == 0)
            {
                SearchRewardTitles = res.rewardList.Select(x => dataModule.GetGameText(GameTextEnum.TRIALTOWER_SEARCH_REWARD_TITLE, x.floorId)).ToList();
                SearchRewardPackages = res.rewardList.Select(x => x.rewardPackage).ToList();
                dataModule.bagService.AddPackages(SearchRewardPackages);
                TeldatiaModuleManager.playerPrefsModule.SetLong(Constants.TrialTower.TrialTowerSearchRewardFinishedKey, searchTime);
            }
            getSearchRewardCallback(res.errorCode);
        });
    }

    public Partner[] AttackTeam {
        get { return GetAttackTeamIds().Select(x => dataModule.partnerService.GetMyPartnerByID(x)).ToArray(); }
    }

    public PartnerHP[] AttackTeamHpList {
        get { return attackTeamHpList; }
    }

    public Partner[] DefendTeam {
        get { return floorInfo.rivalPartnerInfo.partnerDatas.ToArray(); }
    }

    /// <summary>
    /// The defenders' HP as the server keeps them (hpList follows partnerDatas).
    /// </summary>
    public PartnerHP[] DefendTeamHpList {
        get
        {
            List<Partner> defenders = floorInfo.rivalPartnerInfo.partnerDatas;
            return floorInfo.hpList.Select((hp, i) => new PartnerHP() { partnerId = defenders[i].id, HP = hp }).ToArray();
        }
    }

    /// <summary>
    /// Past the top floor the tower goes no higher: its reward taken, it is all clear.
    /// </summary>
    public void SendGetRewardEndPacket(Action<int> getRewardEndCallback) {
        View.SendPacketToServer<TrialTowerRewardEndPacketRes>(new TrialTowerRewardEndPacket(), res =>
        {
            if (res.errorCode == 0)
            {
                floorInfo = res.nextFloorInfo;
                newDeadIds.Clear();
            }
            getRewardEndCallback(res.errorCode);
        });
    }

    public List<string> SearchRewardTitles { get; private set; }

    public List<Package> SearchRewardPackages { get; private set; }

    /// <summary>
    /// Sends the HP each side lost in the battle; the floor and the partners' HP come back, and the
    /// tower view shows them.
    /// </summary>
    public void SendBattleEndPacket(bool bWin) {
        PartnerHP[] startDefendHp = DefendTeamHpList;
        TrialTowerEndBattlePacket packet = new TrialTowerEndBattlePacket() { floorId = FloorNow, win = bWin ? 1 : 0 };
        packet.attackHpList.AddRange(endAttackTeamHpList.Where(x => x.partnerId != 0));
        packet.defendHpList.AddRange(endDefendTeamHpList.Where(x => x.partnerId != 0));
        View.SendPacketToServer<TrialTowerEndBattlePacketRes>(packet, res =>
        {
            if (res.errorCode == 0)
            {
                floorInfo = res.nowFloorInfo;
                foreach (PartnerHP partnerHp in res.partnerHpList)
                {
                    playerHpList.RemoveAll(x => x.partnerId == partnerHp.partnerId);
                    playerHpList.Add(partnerHp);
                }
                newDeadIds = startDefendHp.Where(x => x.HP > 0 && GetDefendPartnerHP(x.partnerId) <= 0).Select(x => x.partnerId).ToList();
            }
            TeldatiaModuleManager.guiModule.ChangeViewToTrialTower(ChangeViewType.endBattle);
        }, true);
    }

    /// <summary>
    /// A defender that fell in the last battle.
    /// </summary>
    public bool IsNewDead(long partnerId) {
        return newDeadIds.Contains(partnerId);
    }

    public PartnerHP[] EndAttackTeamHpList {
        get { return endAttackTeamHpList; }
    }

    public PartnerHP[] EndDefendTeamHpList {
        get { return endDefendTeamHpList; }
    }

    public void SetupBattleEndAttackHp(PartnerHP[] attackHp) {
        endAttackTeamHpList = attackHp;
    }

    public void SetupBattleEndDefendHp(PartnerHP[] defendHp) {
        endDefendTeamHpList = defendHp;
    }

    public List<Equipment> EnemyEquips {
        get { return floorInfo.rivalPartnerInfo.equipments; }
    }

    public List<Treasure> EnemyTreasures {
        get { return floorInfo.rivalPartnerInfo.treasures; }
    }

    public List<HolyTreasure> EnemyHolyTreasures {
        get { return new List<HolyTreasure>(); }
    }

    public int EnemyStarSum {
        get { return floorInfo.rivalPartnerInfo.partnerDatas.Sum(x => x.starRank); }
    }

    public List<LeagueResearch> EnemyLeagueResearchList {
        get { return new List<LeagueResearch>(); }
    }
}
