/*
 * Declares partner queries and updates: lookups of owned partners and of static data by partner,
 * slice, skill, buff, talent and relay ID, experience and star-rank rules, and ability totals for
 * the player's own, rival and battle-helper partners. Star collection members work from a
 * star-rank sum, and several ability maps are keyed by int with float values. Partner sync is
 * split into adding IDs and a parameterless send.
 */
using System.Collections.Generic;
using Packet;

public interface IPartnerService
{
    Partner[] partners { get; set; }
    bool IsSyncStarCollectionAbility
    {
        get;
        set;
    }

    Partner GetMyPartnerByID(long iPartnerId_);
    bool HasPartner(long iPartnerId_);
    PartnerData GetPartnerDataByID(long partnerID_);
    PartnerData GetPartnerDataBySliceID(long sliceID_);
    void AddPartnerExpByID(long partnerID_,int exp_);
    int GetMaxExpByLevel(int level);
    PartnerNakedAbility GetPartnerNakedAbility(long partnerId_, int partnerLv_, int partnerStarRank_);
    PartnerRankData GetPartnerStarRankBonusData(int starRank_);
    void AddNewPartner(Partner partner_);
    PartnerTotalAbility GetMyPartnerTotalAbility(Partner partner_);
    /// <summary>
    /// Every argument after the partner is optional, defaulting to null lists and a star sum of
    /// zero, so a rival can be evaluated from the partner alone.
    /// </summary>
    PartnerTotalAbility GetRivalPartnerTotalAbility(Partner partner_,List<Equipment> rivalEquipments_ = null,List<Treasure> rivalTreasures_ = null,List<HolyTreasure> rivalHolyTreasures_ = null,int starSum_ = 0, List<LeagueResearch> leagueResearchList_ = null);
    string GetPartnerAbilityTypeName(int type_);
    int GetPartnerReqClipAmount(int starRank_);
    /// <summary>
    /// IDs are added one per call and SendPartnerSyncPacket takes no arguments, so the send can
    /// only draw on state kept between the two calls.
    /// </summary>
    void AddNeedSyncPartnerID(long partnerID_);
    void SendPartnerSyncPacket();
    string GetPartnerWingAssetIDByStarRank(int starRank_);
    Dictionary<int,int> GetPartnerAbilitiesDictionary(PartnerTotalAbility totalAbility_);
    TalentData GetTalentDataByPartnerIDAndSequence(long partnerID,int sequence_,int lv_,int starRank_);
    SkillData GetSkillDataByID(long skillID_);
    BuffData GetBuffDataByID(long buffID_);
    TalentRelayAbilityData GetTalentRelayAbilityDataByID(long relayID_);
    SingleSkillDetail GetPartnerUltDetail(long partnerID_);
    SkillData GetPartnerUltDataByID(long partnerID_);
    SingleSkillDetail GetPartnerComboUltDetail(long partnerID_);
    string GetTalentTypeName(long partnerID_, int sequence_);
    string GetTalentTypeBGSpriteName(long partnerID_, int sequence_);
    /// <summary>
    /// Takes the same extra inputs as the rival version, but none of them are optional here.
    /// </summary>
    PartnerTotalAbility GetBattleHelperTotalAbility(Partner battleHelperPartner_, List<Equipment> battleHelperEquipments_, List<Treasure> battleHelperTreasures_,
        List<HolyTreasure> battleHelperHolyTreasures_, int starSum_, List<LeagueResearch> leagueResearchList_);
    int GetPartnerStarRankSum();
    StarsData GetNextStarCollectionData();
    bool IsAchieveNextStarCollection();
    Dictionary<int, float> GetTotalStarCollectionAbilities(int starSum_);
    List<StarsData> GetStarCollectionDatas();
    int GetCurrentStarCollectionIndex();
    Dictionary<int, float> GetPartnerBondingIncreaseAbilities(Partner partner_);
    Dictionary<int, float> GetBondingGroupAbilities(Partner partner_, BondingData[] bondingGroup_);
    bool IsShowHomeapgeHint();
}
