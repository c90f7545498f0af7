using System.Collections;
using System.Collections.Generic;
using Packet;

/// <summary>
/// Keeps the data of the battle being fought: its packets, mission, helper and results.
/// </summary>
public class BattleService : ServiceBase, IBattleService {

    public BattlePacket mBattlePacket {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    public BattlePacketRes mBattlePacketRes {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    public BattleResultPacketRes mBattleResultPacketRes {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    public long battleId {
        get { throw new NotImplementedException(); }
    }

    public int IsMissionDataFriend {
        get { throw new NotImplementedException(); }
    }

    public MissionData mMissionData {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    public BitArray mBattleRankBitArray {
        get { throw new NotImplementedException(); }
    }

    public int mBattleRank {
        get { throw new NotImplementedException(); }
    }

    public void AddPartnerExp() {
        throw new NotImplementedException();
    }

    public int PlayerAddExp {
        get { throw new NotImplementedException(); }
    }

    public int PartnerAddExp {
        get { throw new NotImplementedException(); }
    }

    public Acquisition RewardItems {
        get { throw new NotImplementedException(); }
    }

    public BattleConfig battleConfig {
        get { throw new NotImplementedException(); }
    }

    public void PlayerDead() {
        throw new NotImplementedException();
    }

    public void ClearData() {
        throw new NotImplementedException();
    }

    public void AddRewardItems() {
        throw new NotImplementedException();
    }

    public int mBattleResultType {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    public bool IsBattleResultPacketReceived() {
        throw new NotImplementedException();
    }

    public void SetupDeadMonsters(IList<Monster> monsters) {
        throw new NotImplementedException();
    }

    public List<Monster> DeadMonsters {
        get { throw new NotImplementedException(); }
    }

    public string SceneName {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    public BattleHelper UsedBattleHelper {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    public List<Equipment> BattleHelperEquipments {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    public List<Treasure> BattleHelperTreasures {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    public List<HolyTreasure> BattleHelperHolyTreasures {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    public int BattleHelperStarSum {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    public List<LeagueResearch> BattleHelperLeagueResearchList {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    public bool PVEAutoAttackMove {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    public bool PVPAutoAttackMove {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    public List<BattleHelper> BattleHelpers {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    public void OnReceiveGetBattleHelperListToDo(GetBattleHelperListPacketRes packetRes_) {
        throw new NotImplementedException();
    }

    public void UpdateBattleHelperState(int battleHelperId_) {
        throw new NotImplementedException();
    }

    public bool playerPlayUlt {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    public bool playerUltFinalHit {
        get { throw new NotImplementedException(); }
    }

    public void SetFinalHit(Weapon.WeaponType type) {
        throw new NotImplementedException();
    }

    public List<string> GetBuffAssetIds() {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Whether the battle shows the heroes' HP and SP bars: a setting kept for the account, on
    /// until turned off.
    /// </summary>
    public bool BattleHeroHpSpShow {
        get { return TeldatiaModuleManager.playerPrefsModule.GetBool("BattleHeroHpSpShow", true); }
        set { TeldatiaModuleManager.playerPrefsModule.SetBool("BattleHeroHpSpShow", value); }
    }

    public bool BattleMonsterHpShow {
        get { return TeldatiaModuleManager.playerPrefsModule.GetBool("BattleMonsterHpShow", true); }
        set { TeldatiaModuleManager.playerPrefsModule.SetBool("BattleMonsterHpShow", value); }
    }
}
