/*
 * Battle session contract: the battle request, response and result packets, mission data, rank,
 * experience and rewards, dead monsters, battle helper loadouts, auto-move flags and final-hit
 * tracking for ultimate skills. The Packet import supplies the packet, equipment and helper types
 * that its members use.
 */
using System.Collections;
using System.Collections.Generic;
using Packet;

public interface IBattleService
{
	BattlePacket mBattlePacket { get; set; }

	BattlePacketRes mBattlePacketRes { get; set; }

	BattleResultPacketRes mBattleResultPacketRes { get; set; }

	long battleId { get; }

	int IsMissionDataFriend { get; }

	MissionData mMissionData { get; set; }

	/// <summary>
	/// The rank is exposed both as a BitArray and as the int mBattleRank.
	/// </summary>
	BitArray mBattleRankBitArray { get; }

	int mBattleRank { get; }

	void AddPartnerExp();

	int PlayerAddExp { get; }

	int PartnerAddExp { get; }

	Acquisition RewardItems { get; }

	BattleConfig battleConfig { get; }

	void PlayerDead();

	void ClearData();

	void AddRewardItems();

	int mBattleResultType { get; set; }

	bool IsBattleResultPacketReceived();

	/// <summary>
	/// Takes an IList of monsters and exposes them again as a List through DeadMonsters.
	/// </summary>
	void SetupDeadMonsters(IList<Monster> monsters);

	List<Monster> DeadMonsters { get; }

	string SceneName { get; set; }

	/// <summary>
	/// The used helper's equipment, treasures, holy treasures, star sum and research list each have
	/// their own settable property.
	/// </summary>
	BattleHelper UsedBattleHelper { get; set; }

	List<Equipment> BattleHelperEquipments { get; set; }

	List<Treasure> BattleHelperTreasures { get; set; }

	List<HolyTreasure> BattleHelperHolyTreasures { get; set; }

	int BattleHelperStarSum { get; set; }

	List<LeagueResearch> BattleHelperLeagueResearchList { get; set; }

	bool PVEAutoAttackMove { get; set; }

	bool PVPAutoAttackMove { get; set; }

	List<BattleHelper> BattleHelpers { get; set; }

	/// <summary>
	/// Takes the response packet for the battle helper list.
	/// </summary>
	void OnReceiveGetBattleHelperListToDo(GetBattleHelperListPacketRes packetRes_);

	void UpdateBattleHelperState(int battleHelperId_);

	bool playerPlayUlt { get; set; }

	/// <summary>
	/// Read-only here, whereas SetFinalHit takes a Weapon.WeaponType.
	/// </summary>
	bool playerUltFinalHit { get; }

	void SetFinalHit(Weapon.WeaponType type);

	List<string> GetBuffAssetIds();

	bool BattleHeroHpSpShow { get; set; }

	bool BattleMonsterHpShow { get; set; }
}
