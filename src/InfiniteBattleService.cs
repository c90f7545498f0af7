using Packet;
using System;
using System.Collections.Generic;

/// <summary>
/// Endless battle mode: tickets, weekly ranking, jump start, attack team, battle packets, bingo
/// rewards and purification.
/// </summary>
public class InfiniteBattleService : ServiceBase, IInfiniteBattleService
{
    public enum InfoState
    {
        ServerCheck
    }

    public bool UseJump { get; set; }

    public int JumpSelectId { get; set; }

    public InfiniteStageData infiniteStageData { get; set; }

    public InfiniteStageData lastInfiniteStageData { get; set; }

    public float battleRemainingTime { get; set; }

    public bool battleResult { get; set; }

    public int newLinkCount { get; set; }

    public int InfiniteSerialId {
        get { throw new NotImplementedException(); }
    }

    /// <summary>
    /// When the next ticket is added; not known (the earliest time) until the server tells it.
    /// </summary>
    public DateTime NextAddTicketTime { get; private set; }

    public void GetInitInfo(InfoState getState, Action<int> callback) {
        throw new NotImplementedException();
    }

    public int WeekRank {
        get { throw new NotImplementedException(); }
    }

    public int WeekPoint {
        get { throw new NotImplementedException(); }
    }

    public int WeekRound {
        get { throw new NotImplementedException(); }
    }

    public int SpenTime {
        get { throw new NotImplementedException(); }
    }

    public void GetRankList(Action<List<ChartsPlayerInfo>> callback) {
        throw new NotImplementedException();
    }

    public void GetSelfRecord(Action<int> callback) {
        throw new NotImplementedException();
    }

    public InfinitePlayerInfo HistoryRecordInfo {
        get { throw new NotImplementedException(); }
    }

    public List<ChartsPlayerInfo> SelfRankList {
        get { throw new NotImplementedException(); }
    }

    public List<InfiniteRaidData> JumpDataList {
        get { throw new NotImplementedException(); }
    }

    public bool CanJumpToThis(int index) {
        throw new NotImplementedException();
    }

    public InfiniteRaidData GetJumpData(int id) {
        throw new NotImplementedException();
    }

    public bool CanFightClick() {
        throw new NotImplementedException();
    }

    public void SetupAttackTeam(long[] attackTeam) {
        throw new NotImplementedException();
    }

    public long[] GetAttackTeamIds() {
        throw new NotImplementedException();
    }

    public Partner[] AttackTeam {
        get { throw new NotImplementedException(); }
    }

    public void SendBattleStartPacket(List<long> buffIds, Action<int> battleCallback) {
        throw new NotImplementedException();
    }

    public long BattleId {
        get { throw new NotImplementedException(); }
    }

    public int BonusItemAmount {
        get { throw new NotImplementedException(); }
    }

    public InfiniteStageData nextInfiniteStageData {
        get { throw new NotImplementedException(); }
    }

    public int battleRankPoint {
        get { throw new NotImplementedException(); }
    }

    public void SetBattleRankPoint(int value) {
        throw new NotImplementedException();
    }

    public int currentMaxRound {
        get { throw new NotImplementedException(); }
    }

    public void SetCurrentRound(int value) {
        throw new NotImplementedException();
    }

    public InfiniteBattleResultPacketRes infiniteBattleResultPacketRes {
        get { throw new NotImplementedException(); }
    }

    public void SendBattleMidwayEndPacket(int rankPoint, Action<bool> battleCallback) {
        throw new NotImplementedException();
    }

    public void SendBattleMidwayStartPacket() {
        throw new NotImplementedException();
    }

    public void SendBattleEndPacket(Action battleCallback) {
        throw new NotImplementedException();
    }

    public bool IsClosed() {
        throw new NotImplementedException();
    }

    public void GetBingoReward(int bingoId, int count, Action<int, List<int>> callback) {
        throw new NotImplementedException();
    }

    public InfiniteBingo GetBingoData(int index) {
        throw new NotImplementedException();
    }

    public InfiniteBigonLinkRewardData GetNextBingoRewardInfo(int index) {
        throw new NotImplementedException();
    }

    public List<int> newPurifyIndex {
        get { throw new NotImplementedException(); }
    }

    public Acquisition newPurifyReward {
        get { throw new NotImplementedException(); }
    }

    public bool CanPurifyClick(int count) {
        throw new NotImplementedException();
    }

    public TimeSpan GetCloseSpanTime() {
        throw new NotImplementedException();
    }

    public bool IsOpening() {
        throw new NotImplementedException();
    }

    public void OneHourUpdate() {
        throw new NotImplementedException();
    }

    public InfiniteRankData[] GetRankDataList() {
        throw new NotImplementedException();
    }

    public List<MonsterData> GetMonsterDataList(InfiniteStageData stageData) {
        throw new NotImplementedException();
    }

    public InfiniteStageData GetJumpStageData() {
        throw new NotImplementedException();
    }

    public List<PartnerData> GetRecommendPartners(InfiniteStageData stageData) {
        throw new NotImplementedException();
    }

    public void GetRankingReward() {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Whether bingo lines have been linked whose rewards are not taken yet.
    /// </summary>
    public bool newLink {
        get { return newLinkCount > 0; }
    }

    public bool CheckInfiniteBattleHint() {
        return newLink;
    }
}
