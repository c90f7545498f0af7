/*
 * Declares the trial tower flow: reading tower info and floor enemies, starting a battle with buff
 * IDs, ending it with a win flag, then collecting battle and search rewards. Many actions take an
 * Action<int> callback, while several other callbacks are registered up front through Set methods.
 * Reset and search counts with their maxima, state checks, and team HP lists from before and after
 * battle are read through properties and bool methods.
 */
using System;
using System.Collections.Generic;
using Packet;

public interface ITrialTowerService
{
    int ResetCount { get;}
    int SearchCount { get;}
    int ResetMaxCount { get;}
    int SearchMaxCount { get;}
    MissionData mMissionData { get;}

	/// <summary>
	/// The callback type is nested in the TrialTowerService class, so the contract names that class
	/// directly.
	/// </summary>
	void GetLevelEnemyInfo (int level, Action<TrialTowerService.FloorEnemyInfo> callback);
    TrialTowerService.RewardState RewardItemState { get;}
    bool IsCanFightClick ();
    bool IsCanGetReward ();
    bool IsCanReset ();
    bool IsCanStartSearch();
    bool IsCanSearchClick();
    bool IsSearchButAcountEmpty();
    bool IsSearching ();
    bool IsSearchFinished ();
    bool IsSearchState();
    bool IsGetSearchRewardFinished();
    bool IsAllPass();
    bool IsAllClear();
    bool IsTopFloorNow();
    bool IsNextFloorTop();
    bool IsNextFloorNotReady { get;}
    bool IsVipAddCount();
	TimeSpan GetSearchTime();

	void SetGetEnemyCallback (Action getEnemyCallback);
    void SetReset(Action<int> resetCallback);
    void SetSearchState();
    void SetSearchCallback(Action<int> searchCallback);
    void SetSearchFinishedCallback(Action searchFinisheCallback);
    void SendBattleStartPacket(List<System.Int64> buffIds, Action<int> battleCallback);


	int GetPlayerPartnerHP(long partnerId);
	int GetDefendPartnerHP(long partnerId);

    int FloorNow { get;}

	void SetupAttackTeam (long[] attackTeam);
	long[] GetAttackTeamIds ();

	void GetTrialTowerInfo (Action callback);

    TrialTowerService.FloorEnemyInfo FloorInfo { get;}

    TrialTowerRewardData GetRewardDataNow();
    TrialTowerRewardData GetOldRewardData();
    TrialTowerRewardData GetNextRewardData();

    Packet.Package RewardPackage { get;}
	void GetBattleReward (Action<int> getRewardCallback);
	void GetSearchReward (Action<int> getSearchRewardCallback);

    Partner[] AttackTeam { get;}
    PartnerHP[] AttackTeamHpList { get;}
    Partner[] DefendTeam { get;}
    PartnerHP[] DefendTeamHpList { get;}

    void SendGetRewardEndPacket(Action<int> getRewardEndCallback);

    List<string> SearchRewardTitles{ get;}
    List<Packet.Package> SearchRewardPackages{ get;}

    void SendBattleEndPacket(bool bWin);

    bool IsNewDead(long partnerId);
    PartnerHP[] EndAttackTeamHpList {get;}
    PartnerHP[] EndDefendTeamHpList {get;}
    /// <summary>
    /// These setters pair by name and type with EndAttackTeamHpList and EndDefendTeamHpList, which
    /// are kept apart from the AttackTeamHpList and DefendTeamHpList properties.
    /// </summary>
    void SetupBattleEndAttackHp(PartnerHP[] attackHp);
    void SetupBattleEndDefendHp(PartnerHP[] defendHp);

    /// <summary>
    /// Enemy equipment, treasures, holy treasures, star sum and league research match the types and
    /// order of the optional inputs to IPartnerService.GetRivalPartnerTotalAbility.
    /// </summary>
    List<Equipment> EnemyEquips { get; }
    List<Treasure> EnemyTreasures { get; }
    List<HolyTreasure> EnemyHolyTreasures { get; }
    int EnemyStarSum { get; }
    List<Packet.LeagueResearch> EnemyLeagueResearchList { get; }
}
