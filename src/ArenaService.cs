using System;
using System.Collections.Generic;
using System.Linq;
using Packet;

/// <summary>
/// Arena state: the player's ranking, points, win counts and defend team, the rivals to choose
/// from, the fight with one, plus lookups on the arena tables.
/// </summary>
public class ArenaService : ServiceBase, IArenaService
{
	public enum ChangeViewType
	{
		None,
		AttackTeamBack,
		DefandTeamSuccess,
		FightError,
		FightResult,
		FightStart
	}

	public enum SystemType
	{
		ChoiceList
	}

	private long[] defendTeamIds = new long[0];
	private long[] attackTeamIds = new long[0];
	private List<ChartsPlayerInfo> rivals = new List<ChartsPlayerInfo>();
	private long nextRefreshTime;
	private int serverArenaId;
	private bool isPlayerWin;

	public int RecordPlayerId { get; set; }

	public int SelectRivalPlayerId { get; set; }

	public int mBattleResultType { get; set; }

	public long NextAddBPTime { get; set; }

	public int WinCount { get; private set; }

	public int PvpPoint { get; private set; }

	public int ContinueWinCount { get; private set; }

	public int NowRanking { get; private set; }

	/// <summary>
	/// The player's ranking, points and win streak; the callback gets the answer.
	/// </summary>
	public void GetArenaInfo(Action<object> callback)
	{
		View.SendPacketToServer<ArenaInfoInitPacketRes>(new ArenaInfoInitPacket(), res =>
		{
			NowRanking = res.nowRanking;
			PvpPoint = res.nowRankPoint;
			ContinueWinCount = res.continueWinTime;
			nextRefreshTime = res.nextRefreshTime;
			serverArenaId = res.serverArenaId;
			callback(res);
		});
	}

	public void SetupAttackTeam(long[] attackTeam)
	{
		attackTeamIds = attackTeam;
	}

	public long[] GetAttackTeamIds()
	{
		return attackTeamIds;
	}

	public Partner[] GetDefendTeam()
	{
		return defendTeamIds.Select(x => dataModule.partnerService.GetMyPartnerByID(x)).ToArray();
	}

	/// <summary>
	/// Time left before the rivals may be refreshed for free.
	/// </summary>
	public TimeSpan GetRefreshFreeWaitTime()
	{
		TimeSpan wait = TeldatiaModuleManager.timeModule.GetDistance(nextRefreshTime);
		return wait > TimeSpan.Zero ? wait : TimeSpan.Zero;
	}

	public void GetEnemyList(Action<object> callback)
	{
		View.SendPacketToServer<ArenaGetMatchListPacketRes>(new ArenaGetMatchListPacket(), res =>
		{
			if (res.errorCode == 0)
			{
				rivals = res.matchTeamList;
			}
			callback(res);
		});
	}

	/// <summary>
	/// What a refresh costs before its free time.
	/// </summary>
	public ItemAmount GetRefreshNeedItem()
	{
		return new ItemAmount() { itemId = ParameterData.Find(ParameterEnum.ARENA_REFRESH_COST_TYPE), amount = (int)ParameterData.Find(ParameterEnum.ARENA_REFRESH_COST) };
	}

	public ChartsPlayerInfo GetRivalInfo(int index)
	{
		return index >= 0 && index < rivals.Count ? rivals[index] : null;
	}

	public ChartsPlayerInfo GetRivalInfoByID(int id)
	{
		throw new NotImplementedException();
	}

	public void GetTopTenList(Action<object> callback)
	{
		View.SendPacketToServer<ArenaGetRankingListPacketRes>(new ArenaGetRankingListPacket(), res => callback(res));
	}

	/// <summary>
	/// The record of the player RecordPlayerId names.
	/// </summary>
	public void GetPlayerRecord(Action<object> callback)
	{
		View.SendPacketToServer<ArenaGetPlayerInfoPacketRes>(new ArenaGetPlayerInfoPacket() { playerId = RecordPlayerId }, res => callback(res));
	}

	/// <summary>
	/// The player's own record, whose wins count.
	/// </summary>
	public void GetSelfRecord(Action<object> callback)
	{
		View.SendPacketToServer<ArenaGetPlayerInfoPacketRes>(new ArenaGetPlayerInfoPacket() { playerId = dataModule.playerService.playerId }, res =>
		{
			if (res.errorCode == 0)
			{
				WinCount = res.winCount;
			}
			callback(res);
		});
	}

	/// <summary>
	/// The mission whose battle (its map) the arena's fights take place in.
	/// </summary>
	public MissionData mMissionData
	{
		get { return FindNowStage().missionData; }
	}

	public void SetupDefendTeam(long[] teamIds, Action<object> callback)
	{
		ArenaSetDefeatTeamPacket packet = new ArenaSetDefeatTeamPacket();
		packet.partnerIds.AddRange(teamIds);
		View.SendPacketToServer<ArenaSetDefeatTeamPacketRes>(packet, res =>
		{
			if (res.errorCode == 0)
			{
				defendTeamIds = teamIds;
			}
			callback(res);
		});
	}

	public long[] GetDefendTeamSelf()
	{
		return defendTeamIds;
	}

	/// <summary>
	/// Asks the fight with the rival chosen, for a BP; the arena opens the fight, or tells what
	/// went wrong (a negative error code).
	/// </summary>
	public void StartFight(List<long> bufferIds)
	{
		ArenaStartFightPacket packet = new ArenaStartFightPacket() { playerId = SelectRivalPlayerId };
		packet.partnerIds.AddRange(attackTeamIds.Where(x => x > 0));
		packet.buffIds.AddRange(bufferIds);
		View.SendPacketToServer<ArenaStartFightPacketRes>(packet, res =>
		{
			FightResponce = res;
			if (res.errorCode < 0)
			{
				TeldatiaModuleManager.guiModule.ChangeViewToArenaSystem(ChangeViewType.FightError);
				return;
			}
			dataModule.bagService.AddItem(res.nowBP.itemId, res.nowBP.amount - dataModule.bagService.FindByItemId(res.nowBP.itemId).amount);
			NextAddBPTime = res.nextAddBPTime;
			OldPvpPoint = PvpPoint;
			TeldatiaModuleManager.guiModule.ChangeViewToArenaSystem(ChangeViewType.FightStart);
		}, true);
	}

	/// <summary>
	/// Sends the fight's result (0 the player won, 1 lost); the record, points and reward come back.
	/// </summary>
	public void SetupPlayerWinLose(int result, Action<object> callback)
	{
		isPlayerWin = result == 0;
		mBattleResultType = isPlayerWin ? Constants.BattleResultType.Win : Constants.BattleResultType.Lose;
		View.SendPacketToServer<ArenaEndFightPacketRes>(new ArenaEndFightPacket() { winner = result }, res =>
		{
			if (res.errorCode == 0)
			{
				WinCount = res.winCount;
				ContinueWinCount = res.continueWinTime;
				PvpPoint = res.nowRankPoint;
				nextRefreshTime = res.nextRefreshTime;
				dataModule.bagService.AddAcquisition(res.getReword);
			}
			callback(res);
		});
	}

	public bool IsPlayerWin
	{
		get { return isPlayerWin; }
	}

	public DateTime GetFinishedTime()
	{
		throw new NotImplementedException();
	}

	public DateTime GetStartTime()
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// The arena the server runs now.
	/// </summary>
	public ArenaData FindNowStage()
	{
		ArenaData[] arenas = dataModule.LoadSourceData<ArenaData>();
		return arenas.FirstOrDefault(x => x.id == serverArenaId) ?? arenas.First();
	}

	public bool IsNoFightStage()
	{
		throw new NotImplementedException();
	}

	public DateTime GetNextStartTime()
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// New rivals: free once the refresh time has come, else for GetRefreshNeedItem.
	/// </summary>
	public void SendRefreshRivalList(bool free, Action<object> callback)
	{
		View.SendPacketToServer<ArenaRefreshMatchListPacketRes>(new ArenaRefreshMatchListPacket() { isFree = free ? 1 : 0 }, res =>
		{
			if (res.errorCode == 0)
			{
				rivals = res.matchTeamList;
				nextRefreshTime = res.nextRefreshTime;
				if (!free)
				{
					ItemAmount cost = GetRefreshNeedItem();
					dataModule.bagService.AddItem(cost.itemId, -cost.amount);
				}
			}
			callback(res);
		}, true);
	}

	public ArenaClassRewardData[] GetClassRewardList()
	{
		return dataModule.LoadSourceData<ArenaClassRewardData>();
	}

	public ArenaRankRewardData[] GetRankingDatas()
	{
		return TeldatiaModuleManager.dataModule.LoadSourceData<ArenaRankRewardData>();
	}

	/// <summary>
	/// The reward row whose rank range holds nowRanking, or null.
	/// </summary>
	public ArenaRankRewardData GetRankingIndex(int nowRanking)
	{
		return GetRankingDatas().FirstOrDefault(x => x.rankStart <= nowRanking && nowRanking <= x.rankEnd);
	}

	/// <summary>
	/// The player's class: the first rank's own, else by the points.
	/// </summary>
	public ArenaClassScoreData GetNowClassData()
	{
		return NowRanking == 1 ? GetClassDataByIndex(-1) : GetNowClassDataWithoutOne();
	}

	public ArenaClassScoreData GetNowClassDataWithoutOne()
	{
		return GetClassData(PvpPoint);
	}

	/// <summary>
	/// The highest class whose least points the points reach.
	/// </summary>
	public ArenaClassScoreData GetClassData(int pvpPoint)
	{
		return ClassDatas().LastOrDefault(x => x.scoreMin <= pvpPoint) ?? ClassDatas().FirstOrDefault();
	}

	public ArenaStartFightPacketRes FightResponce { get; private set; }

	/// <summary>
	/// The class at the index from the least points up; -1 is the first rank's.
	/// </summary>
	public ArenaClassScoreData GetClassDataByIndex(int index)
	{
		if (index < 0)
		{
			return dataModule.LoadSourceData<ArenaClassScoreData>().FirstOrDefault(x => x.scoreMin < 0);
		}
		return ClassDatas().ElementAtOrDefault(index);
	}

	private IEnumerable<ArenaClassScoreData> ClassDatas()
	{
		return dataModule.LoadSourceData<ArenaClassScoreData>().Where(x => x.scoreMin >= 0).OrderBy(x => x.scoreMin);
	}

	/// <summary>
	/// Forgets the rivals and the fight on leaving the arena.
	/// </summary>
	public void ClearData()
	{
		rivals = new List<ChartsPlayerInfo>();
		FightResponce = null;
		SelectRivalPlayerId = 0;
		RecordPlayerId = 0;
	}

	public string GetBadgeSpriteName(int rank, ArenaClassScoreData data)
	{
		return BadgeData(rank, data).badgeSpriteName;
	}

	public string GetBadgeNickname(int rank, ArenaClassScoreData data)
	{
		return BadgeData(rank, data).nickname;
	}

	public string GetBadgeNickNameSprite(int rank, ArenaClassScoreData data)
	{
		return BadgeData(rank, data).nicknameSprite;
	}

	/// <summary>
	/// The first rank wears its own badge whatever its class.
	/// </summary>
	private ArenaClassScoreData BadgeData(int rank, ArenaClassScoreData data)
	{
		return rank == 1 ? GetClassDataByIndex(-1) : data;
	}

	public void SendGetRankingRewardPacket()
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// The points before the last fight.
	/// </summary>
	public int OldPvpPoint { get; private set; }

	public Acquisition RewardPackItem
	{
		get { throw new NotImplementedException(); }
	}

	public List<Equipment> EnemyEquips
	{
		get { return FightResponce.rivalPartnerInfo.equipments; }
	}

	public List<Treasure> EnemyTreasures
	{
		get { return FightResponce.rivalPartnerInfo.treasures; }
	}

	public List<HolyTreasure> EnemyHolyTreasures
	{
		get { return new List<HolyTreasure>(); }
	}

	public int EnemyStarSum
	{
		get { return FightResponce.rivalPartnerInfo.partnerDatas.Where(x => x != null).Sum(x => x.starRank); }
	}

	public List<LeagueResearch> EnemyLeagueResearchList
	{
		get { return new List<LeagueResearch>(); }
	}

	public void CheckHomepageHint()
	{
		throw new NotImplementedException();
	}
}
