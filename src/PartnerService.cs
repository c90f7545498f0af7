using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Packet;

/// <summary>
/// Keeps the player's partners and works out their abilities. Ability ids 1 to 12 stand for
/// physicalAtk, magicAtk, physicalDef, magicDef, cri, atkSpeed, hit, dodge, hp, spMax, moveSpeed
/// and resistant, the same numbering EquipService uses.
/// </summary>
public class PartnerService : ServiceBase, IPartnerService
{
    /// <summary>
    /// Keys of the partner lists: the primary order (id, level, star rank), the job first
    /// (secondary) and the element first (third); None leaves a tier out.
    /// </summary>
    public enum PartnerListSortType
    {
        None,
        PartnerID,
        PartnerLv,
        StarRank,
        Worrior,
        Shooting,
        Magic,
        Earth,
        Water,
        Fire,
        Wind,
    }

    /// <summary>
    /// Stat fields of the talent, bonding and star collection rows, in ability id order 1 to 12.
    /// </summary>
    private static readonly string[] abilityFieldNames = { "physicalAtk", "magicAtk", "physicalDef", "magicDef", "cri", "atkSpeed", "hit", "dodge", "hp", "sp", "moveSpeed", "resistant" };

    private Partner[] myPartners = new Partner[0];
    private List<long> needSyncPartnerIDs = new List<long>();
    /// <summary>
    /// Index of the star collection level the last sync was sent for; -1 before any.
    /// </summary>
    private int syncedStarCollectionIndex = -1;

    public Partner[] partners
    {
        get { return myPartners; }
        set { myPartners = value; }
    }

    public bool IsSyncStarCollectionAbility
    {
        get;
        set;
    }

    public Partner GetMyPartnerByID(long iPartnerId_)
    {
        return myPartners.FirstOrDefault(x => x.id == iPartnerId_);
    }

    public bool HasPartner(long iPartnerId_)
    {
        throw new NotImplementedException();
    }

    public PartnerData GetPartnerDataByID(long partnerID_)
    {
        return TeldatiaModuleManager.dataModule.LoadSourceData<PartnerData>().FirstOrDefault(x => x.id == partnerID_);
    }

    /// <summary>
    /// Partners without a slice item never match.
    /// </summary>
    public PartnerData GetPartnerDataBySliceID(long sliceID_)
    {
        return TeldatiaModuleManager.dataModule.LoadSourceData<PartnerData>().FirstOrDefault(x => x.sliceItem != null && x.sliceItem.id == sliceID_);
    }

    /// <summary>
    /// Each time the exp reaches the need of the partner's level, the level rises and the need is
    /// taken from the exp, up to MAX_KNIGHT_LEVEL, where no exp is kept.
    /// </summary>
    public void AddPartnerExpByID(long partnerID_, int exp_)
    {
        Partner partner_ = GetMyPartnerByID(partnerID_);
        if (partner_ == null)
            return;
        int maxLv_ = Convert.ToInt32(ParameterData.Find(ParameterEnum.MAX_KNIGHT_LEVEL));
        partner_.exp += exp_;
        while (partner_.lv < maxLv_ && partner_.maxExp > 0 && partner_.exp >= partner_.maxExp)
        {
            partner_.exp -= partner_.maxExp;
            partner_.lv += 1;
        }
        if (partner_.lv >= maxLv_)
        {
            partner_.exp = 0;
        }
        AddNeedSyncPartnerID(partner_.id);
    }

    /// <summary>
    /// The partner exp needed at this level, from the player level table.
    /// </summary>
    public int GetMaxExpByLevel(int level)
    {
        PlayerLevelData data_ = TeldatiaModuleManager.dataModule.LoadSourceData<PlayerLevelData>().FirstOrDefault(x => x.level == level);
        return data_ == null ? 0 : data_.partnerExp;
    }

    /// <summary>
    /// The level row of the partner's character, each stat scaled in thousandths by the star rank
    /// bonus, rounded down, as equipment is.
    /// </summary>
    public PartnerNakedAbility GetPartnerNakedAbility(long partnerId_, int partnerLv_, int partnerStarRank_)
    {
        PartnerData partnerData_ = GetPartnerDataByID(partnerId_);
        PartnerBaseData base_ = TeldatiaModuleManager.dataModule.LoadSourceData<PartnerBaseData>().FirstOrDefault(x => x.charId == partnerData_.charId && x.level == partnerLv_);
        PartnerRankData rank_ = GetPartnerStarRankBonusData(partnerStarRank_);
        if (rank_ == null)
        {
            rank_ = GetPartnerStarRankBonusData(1);
        }

        return new PartnerNakedAbility()
        {
            level = partnerLv_,
            starRank = partnerStarRank_,
            physicalAtk = ScaleByRank(base_.physicalAtk, rank_.physicalAtk),
            magicAtk = ScaleByRank(base_.magicAtk, rank_.magicAtk),
            physicalDef = ScaleByRank(base_.physicalDef, rank_.physicalDef),
            magicDef = ScaleByRank(base_.magicDef, rank_.magicDef),
            cri = ScaleByRank(base_.cri, rank_.cri),
            atkSpeed = ScaleByRank(base_.atkSpeed, rank_.atkSpeed),
            hit = ScaleByRank(base_.hit, rank_.hit),
            dodge = ScaleByRank(base_.dodge, rank_.dodge),
            hp = ScaleByRank(base_.hp, rank_.hp),
            spMax = ScaleByRank(base_.spMax, rank_.spMax),
            moveSpeed = ScaleByRank(base_.moveSpeed, rank_.moveSpeed),
            resistant = ScaleByRank(base_.resistant, rank_.resistant),
        };
    }

    private int ScaleByRank(int value_, int rankValue_)
    {
        return Mathf.FloorToInt(Convert.ToSingle(value_) * Convert.ToSingle(rankValue_) / 1000f);
    }

    public PartnerRankData GetPartnerStarRankBonusData(int starRank_)
    {
        return TeldatiaModuleManager.dataModule.LoadSourceData<PartnerRankData>().FirstOrDefault(x => x.rank == starRank_);
    }

    /// <summary>
    /// A partner already held is not added again.
    /// </summary>
    public void AddNewPartner(Partner partner_)
    {
        if (GetMyPartnerByID(partner_.id) != null)
            return;
        List<Partner> list_ = myPartners.ToList();
        list_.Add(partner_);
        myPartners = list_.ToArray();
    }

    /// <summary>
    /// Naked ability, worn equipment and the star collection of all own partners; no partner (an
    /// empty team slot) has none.
    /// </summary>
    public PartnerTotalAbility GetMyPartnerTotalAbility(Partner partner_)
    {
        if (partner_ == null)
            return new PartnerTotalAbility();
        Dictionary<int, int> equipAbilities_ = TeldatiaModuleManager.dataModule.equipService.GetEquipTotalAbility(partner_.id);
        return GetTotalAbility(partner_, equipAbilities_, GetPartnerStarRankSum());
    }

    /// <summary>
    /// Counts the pieces of rivalEquipments_ the partner wears, at their star rank. A null list
    /// adds nothing.
    /// </summary>
    public PartnerTotalAbility GetRivalPartnerTotalAbility(Partner partner_, List<Equipment> rivalEquipments_, List<Treasure> rivalTreasures_, List<HolyTreasure> rivalHolyTreasures_, int starSum_, List<LeagueResearch> leagueResearchList_)
    {
        Dictionary<int, int> equipAbilities_ = new Dictionary<int, int>();
        if (rivalEquipments_ != null)
        {
            foreach (Equipment equipment_ in rivalEquipments_.Where(x => partner_.equipmentSids.Contains(x.sid)))
            {
                ItemData itemData_ = TeldatiaModuleManager.dataModule.bagService.GetItemDataById(equipment_.equipId);
                if (itemData_ == null)
                    continue;
                foreach (var item in TeldatiaModuleManager.dataModule.equipService.GetEquipAvailableAbilityDic(itemData_, equipment_.starRank))
                {
                    equipAbilities_[item.Key] = (equipAbilities_.ContainsKey(item.Key) ? equipAbilities_[item.Key] : 0) + item.Value;
                }
            }
        }
        return GetTotalAbility(partner_, equipAbilities_, starSum_);
    }

    private PartnerTotalAbility GetTotalAbility(Partner partner_, Dictionary<int, int> equipAbilities_, int starSum_)
    {
        PartnerNakedAbility naked_ = GetPartnerNakedAbility(partner_.id, partner_.lv, partner_.starRank);
        float[] values_ = new float[13];
        values_[1] = naked_.physicalAtk;
        values_[2] = naked_.magicAtk;
        values_[3] = naked_.physicalDef;
        values_[4] = naked_.magicDef;
        values_[5] = naked_.cri;
        values_[6] = naked_.atkSpeed;
        values_[7] = naked_.hit;
        values_[8] = naked_.dodge;
        values_[9] = naked_.hp;
        values_[10] = naked_.spMax;
        values_[11] = naked_.moveSpeed;
        values_[12] = naked_.resistant;
        foreach (var item in equipAbilities_)
        {
            values_[item.Key] += item.Value;
        }
        foreach (var item in GetTotalStarCollectionAbilities(starSum_))
        {
            values_[item.Key] += item.Value;
        }
        foreach (var item in GetPartnerTalentAbilities(partner_))
        {
            values_[item.Key] += item.Value;
        }
        foreach (var item in GetPartnerBondingIncreaseAbilities(partner_))
        {
            values_[item.Key] += item.Value;
        }

        int[] totals_ = values_.Select(x => Mathf.FloorToInt(x)).ToArray();
        return new PartnerTotalAbility()
        {
            physicalAtk = totals_[1],
            magicAtk = totals_[2],
            physicalDef = totals_[3],
            magicDef = totals_[4],
            cri = totals_[5],
            atkSpeed = totals_[6],
            hit = totals_[7],
            dodge = totals_[8],
            hp = totals_[9],
            spMax = totals_[10],
            moveSpeed = totals_[11],
            resistant = totals_[12],
            // The power is the sum of the twelve stats.
            battlePower = totals_.Sum(),
        };
    }

    /// <summary>
    /// Slice amount needed to reach this star rank; -1 outside ranks 1 to 7.
    /// </summary>
    public int GetPartnerReqClipAmount(int starRank_)
    {
        int amount_ = -1;
        switch (starRank_)
        {
            case 1:
                amount_ = Convert.ToInt32(ParameterData.Find(ParameterEnum.SLICE_ITEM_AMOUNT_PARTNER_RANK1));
                break;
            case 2:
                amount_ = Convert.ToInt32(ParameterData.Find(ParameterEnum.SLICE_ITEM_AMOUNT_PARTNER_RANK2));
                break;
            case 3:
                amount_ = Convert.ToInt32(ParameterData.Find(ParameterEnum.SLICE_ITEM_AMOUNT_PARTNER_RANK3));
                break;
            case 4:
                amount_ = Convert.ToInt32(ParameterData.Find(ParameterEnum.SLICE_ITEM_AMOUNT_PARTNER_RANK4));
                break;
            case 5:
                amount_ = Convert.ToInt32(ParameterData.Find(ParameterEnum.SLICE_ITEM_AMOUNT_PARTNER_RANK5));
                break;
            case 6:
                amount_ = Convert.ToInt32(ParameterData.Find(ParameterEnum.SLICE_ITEM_AMOUNT_PARTNER_RANK6));
                break;
            case 7:
                amount_ = Convert.ToInt32(ParameterData.Find(ParameterEnum.SLICE_ITEM_AMOUNT_PARTNER_RANK7));
                break;
        }
        return amount_;
    }

    public string GetPartnerAbilityTypeName(int type_)
    {
        switch (type_)
        {
            case 1:
                return TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_ABILITY_NAME_PHYSICAL_ATK);
            case 2:
                return TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_ABILITY_NAME_MAGIC_ATK);
            case 3:
                return TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_ABILITY_NAME_PHYSICAL_DEF);
            case 4:
                return TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_ABILITY_NAME_MAGIC_DEF);
            case 5:
                return TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_ABILITY_NAME_CRI);
            case 6:
                return TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_ABILITY_NAME_ATK_SPEED);
            case 7:
                return TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_ABILITY_NAME_HIT);
            case 8:
                return TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_ABILITY_NAME_DODGE);
            case 9:
                return TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_ABILITY_NAME_HP);
            case 10:
                return TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_ABILITY_NAME_SP_MAX);
            case 11:
                return TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_ABILITY_NAME_MOVE_SPEED);
            case 12:
                return TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_ABILITY_NAME_RESISTANT);
            default:
                return string.Empty;
        }
    }

    public void AddNeedSyncPartnerID(long partnerID_)
    {
        if (!needSyncPartnerIDs.Contains(partnerID_))
        {
            needSyncPartnerIDs.Add(partnerID_);
        }
    }

    /// <summary>
    /// Sends each queued partner with its current power, then empties the queue. Nothing is sent
    /// while the queue is empty.
    /// </summary>
    public void SendPartnerSyncPacket()
    {
        if (needSyncPartnerIDs.Count == 0)
            return;

        Packet.PartnerSyncPacket packet_ = new Packet.PartnerSyncPacket();
        foreach (long id_ in needSyncPartnerIDs)
        {
            Partner partner_ = GetMyPartnerByID(id_);
            if (partner_ == null)
                continue;
            partner_.power = GetMyPartnerTotalAbility(partner_).battlePower;
            packet_.partnerIds.Add(partner_.id);
            packet_.powers.Add(partner_.power);
        }
        needSyncPartnerIDs.Clear();
        syncedStarCollectionIndex = GetCurrentStarCollectionIndex();

        TeldatiaModuleManager.networkModule.SendPacket(packet_, false);
    }

    public string GetPartnerWingAssetIDByStarRank(int starRank_)
    {
        throw new NotImplementedException();
    }

    public Dictionary<int, int> GetPartnerAbilitiesDictionary(PartnerTotalAbility totalAbility_)
    {
        return new Dictionary<int, int>()
        {
            { 1, totalAbility_.physicalAtk },
            { 2, totalAbility_.magicAtk },
            { 3, totalAbility_.physicalDef },
            { 4, totalAbility_.magicDef },
            { 5, totalAbility_.cri },
            { 6, totalAbility_.atkSpeed },
            { 7, totalAbility_.hit },
            { 8, totalAbility_.dodge },
            { 9, totalAbility_.hp },
            { 10, totalAbility_.spMax },
            { 11, totalAbility_.moveSpeed },
            { 12, totalAbility_.resistant },
        };
    }

    /// <summary>
    /// The partner's talent row at that node (location), level (talentClass) and star rank; null
    /// when the table has none, as for a node at level 0.
    /// </summary>
    public TalentData GetTalentDataByPartnerIDAndSequence(long partnerID, int sequence_, int lv_, int starRank_)
    {
        PartnerData partnerData_ = GetPartnerDataByID(partnerID);
        if (partnerData_ == null || partnerData_.talent == null)
            return null;
        return partnerData_.talent.FirstOrDefault(x => x != null && x.location == sequence_ && x.talentClass == lv_ && x.rank == starRank_);
    }

    /// <summary>
    /// Stats of the partner's opened talent nodes (level above 0) at their star rank; skill and
    /// buff nodes add none.
    /// </summary>
    private Dictionary<int, float> GetPartnerTalentAbilities(Partner partner_)
    {
        Dictionary<int, float> result_ = NewAbilities();
        foreach (TalentTree tree_ in partner_.talentTrees.Where(x => x.lv > 0))
        {
            TalentData data_ = GetTalentDataByPartnerIDAndSequence(partner_.id, tree_.sequence, tree_.lv, tree_.starRank);
            if (data_ != null && data_.skillGroupOn <= 0 && data_.buffId == null)
            {
                AddAbilities(result_, data_);
            }
        }
        return result_;
    }

    private static Dictionary<int, float> NewAbilities()
    {
        Dictionary<int, float> result_ = new Dictionary<int, float>();
        for (int i = 1; i <= abilityFieldNames.Length; i++)
        {
            result_.Add(i, 0f);
        }
        return result_;
    }

    private static void AddAbilities(Dictionary<int, float> abilities_, object row_)
    {
        for (int i = 0; i < abilityFieldNames.Length; i++)
        {
            abilities_[i + 1] += Convert.ToSingle(row_.GetType().GetField(abilityFieldNames[i]).GetValue(row_));
        }
    }

    public SkillData GetSkillDataByID(long skillID_)
    {
        throw new NotImplementedException();
    }

    public BuffData GetBuffDataByID(long buffID_)
    {
        throw new NotImplementedException();
    }

    public TalentRelayAbilityData GetTalentRelayAbilityDataByID(long relayID_)
    {
        throw new NotImplementedException();
    }

    public SingleSkillDetail GetPartnerUltDetail(long partnerID_)
    {
        throw new NotImplementedException();
    }

    public SkillData GetPartnerUltDataByID(long partnerID_)
    {
        throw new NotImplementedException();
    }

    public SingleSkillDetail GetPartnerComboUltDetail(long partnerID_)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// A skill node is an active skill, a buff node a buff; a stat node takes the name of the first
    /// stat it raises.
    /// </summary>
    public string GetTalentTypeName(long partnerID_, int sequence_)
    {
        TalentData data_ = GetTalentDataByPartnerIDAndSequence(partnerID_, sequence_, 1, 1);
        if (data_ == null)
            return string.Empty;
        if (data_.skillGroupOn > 0)
            return Constants.TalentTreeConstants.ActTypeName;
        if (data_.buffId != null)
            return "BUFF";
        Dictionary<int, float> abilities_ = NewAbilities();
        AddAbilities(abilities_, data_);
        return GetPartnerAbilityTypeName(abilities_.FirstOrDefault(x => x.Value > 0).Key);
    }

    /// <summary>
    /// The node's own sprite, from its first row.
    /// </summary>
    public string GetTalentTypeBGSpriteName(long partnerID_, int sequence_)
    {
        TalentData data_ = GetTalentDataByPartnerIDAndSequence(partnerID_, sequence_, 1, 1);
        return data_ == null ? string.Empty : data_.spriteName;
    }

    public PartnerTotalAbility GetBattleHelperTotalAbility(Partner battleHelperPartner_, List<Equipment> battleHelperEquipments_, List<Treasure> battleHelperTreasures_,
        List<HolyTreasure> battleHelperHolyTreasures_, int starSum_, List<LeagueResearch> leagueResearchList_)
    {
        throw new NotImplementedException();
    }

    public int GetPartnerStarRankSum()
    {
        return myPartners.Sum(x => x.starRank);
    }

    /// <summary>
    /// The level after the one last synced; null when there is none.
    /// </summary>
    public StarsData GetNextStarCollectionData()
    {
        List<StarsData> datas_ = GetStarCollectionDatas();
        int next_ = syncedStarCollectionIndex + 1;
        return next_ < datas_.Count ? datas_[next_] : null;
    }

    public bool IsAchieveNextStarCollection()
    {
        StarsData next_ = GetNextStarCollectionData();
        return next_ != null && GetPartnerStarRankSum() >= next_.allStars;
    }

    /// <summary>
    /// Adds up every level whose allStars is reached by starSum_, keyed by ability id.
    /// </summary>
    public Dictionary<int, float> GetTotalStarCollectionAbilities(int starSum_)
    {
        Dictionary<int, float> result_ = new Dictionary<int, float>();
        for (int i = 1; i <= 12; i++)
        {
            result_.Add(i, 0f);
        }
        foreach (StarsData data_ in GetStarCollectionDatas().Where(x => x.allStars <= starSum_))
        {
            result_[1] += data_.physicalAtk;
            result_[2] += data_.magicAtk;
            result_[3] += data_.physicalDef;
            result_[4] += data_.magicDef;
            result_[5] += data_.cri;
            result_[6] += data_.atkSpeed;
            result_[7] += data_.hit;
            result_[8] += data_.dodge;
            result_[9] += data_.hp;
            result_[10] += data_.sp;
            result_[11] += data_.moveSpeed;
            result_[12] += data_.resistant;
        }
        return result_;
    }

    /// <summary>
    /// Star collection levels in ascending allStars order.
    /// </summary>
    public List<StarsData> GetStarCollectionDatas()
    {
        return TeldatiaModuleManager.dataModule.LoadSourceData<StarsData>().OrderBy(x => x.allStars).ToList();
    }

    /// <summary>
    /// Index of the highest level the current star sum reaches; -1 when none is reached.
    /// </summary>
    public int GetCurrentStarCollectionIndex()
    {
        int sum_ = GetPartnerStarRankSum();
        return GetStarCollectionDatas().Count(x => x.allStars <= sum_) - 1;
    }

    public Dictionary<int, float> GetPartnerBondingIncreaseAbilities(Partner partner_)
    {
        Dictionary<int, float> result_ = NewAbilities();
        PartnerData data_ = GetPartnerDataByID(partner_.id);
        if (data_ == null)
            return result_;
        foreach (BondingData[] group_ in new[] { data_.bondingGroup1, data_.bondingGroup2, data_.bondingGroup3 })
        {
            foreach (var item in GetBondingGroupAbilities(partner_, group_))
            {
                result_[item.Key] += item.Value;
            }
        }
        return result_;
    }

    /// <summary>
    /// The stats of every section of the bonding group up to the one the partner reached
    /// (bondingDetails: bondingId is the group, section the sequence reached).
    /// </summary>
    public Dictionary<int, float> GetBondingGroupAbilities(Partner partner_, BondingData[] bondingGroup_)
    {
        Dictionary<int, float> result_ = NewAbilities();
        if (bondingGroup_ == null || bondingGroup_.Length == 0)
            return result_;
        PartnerBondingDetail detail_ = partner_.bondingDetails.FirstOrDefault(x => x.bondingId == bondingGroup_[0].group);
        int section_ = detail_ == null ? 0 : detail_.section;
        foreach (BondingData bonding_ in bondingGroup_.Where(x => x.sequence <= section_))
        {
            AddAbilities(result_, bonding_);
        }
        return result_;
    }

    /// <summary>
    /// Whether a partner can raise its star rank with the slices in the bag, or the partners' stars
    /// reach the next level of the star collection.
    /// </summary>
    public bool IsShowHomeapgeHint()
    {
        if (IsAchieveNextStarCollection())
        {
            return true;
        }
        foreach (Partner partner_ in myPartners)
        {
            PartnerData data_ = GetPartnerDataByID(partner_.id);
            int reqAmount_ = GetPartnerReqClipAmount(partner_.starRank + 1);
            if (data_ != null && data_.sliceItem != null && reqAmount_ != -1
                && dataModule.bagService.FindByItemId(data_.sliceItem.id).amount >= reqAmount_)
            {
                return true;
            }
        }
        return false;
    }
}
