/*
 * Keeps one public array holding the simple names of a fixed list of row types, built with typeof
 * so that each string follows its class name. Alongside it sit private static array fields, typed
 * by the same row types and declared in the same order. The class has no methods, and Names is
 * filled once by the type's static field initializer before any code reads it. Row types such as
 * StarData, TalentLvData, TreasureRefineLvData or UnlockEventData appear in neither list.
 */
using UnityEngine;

/// <summary>
/// The class is static, so it is never instantiated and every member is shared by all callers.
/// Names is public and not readonly, so any caller can replace the array or overwrite an entry.
/// </summary>
public static class SettingTables {
	/// <summary>
	/// The field at index n here has the element type whose name sits at index n of Names.
	/// StoryData comes first at 0, ahead of the alphabetical run that starts with
	/// AchievementEveryDayData. To keep that pairing, a new type goes into both lists at the same
	/// position.
	/// </summary>
	private static StoryData[] _unused0;
	private static AchievementEveryDayData[] _unused1;
	private static AchievementLifelongData[] _unused2;
	private static AchievementLifelongType[] _unused3;
	private static AchievementMissionData[] _unused4;
	private static AchievementMissionType[] _unused5;
	private static ActivityAchievementDetailData[] _unused6;
	private static ActivityData[] _unused7;
	private static AlbumData[] _unused8;
	private static AngelEyeData[] _unused9;
	private static AngelEyeExploreCost[] _unused10;
	private static AngelEyeMissionGroupData[] _unused11;
	private static ArenaClassRewardData[] _unused12;
	private static ArenaClassScoreData[] _unused13;
	private static ArenaData[] _unused14;
	private static ArenaRankingRewardData[] _unused15;
	private static ArenaRankRewardData[] _unused16;
	private static AwakenData[] _unused17;
	private static BackSignCostData[] _unused18;
	private static BagItemData[] _unused19;
	private static BanWord[] _unused20;
	private static BattleAdjustBuffData[] _unused21;
	private static BattleAdjustBuffGroupData[] _unused22;
	private static BattleData[] _unused23;
	private static BondingData[] _unused24;
	private static BuffData[] _unused25;
	private static BusinessmanData[] _unused26;
	private static BusinessTimeData[] _unused27;
	private static BuyApData[] _unused28;
	private static BuyBpData[] _unused29;
	private static BuyMoneyData[] _unused30;
	private static BuyWpData[] _unused31;
	private static CashGoodsData[] _unused32;
	private static CashStoreData[] _unused33;
	private static ChapterData[] _unused34;
	private static CharacterData[] _unused35;
	private static CharacterEquipData[] _unused36;
	private static CloverCostData[] _unused37;
	private static CobattleActivityData[] _unused38;
	private static CobattleMissionData[] _unused39;
	private static ConditionData[] _unused40;
	private static ConsumableData[] _unused41;
	private static CountryData[] _unused42;
	private static DailyData[] _unused43;
	private static DailyRewardData[] _unused44;
	private static DefaultItemData[] _unused45;
	private static DropData[] _unused46;
	private static DropGroupData[] _unused47;
	private static ElementData[] _unused48;
	private static ErrorCodeData[] _unused49;
	private static EvolveData[] _unused50;
	private static FeatureScaleData[] _unused51;
	private static FettersData[] _unused52;
	private static FirstSpendData[] _unused53;
	private static ForgingData[] _unused54;
	private static GameInfoData[] _unused55;
	private static GameTextData[] _unused56;
	private static GemAbilityData[] _unused57;
	private static GoogleAchievementData[] _unused58;
	private static GrowthCurveData[] _unused59;
	private static HallowsData[] _unused60;
	private static InfiniteBattleRewardData[] _unused61;
	private static InfiniteBigonLinkRewardData[] _unused62;
	private static InfiniteBigonRewardData[] _unused63;
	private static InfiniteBuffData[] _unused64;
	private static InfiniteBuyData[] _unused65;
	private static InfiniteInfoData[] _unused66;
	private static InfinitePurifyData[] _unused67;
	private static InfiniteRaidData[] _unused68;
	private static InfiniteRankData[] _unused69;
	private static InfiniteRankingRewardData[] _unused70;
	private static InfiniteStageData[] _unused71;
	private static IntervalData[] _unused72;
	private static ItemData[] _unused73;
	private static ItemSourceData[] _unused74;
	private static ItemSourceGroupData[] _unused75;
	private static JobData[] _unused76;
	private static KingdomData[] _unused77;
	private static LeagueBossData[] _unused78;
	private static LeagueFeastData[] _unused79;
	private static LeagueInvestmentData[] _unused80;
	private static LeagueLevelData[] _unused81;
	private static LeagueMissionData[] _unused82;
	private static LeagueResearchData[] _unused83;
	private static LevelBonusGroupData[] _unused84;
	private static LevelBonusItemData[] _unused85;
	private static LevelUpEffectData[] _unused86;
	private static Live2dActData[] _unused87;
	private static LockedPartnerData[] _unused88;
	private static MailContextData[] _unused89;
	private static MailTagData[] _unused90;
	private static MarqueeContextData[] _unused91;
	private static MissionData[] _unused92;
	private static MissionListData[] _unused93;
	private static MonsterData[] _unused94;
	private static MonsterGroupData[] _unused95;
	private static MonthlyCardDailyRewardData[] _unused96;
	private static MustDropGroupData[] _unused97;
	private static NodeData[] _unused98;
	private static NotificationData[] _unused99;
	private static ParacleteData[] _unused100;
	private static ParameterData[] _unused101;
	private static PartnerBaseData[] _unused102;
	private static PartnerData[] _unused103;
	private static PartnerRankData[] _unused104;
	private static PayBackRangeData[] _unused105;
	private static PlayerLevelData[] _unused106;
	private static RaceData[] _unused107;
	private static RandomAbilityData[] _unused108;
	private static RandomNameData[] _unused109;
	private static ResetMissionCostData[] _unused110;
	private static RookieMissionData[] _unused111;
	private static RoundData[] _unused112;
	private static SelectiveKitDiamondData[] _unused113;
	private static SelectiveKitLevelData[] _unused114;
	private static SelectiveKitMaterialData[] _unused115;
	private static SelectiveKitTipData[] _unused116;
	private static SerialLogingRewardData[] _unused117;
	/// <summary>
	/// SkillData rows chain to another SkillData through nextSkill and hold a BuffData object in
	/// buffDataID, so they refer to whole rows rather than to ids.
	/// </summary>
	private static SkillData[] _unused118;
	private static SoundData[] _unused119;
	/// <summary>
	/// StagePassData rows hold two MissionData objects, startMissionList and endMissionList, rather
	/// than mission ids.
	/// </summary>
	private static StagePassData[] _unused120;
	/// <summary>
	/// Only StarsData is listed; the similar StarData, which holds starLv and starMultiply, has no
	/// field or Names entry.
	/// </summary>
	private static StarsData[] _unused121;
	/// <summary>
	/// StoreData refers to its goods group only as a long id in storeGoodsGroup.
	/// StoreGoodsGroupData, two entries below, links back with a StoreData object and holds its
	/// StoreGoodsData rows as an array.
	/// </summary>
	private static StoreData[] _unused122;
	private static StoreGoodsData[] _unused123;
	private static StoreGoodsGroupData[] _unused124;
	private static StoreRefreshCostData[] _unused125;
	private static StyleData[] _unused126;
	/// <summary>
	/// SuitData holds two BuffData objects, while SuitBuffData, which pairs a group with one
	/// BuffData, is not listed.
	/// </summary>
	private static SuitData[] _unused127;
	private static SystemIdData[] _unused128;
	/// <summary>
	/// TalentData is listed, but TalentLvData, TalentUnlockData and TalentRelayAbilityData are not,
	/// even though TalentUnlockData refers to TalentData.
	/// </summary>
	private static TalentData[] _unused129;
	private static TerritoryBattleEventContextData[] _unused130;
	private static TerritoryWarData[] _unused131;
	/// <summary>
	/// TerritoryWarRankData holds an array of the TerritoryWarRankRewardData rows on the next
	/// entry, each pairing an ItemData with an amount.
	/// </summary>
	private static TerritoryWarRankData[] _unused132;
	private static TerritoryWarRankRewardData[] _unused133;
	private static ThreeStarRuleData[] _unused134;
	private static TipsData[] _unused135;
	/// <summary>
	/// TreasureBuffGroupData and TreasureRefineData are listed, while TreasureBuffData,
	/// TreasureCompositeData, TreasureRefineLvData and TreasureRefineMaterialData are not.
	/// </summary>
	private static TreasureBuffGroupData[] _unused136;
	private static TreasureData[] _unused137;
	private static TreasureRefineData[] _unused138;
	/// <summary>
	/// Each TrialTowerRewardData row refers to a MissionData object through missionData.
	/// </summary>
	private static TrialTowerRewardData[] _unused139;
	private static VipDailyRewardData[] _unused140;
	/// <summary>
	/// VipData embeds one VipDailyRewardData object through dailyItem, so these two tables are
	/// linked by reference, not by id.
	/// </summary>
	private static VipData[] _unused141;
	/// <summary>
	/// VipRewardData is keyed by a vipLevel field, like VipData, and has five fixed ItemData slots,
	/// each with an amount and a hightLight value.
	/// </summary>
	private static VipRewardData[] _unused142;

	/// <summary>
	/// Each entry is Type.Name, the class name without its namespace; for example,
	/// typeof(SkillData).Name yields "SkillData". Because every typeof is checked when compiling,
	/// the list cannot name a type that does not exist. Entries follow the field order above, so
	/// index 0 is "StoryData". The array is handed out by reference, so writing an element changes
	/// it for every other reader.
	/// </summary>
	public static string[] Names = new string[] {
		typeof(StoryData).Name,
		typeof(AchievementEveryDayData).Name,
		typeof(AchievementLifelongData).Name,
		typeof(AchievementLifelongType).Name,
		typeof(AchievementMissionData).Name,
		typeof(AchievementMissionType).Name,
		typeof(ActivityAchievementDetailData).Name,
		typeof(ActivityData).Name,
		typeof(AlbumData).Name,
		typeof(AngelEyeData).Name,
		typeof(AngelEyeExploreCost).Name,
		typeof(AngelEyeMissionGroupData).Name,
		typeof(ArenaClassRewardData).Name,
		typeof(ArenaClassScoreData).Name,
		typeof(ArenaData).Name,
		typeof(ArenaRankingRewardData).Name,
		typeof(ArenaRankRewardData).Name,
		typeof(AwakenData).Name,
		typeof(BackSignCostData).Name,
		typeof(BagItemData).Name,
		typeof(BanWord).Name,
		typeof(BattleAdjustBuffData).Name,
		typeof(BattleAdjustBuffGroupData).Name,
		typeof(BattleData).Name,
		typeof(BondingData).Name,
		typeof(BuffData).Name,
		typeof(BusinessmanData).Name,
		typeof(BusinessTimeData).Name,
		typeof(BuyApData).Name,
		typeof(BuyBpData).Name,
		typeof(BuyMoneyData).Name,
		typeof(BuyWpData).Name,
		typeof(CashGoodsData).Name,
		typeof(CashStoreData).Name,
		typeof(ChapterData).Name,
		typeof(CharacterData).Name,
		typeof(CharacterEquipData).Name,
		typeof(CloverCostData).Name,
		typeof(CobattleActivityData).Name,
		typeof(CobattleMissionData).Name,
		typeof(ConditionData).Name,
		typeof(ConsumableData).Name,
		typeof(CountryData).Name,
		typeof(DailyData).Name,
		typeof(DailyRewardData).Name,
		typeof(DefaultItemData).Name,
		typeof(DropData).Name,
		typeof(DropGroupData).Name,
		typeof(ElementData).Name,
		typeof(ErrorCodeData).Name,
		typeof(EvolveData).Name,
		typeof(FeatureScaleData).Name,
		typeof(FettersData).Name,
		typeof(FirstSpendData).Name,
		typeof(ForgingData).Name,
		typeof(GameInfoData).Name,
		typeof(GameTextData).Name,
		typeof(GemAbilityData).Name,
		typeof(GoogleAchievementData).Name,
		typeof(GrowthCurveData).Name,
		typeof(HallowsData).Name,
		typeof(InfiniteBattleRewardData).Name,
		typeof(InfiniteBigonLinkRewardData).Name,
		typeof(InfiniteBigonRewardData).Name,
		typeof(InfiniteBuffData).Name,
		typeof(InfiniteBuyData).Name,
		typeof(InfiniteInfoData).Name,
		typeof(InfinitePurifyData).Name,
		typeof(InfiniteRaidData).Name,
		typeof(InfiniteRankData).Name,
		typeof(InfiniteRankingRewardData).Name,
		typeof(InfiniteStageData).Name,
		typeof(IntervalData).Name,
		typeof(ItemData).Name,
		typeof(ItemSourceData).Name,
		typeof(ItemSourceGroupData).Name,
		typeof(JobData).Name,
		typeof(KingdomData).Name,
		typeof(LeagueBossData).Name,
		typeof(LeagueFeastData).Name,
		typeof(LeagueInvestmentData).Name,
		typeof(LeagueLevelData).Name,
		typeof(LeagueMissionData).Name,
		typeof(LeagueResearchData).Name,
		typeof(LevelBonusGroupData).Name,
		typeof(LevelBonusItemData).Name,
		typeof(LevelUpEffectData).Name,
		typeof(Live2dActData).Name,
		typeof(LockedPartnerData).Name,
		typeof(MailContextData).Name,
		typeof(MailTagData).Name,
		typeof(MarqueeContextData).Name,
		typeof(MissionData).Name,
		typeof(MissionListData).Name,
		typeof(MonsterData).Name,
		typeof(MonsterGroupData).Name,
		typeof(MonthlyCardDailyRewardData).Name,
		typeof(MustDropGroupData).Name,
		typeof(NodeData).Name,
		typeof(NotificationData).Name,
		typeof(ParacleteData).Name,
		typeof(ParameterData).Name,
		typeof(PartnerBaseData).Name,
		typeof(PartnerData).Name,
		typeof(PartnerRankData).Name,
		typeof(PayBackRangeData).Name,
		typeof(PlayerLevelData).Name,
		typeof(RaceData).Name,
		typeof(RandomAbilityData).Name,
		typeof(RandomNameData).Name,
		typeof(ResetMissionCostData).Name,
		typeof(RookieMissionData).Name,
		typeof(RoundData).Name,
		typeof(SelectiveKitDiamondData).Name,
		typeof(SelectiveKitLevelData).Name,
		typeof(SelectiveKitMaterialData).Name,
		typeof(SelectiveKitTipData).Name,
		typeof(SerialLogingRewardData).Name,
		typeof(SkillData).Name,
		typeof(SoundData).Name,
		typeof(StagePassData).Name,
		typeof(StarsData).Name,
		typeof(StoreData).Name,
		typeof(StoreGoodsData).Name,
		typeof(StoreGoodsGroupData).Name,
		typeof(StoreRefreshCostData).Name,
		typeof(StyleData).Name,
		typeof(SuitData).Name,
		typeof(SystemIdData).Name,
		typeof(TalentData).Name,
		typeof(TerritoryBattleEventContextData).Name,
		typeof(TerritoryWarData).Name,
		typeof(TerritoryWarRankData).Name,
		typeof(TerritoryWarRankRewardData).Name,
		typeof(ThreeStarRuleData).Name,
		typeof(TipsData).Name,
		typeof(TreasureBuffGroupData).Name,
		typeof(TreasureData).Name,
		typeof(TreasureRefineData).Name,
		typeof(TrialTowerRewardData).Name,
		typeof(VipDailyRewardData).Name,
		typeof(VipData).Name,
		typeof(VipRewardData).Name,
		};
	}
