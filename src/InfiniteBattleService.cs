using Packet;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Endless battle mode: tickets, weekly ranking, jump start, attack team, battle packets, bingo
/// rewards and purification. The event open now is the endless battle info whose time holds now;
/// a battle climbs its stages one round after another.
/// </summary>
public class InfiniteBattleService : ServiceBase, IInfiniteBattleService
{
    public enum InfoState
    {
        ServerCheck
    }

    private InfinitePlayerInfo weekInfo = new InfinitePlayerInfo();
    private long[] attackTeamIds = new long[0];
    private List<InfiniteBingo> bingos = new List<InfiniteBingo>();

    public bool UseJump { get; set; }

    public int JumpSelectId { get; set; }

    public InfiniteStageData infiniteStageData { get; set; }

    public InfiniteStageData lastInfiniteStageData { get; set; }

    public float battleRemainingTime { get; set; }

    public bool battleResult { get; set; }

    public int newLinkCount { get; set; }

    /// <summary>
    /// The server's serial of the info last received; -1 before any.
    /// </summary>
    public int InfiniteSerialId { get; private set; } = -1;

    /// <summary>
    /// When the next ticket is added; not known (the earliest time) until the server tells it.
    /// </summary>
    public DateTime NextAddTicketTime { get; private set; }

    /// <summary>
    /// The event's info, the week's record, the tickets and the bingo cards; the callback gets the
    /// answer's result.
    /// </summary>
    public void GetInitInfo(InfoState getState, Action<int> callback = null) {
        View.SendPacketToServer<InfiniteInitPacketRes>(new InfiniteInitPacket(), res =>
        {
            weekInfo = res.playerInfo;
            NextAddTicketTime = TeldatiaModuleManager.timeModule.ConvertToLocalTime(res.lastAddTicketTime).AddMinutes(ParameterData.Find(ParameterEnum.INFINITE_RECOVER_MIN));
            Pack ticket = dataModule.bagService.itemInfiniteTicket;
            dataModule.bagService.AddItem(ticket.itemId, res.ticketAmount - ticket.amount);
            lastInfiniteStageData = GetStageData(WeekRound) ?? CurrentInfo.stageGroup.Last();
            View.SendPacketToServer<InfinitePurifyInitPacketRes>(new InfinitePurifyInitPacket(), purifyRes =>
            {
                bingos = purifyRes.bingos;
                InfiniteSerialId = res.serverSerialId;
                if (callback != null)
                {
                    callback(res.result);
                }
            });
        });
    }

    /// <summary>
    /// The endless battle info of the event open now, else the next one.
    /// </summary>
    private InfiniteInfoData CurrentInfo {
        get
        {
            InfiniteInfoData[] infos = dataModule.LoadSourceData<InfiniteInfoData>();
            return infos.FirstOrDefault(x => x.time.IsOpening()) ?? infos.FirstOrDefault();
        }
    }

    /// <summary>
    /// The event's stage of that round, or null past its last.
    /// </summary>
    private InfiniteStageData GetStageData(int stage) {
        return CurrentInfo.stageGroup.FirstOrDefault(x => x.stage == stage);
    }

    public int WeekRank {
        get { return weekInfo.rank; }
    }

    public int WeekPoint {
        get { return weekInfo.rankPoint; }
    }

    public int WeekRound {
        get { return weekInfo.maxRound; }
    }

    /// <summary>
    /// Seconds the week's best run took.
    /// </summary>
    public int SpenTime {
        get { return (int)TimeSpan.FromTicks(weekInfo.costTime).TotalSeconds; }
    }

    public void GetRankList(Action<List<ChartsPlayerInfo>> callback) {
        View.SendPacketToServer<InfiniteGetChartsPacketRes>(new InfiniteGetChartsPacket(), res => callback(res.playerInfos));
    }

    /// <summary>
    /// The player's best run and the ranks around it; the callback gets 0.
    /// </summary>
    public void GetSelfRecord(Action<int> callback) {
        View.SendPacketToServer<InfiniteGetPlayerChartsPacketRes>(new InfiniteGetPlayerChartsPacket(), res =>
        {
            HistoryRecordInfo = res.playerHistoryInfo;
            SelfRankList = res.playerInfos;
            callback(0);
        });
    }

    public InfinitePlayerInfo HistoryRecordInfo { get; private set; }

    public List<ChartsPlayerInfo> SelfRankList { get; private set; }

    public List<InfiniteRaidData> JumpDataList {
        get { throw new NotImplementedException(); }
    }

    public bool CanJumpToThis(int index) {
        throw new NotImplementedException();
    }

    public InfiniteRaidData GetJumpData(int id) {
        throw new NotImplementedException();
    }

    /// <summary>
    /// A battle takes a ticket, while the event is open.
    /// </summary>
    public bool CanFightClick() {
        return IsOpening() && dataModule.bagService.itemInfiniteTicket.amount >= ParameterData.Find(ParameterEnum.INFINITE_TICKET_REQUIRE_COUNT);
    }

    public void SetupAttackTeam(long[] attackTeam) {
        attackTeamIds = attackTeam;
    }

    public long[] GetAttackTeamIds() {
        return attackTeamIds;
    }

    public Partner[] AttackTeam {
        get { return attackTeamIds.Select(x => dataModule.partnerService.GetMyPartnerByID(x)).ToArray(); }
    }

    /// <summary>
    /// Starts a battle at the event's first stage with the attack team, for a ticket; with none
    /// left, or the event closed, the callback gets -1 and nothing is sent.
    /// </summary>
    public void SendBattleStartPacket(List<long> buffIds, Action<int> battleCallback) {
        if (!CanFightClick())
        {
            battleCallback(-1);
            return;
        }
        InfiniteBattlePacket packet = new InfiniteBattlePacket() { stage = 1 };
        packet.partnerIds.AddRange(attackTeamIds.Where(x => x > 0));
        packet.buffIds.AddRange(buffIds);
        View.SendPacketToServer<InfiniteBattlePacketRes>(packet, res =>
        {
            BattleId = res.battleId;
            BonusItemAmount = res.bonusItemAmount;
            dataModule.bagService.AddItem(dataModule.bagService.itemInfiniteTicket.itemId, -(int)ParameterData.Find(ParameterEnum.INFINITE_TICKET_REQUIRE_COUNT));
            infiniteStageData = GetStageData(1);
            SetBattleRankPoint(0);
            SetCurrentRound(1);
            battleCallback(0);
        }, true);
    }

    public long BattleId { get; private set; }

    public int BonusItemAmount { get; private set; }

    public InfiniteStageData nextInfiniteStageData {
        get { return GetStageData(infiniteStageData.stage + 1); }
    }

    public int battleRankPoint { get; private set; }

    public void SetBattleRankPoint(int value) {
        battleRankPoint = value;
    }

    public int currentMaxRound { get; private set; }

    public void SetCurrentRound(int value) {
        currentMaxRound = value;
    }

    public InfiniteBattleResultPacketRes infiniteBattleResultPacketRes { get; private set; }

    /// <summary>
    /// The round cleared, with its rank points and the time left; the callback gets whether the
    /// server took it.
    /// </summary>
    public void SendBattleMidwayEndPacket(int rankPoint, Action<bool> battleCallback) {
        InfiniteHalfBattleResultPacket packet = new InfiniteHalfBattleResultPacket() { rankPoint = rankPoint, remineTime = battleRemainingTime };
        View.SendPacketToServer<InfiniteHalfBattleResultPacketRes>(packet, res => battleCallback(res.errorCode == 0));
    }

    /// <summary>
    /// The next round begins, at the next stage.
    /// </summary>
    public void SendBattleMidwayStartPacket() {
        View.SendPacketToServer<InfiniteHalfBattlePacketRes>(new InfiniteHalfBattlePacket(), res =>
        {
            if (res.errorCode == 0)
            {
                BonusItemAmount = res.bonusItemAmount;
                SetBattleRankPoint(res.totalRankPoint);
                lastInfiniteStageData = infiniteStageData;
                infiniteStageData = nextInfiniteStageData;
                SetCurrentRound(currentMaxRound + 1);
            }
        });
    }

    /// <summary>
    /// The battle's end: its rank points and the reward they earned, which goes to the bag.
    /// </summary>
    public void SendBattleEndPacket(Action battleCallback) {
        View.SendPacketToServer<InfiniteBattleResultPacketRes>(new InfiniteBattleResultPacket(), res =>
        {
            infiniteBattleResultPacketRes = res;
            if (res.errorCode == 0)
            {
                dataModule.bagService.AddItem(res.reward);
                lastInfiniteStageData = infiniteStageData;
            }
            battleCallback();
        }, true);
    }

    public bool IsClosed() {
        return !IsOpening();
    }

    /// <summary>
    /// Purifies the bingo card count times; the reward goes to the bag, and the callback gets the
    /// error code and the cells purified.
    /// </summary>
    public void GetBingoReward(int bingoId, int count, Action<int, List<int>> callback) {
        View.SendPacketToServer<InfinitePurifyPacketRes>(new InfinitePurifyPacket() { bingoId = bingoId, count = count }, res =>
        {
            newPurifyIndex = new List<int>();
            if (res.errorCode == 0)
            {
                dataModule.bagService.AddItem(Constants.ItemId.PURIFY, -count * (int)ParameterData.Find(ParameterEnum.INFINITE_PURIFY_REQUIRE_COUNT));
                newPurifyReward = res.reward;
                dataModule.bagService.AddAcquisition(res.reward);
                InfiniteBingo bingo = bingos.FirstOrDefault(x => x.id == bingoId);
                if (bingo != null)
                {
                    bingo.linkCount = res.linkCount;
                }
                newLinkCount += res.newRewardLink;
            }
            callback(res.errorCode, newPurifyIndex);
        }, true);
    }

    public InfiniteBingo GetBingoData(int index) {
        return index < bingos.Count ? bingos[index] : null;
    }

    public InfiniteBigonLinkRewardData GetNextBingoRewardInfo(int index) {
        throw new NotImplementedException();
    }

    public List<int> newPurifyIndex { get; private set; }

    public Acquisition newPurifyReward { get; private set; }

    /// <summary>
    /// Each purification takes the purify coins it requires.
    /// </summary>
    public bool CanPurifyClick(int count) {
        return dataModule.bagService.itemPurify.amount >= count * ParameterData.Find(ParameterEnum.INFINITE_PURIFY_REQUIRE_COUNT);
    }

    public TimeSpan GetCloseSpanTime() {
        return CurrentInfo.time.GetEndTimeWithoutDaysCheck() - TeldatiaModuleManager.timeModule.Now;
    }

    public bool IsOpening() {
        return CurrentInfo.time.IsOpening();
    }

    public void OneHourUpdate() {
        throw new NotImplementedException();
    }

    public InfiniteRankData[] GetRankDataList() {
        return CurrentInfo.rankRewardGroup;
    }

    public List<MonsterData> GetMonsterDataList(InfiniteStageData stageData) {
        MonsterData[] monsters = dataModule.LoadSourceData<MonsterData>();
        return stageData.monsterInfo.Select(x => monsters.FirstOrDefault(m => m.id.ToString() == x)).Where(x => x != null).ToList();
    }

    public InfiniteStageData GetJumpStageData() {
        throw new NotImplementedException();
    }

    public List<PartnerData> GetRecommendPartners(InfiniteStageData stageData) {
        return stageData.recommendChar.Select(x => dataModule.partnerService.GetPartnerDataByID(long.Parse(x))).Where(x => x != null).ToList();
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
