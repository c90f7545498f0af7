using System;
using System.Collections.Generic;
using Packet;

/// <summary>
/// Trial tower state: the floor reached, the enemy of a floor, battle HP, resets and searches.
/// </summary>
public class TrialTowerService : ServiceBase, ITrialTowerService
{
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

    public int FloorNow { get; private set; }

    public int ResetCount {
        get { throw new NotImplementedException(); }
    }

    public int SearchCount {
        get { throw new NotImplementedException(); }
    }

    public int ResetMaxCount {
        get { throw new NotImplementedException(); }
    }

    public int SearchMaxCount {
        get { throw new NotImplementedException(); }
    }

    public MissionData mMissionData {
        get { throw new NotImplementedException(); }
    }

    public void GetLevelEnemyInfo(int level, Action<FloorEnemyInfo> callback) {
        throw new NotImplementedException();
    }

    public RewardState RewardItemState {
        get { throw new NotImplementedException(); }
    }

    public bool IsCanFightClick() {
        throw new NotImplementedException();
    }

    public bool IsCanGetReward() {
        throw new NotImplementedException();
    }

    public bool IsCanReset() {
        throw new NotImplementedException();
    }

    public bool IsCanStartSearch() {
        throw new NotImplementedException();
    }

    public bool IsCanSearchClick() {
        throw new NotImplementedException();
    }

    public bool IsSearchButAcountEmpty() {
        throw new NotImplementedException();
    }

    public bool IsSearching() {
        throw new NotImplementedException();
    }

    public bool IsSearchFinished() {
        throw new NotImplementedException();
    }

    public bool IsSearchState() {
        throw new NotImplementedException();
    }

    public bool IsGetSearchRewardFinished() {
        throw new NotImplementedException();
    }

    public bool IsAllPass() {
        throw new NotImplementedException();
    }

    public bool IsAllClear() {
        throw new NotImplementedException();
    }

    public bool IsTopFloorNow() {
        throw new NotImplementedException();
    }

    public bool IsNextFloorTop() {
        throw new NotImplementedException();
    }

    public bool IsNextFloorNotReady {
        get { throw new NotImplementedException(); }
    }

    public bool IsVipAddCount() {
        throw new NotImplementedException();
    }

    public TimeSpan GetSearchTime() {
        throw new NotImplementedException();
    }

    public void SetGetEnemyCallback(Action getEnemyCallback) {
        throw new NotImplementedException();
    }

    public void SetReset(Action<int> resetCallback) {
        throw new NotImplementedException();
    }

    public void SetSearchState() {
        throw new NotImplementedException();
    }

    public void SetSearchCallback(Action<int> searchCallback) {
        throw new NotImplementedException();
    }

    public void SetSearchFinishedCallback(Action searchFinisheCallback) {
        throw new NotImplementedException();
    }

    public void SendBattleStartPacket(List<long> buffIds, Action<int> battleCallback) {
        throw new NotImplementedException();
    }

    public int GetPlayerPartnerHP(long partnerId) {
        throw new NotImplementedException();
    }

    public int GetDefendPartnerHP(long partnerId) {
        throw new NotImplementedException();
    }

    public void SetupAttackTeam(long[] attackTeam) {
        throw new NotImplementedException();
    }

    public long[] GetAttackTeamIds() {
        throw new NotImplementedException();
    }

    public void GetTrialTowerInfo(Action callback) {
        throw new NotImplementedException();
    }

    public FloorEnemyInfo FloorInfo {
        get { throw new NotImplementedException(); }
    }

    public TrialTowerRewardData GetRewardDataNow() {
        throw new NotImplementedException();
    }

    public TrialTowerRewardData GetOldRewardData() {
        throw new NotImplementedException();
    }

    public TrialTowerRewardData GetNextRewardData() {
        throw new NotImplementedException();
    }

    public Package RewardPackage {
        get { throw new NotImplementedException(); }
    }

    public void GetBattleReward(Action<int> getRewardCallback) {
        throw new NotImplementedException();
    }

    public void GetSearchReward(Action<int> getSearchRewardCallback) {
        throw new NotImplementedException();
    }

    public Partner[] AttackTeam {
        get { throw new NotImplementedException(); }
    }

    public PartnerHP[] AttackTeamHpList {
        get { throw new NotImplementedException(); }
    }

    public Partner[] DefendTeam {
        get { throw new NotImplementedException(); }
    }

    public PartnerHP[] DefendTeamHpList {
        get { throw new NotImplementedException(); }
    }

    public void SendGetRewardEndPacket(Action<int> getRewardEndCallback) {
        throw new NotImplementedException();
    }

    public List<string> SearchRewardTitles {
        get { throw new NotImplementedException(); }
    }

    public List<Package> SearchRewardPackages {
        get { throw new NotImplementedException(); }
    }

    public void SendBattleEndPacket(bool bWin) {
        throw new NotImplementedException();
    }

    public bool IsNewDead(long partnerId) {
        throw new NotImplementedException();
    }

    public PartnerHP[] EndAttackTeamHpList {
        get { throw new NotImplementedException(); }
    }

    public PartnerHP[] EndDefendTeamHpList {
        get { throw new NotImplementedException(); }
    }

    public void SetupBattleEndAttackHp(PartnerHP[] attackHp) {
        throw new NotImplementedException();
    }

    public void SetupBattleEndDefendHp(PartnerHP[] defendHp) {
        throw new NotImplementedException();
    }

    public List<Equipment> EnemyEquips {
        get { throw new NotImplementedException(); }
    }

    public List<Treasure> EnemyTreasures {
        get { throw new NotImplementedException(); }
    }

    public List<HolyTreasure> EnemyHolyTreasures {
        get { throw new NotImplementedException(); }
    }

    public int EnemyStarSum {
        get { throw new NotImplementedException(); }
    }

    public List<LeagueResearch> EnemyLeagueResearchList {
        get { throw new NotImplementedException(); }
    }
}
