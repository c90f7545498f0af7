using System;
using System.Collections.Generic;
using System.Linq;
using Packet;

/// <summary>
/// Arena state: the player's ranking, points, win counts and defend team, plus lookups on the
/// arena tables.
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

	public int RecordPlayerId { get; set; }

	public int SelectRivalPlayerId { get; set; }

	public int mBattleResultType { get; set; }

	public long NextAddBPTime { get; set; }

	public int WinCount { get; private set; }

	public int PvpPoint { get; private set; }

	public int ContinueWinCount { get; private set; }

	public int NowRanking { get; private set; }

	public void GetArenaInfo(Action<object> callback)
	{
		throw new NotImplementedException();
	}

	public void SetupAttackTeam(long[] attackTeam)
	{
		throw new NotImplementedException();
	}

	public long[] GetAttackTeamIds()
	{
		throw new NotImplementedException();
	}

	public Partner[] GetDefendTeam()
	{
		throw new NotImplementedException();
	}

	public TimeSpan GetRefreshFreeWaitTime()
	{
		throw new NotImplementedException();
	}

	public void GetEnemyList(Action<object> callback)
	{
		throw new NotImplementedException();
	}

	public ItemAmount GetRefreshNeedItem()
	{
		throw new NotImplementedException();
	}

	public ChartsPlayerInfo GetRivalInfo(int index)
	{
		throw new NotImplementedException();
	}

	public ChartsPlayerInfo GetRivalInfoByID(int id)
	{
		throw new NotImplementedException();
	}

	public void GetTopTenList(Action<object> callback)
	{
		throw new NotImplementedException();
	}

	public void GetPlayerRecord(Action<object> callback)
	{
		throw new NotImplementedException();
	}

	public void GetSelfRecord(Action<object> callback)
	{
		throw new NotImplementedException();
	}

	public MissionData mMissionData
	{
		get { throw new NotImplementedException(); }
	}

	public void SetupDefendTeam(long[] teamIds, Action<object> callback)
	{
		throw new NotImplementedException();
	}

	public long[] GetDefendTeamSelf()
	{
		return defendTeamIds;
	}

	public void StartFight(List<long> bufferIds)
	{
		throw new NotImplementedException();
	}

	public void SetupPlayerWinLose(int result, Action<object> callback)
	{
		throw new NotImplementedException();
	}

	public bool IsPlayerWin
	{
		get { throw new NotImplementedException(); }
	}

	public DateTime GetFinishedTime()
	{
		throw new NotImplementedException();
	}

	public DateTime GetStartTime()
	{
		throw new NotImplementedException();
	}

	public ArenaData FindNowStage()
	{
		throw new NotImplementedException();
	}

	public bool IsNoFightStage()
	{
		throw new NotImplementedException();
	}

	public DateTime GetNextStartTime()
	{
		throw new NotImplementedException();
	}

	public void SendRefreshRivalList(bool free, Action<object> callback)
	{
		throw new NotImplementedException();
	}

	public ArenaClassRewardData[] GetClassRewardList()
	{
		throw new NotImplementedException();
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

	public ArenaClassScoreData GetNowClassData()
	{
		throw new NotImplementedException();
	}

	public ArenaClassScoreData GetNowClassDataWithoutOne()
	{
		throw new NotImplementedException();
	}

	public ArenaClassScoreData GetClassData(int pvpPoint)
	{
		throw new NotImplementedException();
	}

	public ArenaStartFightPacketRes FightResponce
	{
		get { throw new NotImplementedException(); }
	}

	public ArenaClassScoreData GetClassDataByIndex(int index)
	{
		throw new NotImplementedException();
	}

	public void ClearData()
	{
		throw new NotImplementedException();
	}

	public string GetBadgeSpriteName(int rank, ArenaClassScoreData data)
	{
		throw new NotImplementedException();
	}

	public string GetBadgeNickname(int rank, ArenaClassScoreData data)
	{
		throw new NotImplementedException();
	}

	public string GetBadgeNickNameSprite(int rank, ArenaClassScoreData data)
	{
		throw new NotImplementedException();
	}

	public void SendGetRankingRewardPacket()
	{
		throw new NotImplementedException();
	}

	public int OldPvpPoint
	{
		get { throw new NotImplementedException(); }
	}

	public Acquisition RewardPackItem
	{
		get { throw new NotImplementedException(); }
	}

	public List<Equipment> EnemyEquips
	{
		get { throw new NotImplementedException(); }
	}

	public List<Treasure> EnemyTreasures
	{
		get { throw new NotImplementedException(); }
	}

	public List<HolyTreasure> EnemyHolyTreasures
	{
		get { throw new NotImplementedException(); }
	}

	public int EnemyStarSum
	{
		get { throw new NotImplementedException(); }
	}

	public List<LeagueResearch> EnemyLeagueResearchList
	{
		get { throw new NotImplementedException(); }
	}

	public void CheckHomepageHint()
	{
		throw new NotImplementedException();
	}
}
