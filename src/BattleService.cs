using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Packet;

/// <summary>
/// Keeps the data of the battle being fought: its packets, mission, helper and results, and what
/// the battle reports (partners dead, monsters killed) for the stars of its three star rules.
/// </summary>
public class BattleService : ServiceBase, IBattleService {

    private int deadPartnerCount;
    private List<Monster> deadMonsters = new List<Monster>();
    private BattleConfig config = new BattleConfig();

    public BattlePacket mBattlePacket { get; set; }

    public BattlePacketRes mBattlePacketRes { get; set; }

    public BattleResultPacketRes mBattleResultPacketRes { get; set; }

    public long battleId {
        get { return mBattlePacketRes == null ? 0 : mBattlePacketRes.battleId; }
    }

    /// <summary>
    /// The friend tip shown when the battle starts: 1 with a battle helper in the team, else 0.
    /// </summary>
    public int IsMissionDataFriend {
        get { return UsedBattleHelper == null ? 0 : 1; }
    }

    public MissionData mMissionData { get; set; }

    public BitArray mBattleRankBitArray {
        get { return new BitArray(new bool[] { (mBattleRank & 1) != 0, (mBattleRank & 2) != 0, (mBattleRank & 4) != 0 }); }
    }

    /// <summary>
    /// One bit for each of the battle's three star rules met, in the won battle reported so far.
    /// Rule types: 1 the battle won, 2 no more partners dead than the value, 3 at least the value
    /// of monsters killed.
    /// </summary>
    public int mBattleRank {
        get {
            if (mBattleResultType != Constants.BattleResultType.Win || mMissionData == null || mMissionData.battle == null)
                return 0;
            BattleData battle = mMissionData.battle;
            ThreeStarRuleData[] rules = new ThreeStarRuleData[] { battle.firstStarCondition, battle.secondStarCondition, battle.thirdStarCondition };
            int rank = 0;
            for (int i = 0; i < rules.Length; i++) {
                if (rules[i] != null && IsStarRuleMet(rules[i])) {
                    rank |= 1 << i;
                }
            }
            return rank;
        }
    }

    private bool IsStarRuleMet(ThreeStarRuleData rule) {
        switch (rule.type) {
            case 1:
                return true;
            case 2:
                return deadPartnerCount <= rule.conditionValue;
            case 3:
                return deadMonsters.Count >= rule.conditionValue;
            default:
                return false;
        }
    }

    public void AddPartnerExp() {
        foreach (Partner partner in TeldatiaModuleManager.dataModule.teamService.team.Take(TeamService.FriendTeamIndex).Where(x => x != null)) {
            dataModule.partnerService.AddPartnerExpByID(partner.id, PartnerAddExp);
        }
    }

    public int PlayerAddExp {
        get { return mBattleResultPacketRes == null ? 0 : mBattleResultPacketRes.exp; }
    }

    public int PartnerAddExp {
        get { return mBattleResultPacketRes == null ? 0 : mBattleResultPacketRes.partnerExp; }
    }

    public Acquisition RewardItems {
        get { return mBattleResultPacketRes == null || mBattleResultPacketRes.items == null ? null : mBattleResultPacketRes.items.acquisition; }
    }

    public BattleConfig battleConfig {
        get { return config; }
    }

    public void PlayerDead() {
        deadPartnerCount++;
    }

    public void ClearData() {
        mBattlePacket = null;
        mBattlePacketRes = null;
        mBattleResultPacketRes = null;
        mMissionData = null;
        mBattleResultType = 0;
        deadPartnerCount = 0;
        deadMonsters.Clear();
        UsedBattleHelper = null;
    }

    /// <summary>
    /// The result's items, money and three star treasure go into the bag; the answer's empty item
    /// packs are left out.
    /// </summary>
    public void AddRewardItems() {
        IBagService bagService = dataModule.bagService;
        foreach (Acquisition acquisition in new Acquisition[] { RewardItems, mBattleResultPacketRes.threeStarTreasure }) {
            if (acquisition == null)
                continue;
            acquisition.packs.RemoveAll(x => x.itemId == Constants.ItemId.NULLITEM);
            bagService.AddAcquisition(acquisition);
        }
        if (mBattleResultPacketRes.money != null) {
            bagService.AddItem(mBattleResultPacketRes.money);
        }
    }

    public int mBattleResultType { get; set; }

    public bool IsBattleResultPacketReceived() {
        return mBattleResultPacketRes != null;
    }

    public void SetupDeadMonsters(IList<Monster> monsters) {
        deadMonsters = monsters.ToList();
    }

    public List<Monster> DeadMonsters {
        get { return deadMonsters; }
    }

    public string SceneName { get; set; }

    public BattleHelper UsedBattleHelper { get; set; }

    public List<Equipment> BattleHelperEquipments { get; set; }

    public List<Treasure> BattleHelperTreasures { get; set; }

    public List<HolyTreasure> BattleHelperHolyTreasures { get; set; }

    public int BattleHelperStarSum { get; set; }

    public List<LeagueResearch> BattleHelperLeagueResearchList { get; set; }

    public bool PVEAutoAttackMove { get; set; }

    public bool PVPAutoAttackMove { get; set; }

    public List<BattleHelper> BattleHelpers { get; set; }

    public void OnReceiveGetBattleHelperListToDo(GetBattleHelperListPacketRes packetRes_) {
        BattleHelpers = packetRes_.battleHelpers;
    }

    public void UpdateBattleHelperState(int battleHelperId_) {
        throw new NotImplementedException();
    }

    public bool playerPlayUlt { get; set; }

    public bool playerUltFinalHit {
        get { throw new NotImplementedException(); }
    }

    public void SetFinalHit(Weapon.WeaponType type) {
        throw new NotImplementedException();
    }

    /// <summary>
    /// BuffData names no asset, so a battle's buffs preload none.
    /// </summary>
    public List<string> GetBuffAssetIds() {
        return new List<string>();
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
