/// <summary>
/// Arena contract covering info, rival lists, teams, fights, rankings, class badges and rewards.
/// Most requests take an Action&lt;object&gt; callback, so results arrive as untyped objects that
/// the caller must cast. Team ids go in as long arrays, while the defending team comes back as
/// Packet.Partner objects.
/// </summary>
public interface IArenaService
{
	void GetArenaInfo(System.Action<object> callback);

	void SetupAttackTeam(long[] attackTeam);

	long[] GetAttackTeamIds();

	Packet.Partner[] GetDefendTeam();

	System.TimeSpan GetRefreshFreeWaitTime();

	void GetEnemyList(System.Action<object> callback);

	Packet.ItemAmount GetRefreshNeedItem();

	/// <summary>
	/// Rivals can be fetched by list index or by int id, and both lookups return
	/// Packet.ChartsPlayerInfo.
	/// </summary>
	Packet.ChartsPlayerInfo GetRivalInfo(int index);

	Packet.ChartsPlayerInfo GetRivalInfoByID(int id);

	void GetTopTenList(System.Action<object> callback);

	int RecordPlayerId { get; set; }

	void GetPlayerRecord(System.Action<object> callback);

	void GetSelfRecord(System.Action<object> callback);

	int SelectRivalPlayerId { get; set; }

	MissionData mMissionData { get; }

	void SetupDefendTeam(long[] teamIds, System.Action<object> callback);

	long[] GetDefendTeamSelf();

	void StartFight(System.Collections.Generic.List<long> bufferIds);

	void SetupPlayerWinLose(int result, System.Action<object> callback);

	bool IsPlayerWin { get; }

	/// <summary>
	/// mBattleResultType is also declared on IBattleService, but the two are separate members of
	/// different contracts.
	/// </summary>
	int mBattleResultType { get; set; }

	System.DateTime GetFinishedTime();

	System.DateTime GetStartTime();

	ArenaData FindNowStage();

	bool IsNoFightStage();

	System.DateTime GetNextStartTime();

	void SendRefreshRivalList(bool free, System.Action<object> callback);

	ArenaClassRewardData[] GetClassRewardList();

	ArenaRankRewardData[] GetRankingDatas();

	ArenaRankRewardData GetRankingIndex(int nowRanking);

	/// <summary>
	/// Class data can be looked up four ways: the current class, the current class via the
	/// WithoutOne variant, by a pvpPoint score, or by index.
	/// </summary>
	ArenaClassScoreData GetNowClassData();

	ArenaClassScoreData GetNowClassDataWithoutOne();

	ArenaClassScoreData GetClassData(int pvpPoint);

	Packet.ArenaStartFightPacketRes FightResponce { get; }

	ArenaClassScoreData GetClassDataByIndex(int index);

	long NextAddBPTime { get; set; }

	void ClearData();

	/// <summary>
	/// The three badge methods share the (rank, data) parameter pair and return a sprite name, a
	/// nickname and a nickname sprite as strings.
	/// </summary>
	string GetBadgeSpriteName(int rank, ArenaClassScoreData data);

	string GetBadgeNickname(int rank, ArenaClassScoreData data);

	string GetBadgeNickNameSprite(int rank, ArenaClassScoreData data);

	void SendGetRankingRewardPacket();

	int OldPvpPoint { get; }

	int WinCount { get; }

	int PvpPoint { get; }

	int ContinueWinCount { get; }

	int NowRanking { get; }

	Packet.Acquisition RewardPackItem { get; }

	System.Collections.Generic.List<Packet.Equipment> EnemyEquips { get; }

	System.Collections.Generic.List<Packet.Treasure> EnemyTreasures { get; }

	System.Collections.Generic.List<Packet.HolyTreasure> EnemyHolyTreasures { get; }

	int EnemyStarSum { get; }

	System.Collections.Generic.List<Packet.LeagueResearch> EnemyLeagueResearchList { get; }

	void CheckHomepageHint();
}
