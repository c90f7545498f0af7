/*
 * Holds the game's fixed values in one outer class, with nested classes grouping them by feature.
 * The groups cover scene and view asset names, address and file-name templates, saved-preference
 * keys, sprite, animation and sound names, and integer codes for battle sides, item kinds, gacha
 * kinds, rarity and more. Most members are compile-time constants, so their values are built into
 * every caller and change only on rebuild. ItemId, AngelEyeConst and InfiniteBattle.BattleRound
 * instead expose static properties that call ParameterData.Find with a ParameterEnum key on each
 * read, so they return whatever that data holds at the moment of the read. KachaPlayerPrefs and
 * MissionPlayerPrefs also carry small helpers that classify an integer code or pick an asset by
 * weekday.
 */
using System;
using UnityEngine;

/// <summary>
/// Has no instance members and only nested types and constants, so everything is reached by path,
/// such as Constants.Url.VERSION_INFO or Constants.KachaPlayerPrefs.IsFriendKacha(type).
/// </summary>
public class Constants
{
	/// <summary>
	/// A string, not a number, so code must compare a setting against it by string equality; the
	/// text "-1" never parses into an empty value on its own.
	/// </summary>
	public const string EmptyStringInSettings = "-1";
    public const string HomepageSceneName = "home_001";
    public const string ArenaSystemSceneName = "ArenaSystemTemp";
    public const string ArenaTopSceneName = "ArenaMap";
    public const string ArenaResultSceneName = "Arenafightmap";
    public const int DailyRefreshTime = 0;

	/// <summary>
	/// Each value equals its member name except EmptySceneName, whose value "EmptyScene" drops the
	/// "Name" suffix; callers pass the value, so the string is what has to match the scene.
	/// </summary>
	public class SceneName
    {
		public const string SoftupdateScene = "SoftupdateScene";
		public const string GameMainScene = "GameMainScene";
		public const string LogoScene = "LogoScene";
        public const string EmptySceneName = "EmptyScene";
    }

	/// <summary>
	/// Mixes complete addresses with composite-format templates. The placeholder count differs from
	/// member to member (two, one or none), so each template needs exactly the matching number of
	/// arguments.
	/// </summary>
	public class Url
	{
		/// <summary>
		/// If filled with string.Format, both {0} and {1} need arguments, or a FormatException is
		/// thrown. SERVER_INFO and ANNOUNCEMENT below follow the same pattern and prefix, so a
		/// change to the path layout has to be made in all three.
		/// </summary>
		public const string VERSION_INFO = "http://update.example/server-list/{0}/{1}_VersionInfo.txt"; // {0}為國家, {1}為語系
		public const string SERVER_INFO = "http://update.example/server-list/{0}/{1}_ServerInfo.txt"; // {0}為國家, {1}為語系
		public const string ANNOUNCEMENT = "http://update.example/server-list/{0}/{1}_Announcement.txt"; // {0}為國家, {1}為語系
		/// <summary>
		/// Takes only one argument. The path is shared with PROVISION, so the node folder name
		/// appears in two places.
		/// </summary>
		public const string NODEINFO = "http://update.example/ccb/node9/{0}_nodeinfo.txt";	// {0}為 realTimeVersion
		/// <summary>
		/// Has no placeholder, so it always points at the same index file no matter which version
		/// is running.
		/// </summary>
		public const string PROVISION_INDEX = "http://update.example/ccb/list/9.txt";	// 正式環境暫時使用 index 檔必須存在
		public const string PROVISION = "http://update.example/ccb/node9/{0}";	// {0}是檔名, realTimeVersion
		/// <summary>
		/// A file name rather than an address. For example, filling it with "EN" and "English"
		/// gives "EN_English_terms.txt".
		/// </summary>
		public const string TERMS_NAME = "{0}_{1}_terms.txt";								// resourceVersion(TW,KR,EN), unity_language
		public const string BAHAMUT = "http://forum.gamer.com.tw/A.php?bsn=29156";
		public const string ContactService = "http://support.example/faq/";
		public const string WebLoginHost = "https://webstore.example/store/";
		/// <summary>
		/// Has no placeholder. NODEINFO, PROVISION_INDEX and PROVISION all start with this same
		/// prefix, so moving the update host means editing each of them as well.
		/// </summary>
		public const string SoftUpdate = "http://update.example/ccb";
	}

	// 共用 key
	public class Key
	{
		// 下載用url的hash值(control/resource/provision)
		public const string PROVISION_HASH = "provision_hash";
		// 上次登入的帳號
		public const string LOGIN_ACCOUNT = "login_account";
		/// <summary>
		/// A value saved under one of these keys can only be found again with the identical string,
		/// so renaming a key here strands whatever was already saved under the old one.
		/// </summary>
		public const string LAST_LOGIN_SERVER = "last_login_server";
		// 玩家金幣
		public const string TOTALCOIN = "TotalCoin";
		// 片頭動畫
		public const string OP_VIDEO = "op_video";
		// 整包更新
		public const string FULL_SOFTUPDATE = "full_softupdate";
		
		/// <summary>
		/// Unlike TOTALCOIN, which is in mixed case, this key is all lower case; key lookups
		/// usually match case exactly, so the casing has to stay as written.
		/// </summary>
		public const string I18N = "i18n";
	}
		
	// Battle時間配置setting
	public class BattleTime
	{
		/// <summary>
		/// Float seconds, unlike the int codes elsewhere in this file, so these values can be
		/// compared directly with float timers.
		/// </summary>
		public const float MINUSSTAR = 59f;
		/// <summary>
		/// The named durations are minutes converted to seconds: 3 × 60 = 180, 5 × 60 = 300 and 10
		/// × 60 = 600.
		/// </summary>
		public const float THREE_MINUTE = 180f;
		public const float FIVE_MINUTE = 300f;
		public const float TEN_MINUTE = 600f;
	}

	public class GroupList
	{
		/// <summary>
		/// 戰鬥雙方分群;
		/// 值歸0為我方Character, 值歸1為我方友軍Character, 值歸2為對方Character,
		/// 值歸100為我方召喚Monster, 值歸200為Building
		/// </summary>
		public const int HERO = 0;
		/// <summary>
		/// These are plain ints compared by value, and nothing here forces them to be unique. A new
		/// group must avoid the values already taken: 0, 1, 2, 100 and 200.
		/// </summary>
		public const int Attacker = 1;
		public const int Defender = 2;
		public const int MONSTER = 100;
		public const int BUILDING = 200;
	}

	public class BattleUI
	{
		/// <summary>
		/// The same "Die" text also appears in BattleAdjustSystemConstants.DIE_ICON_APPEND and in
		/// InfiniteBattle.DieIcon and DieJobIcon. They are separate constants, so editing one
		/// leaves the others unchanged.
		/// </summary>
		public const string DIE = "Die";
		public const string STARDIE = "ImgStarDie";
	}
	public class BattleCamera
	{
		public const string MapName = "MapName";
		/// <summary>
		/// Holds the same string as CameraGameAnim further down. Code that compares names cannot
		/// tell the two apart.
		/// </summary>
		public const string Game = "Game";
		public const string CharStartCamera = "CharStartCamera";	// 戰鬥開始時的3D camera
		public const string CrossAreaAssetId = "CrossAreaCamera";	// 戰鬥中的3D camera
		// start of 怪物token結束特寫
		public const float BossDeadStopTimeLength = 1f;
		public const float BossDeadShowLength = 5f;
		// end of 怪物token結束特寫
		
		// 技能必殺技特寫Asset id - 西比絲 -- 朝敵人位置匯聚能量技能1 + 必殺技
		public const string UltCamera = "SpecialSkillCamera";
		/// <summary>
		/// SpecialSkill_02 and the two MonsterDead entries use their own member names as values, so
		/// renaming a member does not change the asset name it refers to.
		/// </summary>
		public const string SpecialSkill_02 = "SpecialSkill_02";	// 朝敵人位置匯聚能量技能2
		// 技能必殺技特寫Asset id - 魔王 -- 出現現象1 + 必殺技 
		public const string MonsterDead_01 = "MonsterDead_01";	// 出現現象1
		public const string MonsterDead_02 = "MonsterDead_02";	// 出現現象2
		// 技能必殺技特寫Asset id - Boss死亡--consolie Asset id
		public const string MonsterDeadCamera01 = "MonsterDeadCamera01";
		public const string MonsterDeadCamera02 = "MonsterDeadCamera02";
		// 非3D--第三方plugon控制 -- Boss死亡
		public const string CameraGameAnim= "Game";	// start & dead animation
		/// <summary>
		/// The soldier uses a single zoom value, while archers and mages have an original value of
		/// 18 and two zoom values. Of those two, 15 is below the original and 21 is above it, so
		/// they move the field of view in opposite directions.
		/// </summary>
		public const float ThrownBallZoomInSoldier = 10f;	// 角色為戰士時，Zoom In FOV距離
		public const float ThrownBallFovOriginal = 18f;	// 角色為弓箭手或法師時，FOV原始大小
		public const float ThrownBallZoomIn_1 = 15f;	// 角色為弓箭手或法師時，Zoom In FOV距離(1)
		public const float ThrownBallZoomIn_2 = 21f;	// 角色為弓箭手或法師時，Zoom In FOV距離(2)
	}

	public class ParacleteType
	{
	    /// <summary>
	    /// Job codes start at 1, so 0 is not a job here. ItemDataLockType uses the same numbers for
	    /// Soldier, Archer and Magician and adds 0 to mean any job.
	    /// </summary>
	    public const int Soldier = 1;
		public const int Archer = 2;
		public const int Magician = 3;
	}

	public class AtkPropertyType
	{
	    /// <summary>
	    /// These are sequential codes, not bit flags. For example, 1 | 2 equals 3, which is
	    /// AtkPenetrate and not "physical plus magic", so AtkAll (4) has to be checked as its own
	    /// value.
	    /// </summary>
	    public const int AtkPhysic = 1;
		public const int AtkMagic = 2;
		public const int AtkPenetrate = 3;
		public const int AtkAll = 4;
	}


	public class ElementType
	{
		/// <summary>
		/// Elements are numbered from 1 to 4, so 0 does not match any element.
		/// </summary>
		public const int Earth = 1;//土
		public const int Water = 2;//水
		public const int Fire = 3;//火
		public const int Wind = 4;//風
	}

	public class SkillTrigger
	{
	    /// <summary>
	    /// Trigger targets are numbered from 1, and no member here uses 0.
	    /// </summary>
	    public const int CurrentTarget = 1;
		public const int NoneSpecified = 2;
		public const int OurTeam = 3;
	}

	public class MonsterClass
	{
	    /// <summary>
	    /// The codes run from 1 to 6 and then 9 and 8, in that order. No member here uses 0 or 7,
	    /// so a switch over these codes should not assume they form a continuous range.
	    /// </summary>
	    public const int NormalMonster = 1;//一般
		public const int EliteMonster = 2;//菁英
		public const int Boss = 3;
		public const int EventBoss = 4;//活動
		public const int CobattleBoss = 5;//合戰
		public const int TrashMonster = 6;//雜魚
		public const int StandardMonster = 9;//標準敵人
		public const int TeachingMonster = 8;//教學用
	}

	/// <summary>
	/// Apart from the two const ids, every member is a property rather than a constant. Properties
	/// cannot appear in switch case labels or attribute arguments, so callers have to compare
	/// against them with if statements instead.
	/// </summary>
	public class ItemId
	{
		/// <summary>
		/// This is fixed at compile time and, unlike most of its neighbours, is not read from
		/// parameter data.
		/// </summary>
		public const long MONEY_KACHA_TICKET = 1703000027L;

		/// <summary>
		/// Each property calls ParameterData.Find on every read without caching the result. This
		/// keeps the value in step with the parameter data but repeats the lookup each time.
		/// </summary>
		public static long NULLITEM => ParameterData.Find(ParameterEnum.NULLITEM);

		public static long MONEY => ParameterData.Find(ParameterEnum.COIN_ID_SILVER);

		public static long SHOP_COIN => ParameterData.Find(ParameterEnum.COIN_ID_DIAMOND);

		public static long ACTION_POINT => ParameterData.Find(ParameterEnum.POINT_ID_AP);

		public static long TALENT_POINT => ParameterData.Find(ParameterEnum.POINT_ID_TP);

		public static long FRIEND_POINT => ParameterData.Find(ParameterEnum.COIN_ID_FRIENDSHIP);

		public static long COBATTLE_COIN => ParameterData.Find(ParameterEnum.POINT_ID_CP);

		public static long PVP_COIN => ParameterData.Find(ParameterEnum.POINT_ID_BP);

		/// <summary>
		/// Reads the same COIN_ID_LEAGUE key as LEAGUE further down, so the two properties always
		/// return the same id.
		/// </summary>
		public static long CONTRIBUTION_POINT => ParameterData.Find(ParameterEnum.COIN_ID_LEAGUE);

		public static long CD_CLEAR_TICKET => ParameterData.Find(ParameterEnum.TICKET_ID_CD_CLEAR);

		public static long CHALLENGE_TICKET => ParameterData.Find(ParameterEnum.TICKET_ID_CHALLENGE);

		public static long RAID_TICKET => ParameterData.Find(ParameterEnum.TICKET_ID_RAIDS);

		public static long EXPAND_TICKET => ParameterData.Find(ParameterEnum.TICKET_ID_OPENING);

		public static long NORMAL_KACHA_TICKET => ParameterData.Find(ParameterEnum.TICKET_ID_GENERAL_GASHAPON);

		public static long ACTIVITY_KACHA_TICKET => ParameterData.Find(ParameterEnum.TICKET_ID_ACTIVITIES_GASHAPON);

		public static long STORE_REFRESH_TICKET => ParameterData.Find(ParameterEnum.COIN_ID_REFRESH_SHOP_TICKET);

		public static long CLOVER => ParameterData.Find(ParameterEnum.TICKET_ID_CLOVER);
		
		public static long COMMON_CRYSTAL => ParameterData.Find(ParameterEnum.TICKET_ID_GENERIC_CRYSTAL);

		public static long INFINITE_TICKET => ParameterData.Find(ParameterEnum.POINT_ID_IP);
		
		public static long ANGEL_EYE_GOLD_CHEST_KEY => ParameterData.Find(ParameterEnum.ANGEL_EYE_CHEST_KEY_ID);
		
		public static long HONOR_COIN => ParameterData.Find(ParameterEnum.COIN_ID_HONOR);

		public static long TRIAL_COIN => ParameterData.Find(ParameterEnum.COIN_ID_TRIAL);

		/// <summary>
		/// A compile-time id like MONEY_KACHA_TICKET, so it does not follow changes in the
		/// parameter data.
		/// </summary>
		public const long CHATROOM_LOUDSPEAKER = 1701001016L;

		public static long PURIFY => ParameterData.Find(ParameterEnum.COIN_ID_PURIFY);
		
		public static long LP_ITEM_ID => ParameterData.Find(ParameterEnum.POINT_ID_LP);

		/// <summary>
		/// Returns the same value as CONTRIBUTION_POINT, because both read
		/// ParameterEnum.COIN_ID_LEAGUE.
		/// </summary>
		public static long LEAGUE => ParameterData.Find(ParameterEnum.COIN_ID_LEAGUE);
	}
	public class PacketHandlerType
	{
		public const int Once = 1;
		public const int Always = -1;
	}

	public class MailState
	{
		public const int ReadYet = 2;
		public const int ReadNotReceive = 3;
		public const int ReadReceive = 4;

		public const int MAIL_CRITCAL = 45;
		public const int Mail_Max_Value = 50;
	}

	public class MailFrom
	{
		public const int System = 0;
		public const int GameManager = 1;
	}

	public class KingdomId
	{
		public const long SPECIAL = 1099999999;
	}
	
	public class AngelEyeConst
	{
		/// <summary>
		/// Convert.ToInt32 throws an OverflowException when given a value outside the int range,
		/// instead of wrapping it. InfiniteBattle.BattleRound, by contrast, uses a plain (int)
		/// cast, which does not throw in an unchecked context.
		/// </summary>
		public static int START_CLEANSING_COST_AMOUNT => Convert.ToInt32(ParameterData.Find(ParameterEnum.ANGEL_EYE_PURIFY_TICKET_COST));
		
		public static int CLEANSING_LV => Convert.ToInt32(ParameterData.Find(ParameterEnum.ANGEL_EYE_PURIFY_PARTNER_REQUIREMENT_LV));
		
		public static int SPEED_UP_SHOP_COIN_COST_UNIT => Convert.ToInt32(ParameterData.Find(ParameterEnum.ANGEL_EYE_QUICKEN_PURIFY_DIAMOND_COST));
		
		public static int SPEED_UP_TICKET_COST_UNIT => Convert.ToInt32(ParameterData.Find(ParameterEnum.ANGEL_EYE_QUICKEN_PURIFY_TICKET_COST));
		
		/// <summary>
		/// Converted to float rather than int, so a fractional time unit in the parameter data is
		/// kept.
		/// </summary>
		public static float SPEED_UP_TIME_UNIT => Convert.ToSingle(ParameterData.Find(ParameterEnum.ANGEL_EYE_QUICKEN_PURIFY_TIME));
		
		public static int GOLD_CHEST_OPEN_NEED_SHOP_COIN_AMOUNT => Convert.ToInt32(ParameterData.Find(ParameterEnum.ANGEL_EYE_CHEST_KEY_PRICE));
		
		/// <summary>
		/// This is the only cost in this class that is fixed at compile time; the other costs come
		/// from parameter data.
		/// </summary>
		public const int GOLD_CHEST_OPEN_NEED_KEY_AMOUNT = 1;//寶箱開啟費用

		public const string AttackTeamKey = "AngelEyeAttackTeam";

		/// <summary>
		/// Each sound name has its own constant even where the names share a prefix, so the three
		/// result sounds can be picked by index only if the caller maps the index to a name itself.
		/// </summary>
		public const string Sound_StartCleansing = "se_age_start";
		public const string Sound_CleansingFinish = "se_age_finish";
		public const string Sound_CleansingResult_001 = "se_age_event1";
		public const string Sound_CleansingResult_002 = "se_age_event2";
		public const string Sound_CleansingResult_003 = "se_age_event3";
	}
	
    public class MissionPlayerPrefs
    {
        /// <summary>
        /// Values are grouped in hundreds: 0–5, 100–102 and 200–207. The first five activity
        /// members equal their plain counterparts plus 200 (Master 0 becomes ActivityMaster 200).
        /// ActivityDaily and the two members after it do not follow that offset, so converting
        /// between the groups should go by name, not by arithmetic.
        /// </summary>
        public enum MissionListType
        {
            Master = 0,
            Fetter = 1,
            Character = 2,
            ExploreNormal = 3,
            ExploreHard = 4,
            Monster = 5,
            Daily = 100,
            DailyExploreNormal = 101,
            DailyTime = 102,
            ActivityMaster = 200,
            ActivityFetter = 201,
            ActivityCharacter = 202,
            ActivityExploreNormal = 203,
            ActivityExploreHard = 204,
            ActivityDaily = 205,
            ActivityDailyExploreNormal = 206,
            ActivityDailyTime = 207,
        }

        /// <summary>
        /// The "00" is literal text, not padding. Filling it with 3 gives "ImgEventTltle_003", but
        /// filling it with 12 gives "ImgEventTltle_0012".
        /// </summary>
        public const string IMG_MISSION_TYPE = "ImgEventTltle_00{0}";
        /// <summary>
        /// The leading "0" is literal in the same way. Filling it with 5 gives "ImgMissionIcon_05",
        /// and filling it with 10 gives "ImgMissionIcon_010".
        /// </summary>
        public const string IMG_MISSION_ICON = "ImgMissionIcon_0{0}";
        /// <summary>
        /// These are key strings; a value saved under one of them is found only by the identical
        /// string.
        /// </summary>
        public const string LAST_NODE_ID = "LastNodeId";
        public const string LAST_SMALL_NODE_ID = "LastSmallNodeId";
        public const string LAST_COUNTRY_ID = "LastCountryId";
        public const string IS_CHAPTER_FINISH = "IsChapterFinish";
        public const string IS_OPENING_CHAPTER_FINISH = "IsOpeningChapterFinish";
        public const string IS_FINGER_TIP_OPEN = "IsFingerTipOpen";
        public const string IS_COUNTRY_OPEN = "IsCountryOpen";
        public const string IS_MISSIONLIST_REMIND = "IsMissionListRemind";
        public const string IS_ROAD_OPEN = "IsRoadOpen";
        public const string IS_MASTER_OPEN = "IsMasterOpen";
        public const string IS_MISSION_LIST_MESSAGE_OPEN = "IsMissionListMessageOpen";
        public const string IS_KINGDOM_BUTTON_REMIND_OPEN = "IsKingdomButtonRemindOpen";
        public const string IS_MASTER_TAG_MOVE = "IsMasterTagMove";
        public const string IS_MISSION_MOVE_OUT = "IsMissionMoveOut";
        public const string IS_MISSION_LIST_TIP_OPEN = "IsMissionListTipOpen";
        public const float MISSION_MOVE_OUT_SPEED = 0.6f;
        public const string IMG_MISSION_LIST_STORY = "ImgStoryList";
        public const string IMG_MISSION_LIST_BATTLE = "ImgBattleList";
        public const string IMG_MISSION_LIST_STORY_MASK = "ImgStoryListMask";
        public const string IMG_MISSION_LIST_BATTLE_MASK = "ImgBattleListMask";
        /// <summary>
        /// DAILY_STATE, FIND_COUNTRY_TYPE and DAILY_TYPE each restart at 0, so a raw 0 or 1 does
        /// not say which of these sets it comes from.
        /// </summary>
        public const int DAILY_STATE_INVALID = 0;
        public const int DAILY_STATE_VALID = 1;
        public const int FIND_COUNTRY_TYPE_NORMAL = 0;
        public const int FIND_COUNTRY_TYPE_DAILY = 1;
        public const int FIND_COUNTRY_TYPE_ACTIVITY = 2;
        public const int DAILY_TYPE_NORMAL = 0;
        public const int DAILY_TYPE_ACTIVITY = 1;
        public const string IMG_MISSION_TYPE_BATTLE = "ImgBattle";
        public const string IMG_MISSION_TYPE_STORY = "ImgBook";
        public const string IMG_ARROW_UP = "ImgListArrow01";
        public const string IMG_ARROW_DOWN = "ImgListArrow02";
        public const string IMG_MISSION_BG_MAIN = "ImgListFrame01";
        public const string IMG_MISSION_BG_BRANCH = "ImgListFrame02";
        public const string IMG_MISSION_BG_NORMAL = "ImgListFrame03";
        public const string IMG_MISSION_TITLE_BG_MAIN = "ImgListFrame04";
        public const string IMG_MISSION_TITLE_BG_BRANCH = "ImgListFrame05";
        public const string IMG_MISSION_TITLE_BG_NORMAL = "ImgListFrame06";

        /// <summary>
        /// This getter builds a new array on every read. Callers cannot change a shared copy, but
        /// each call allocates memory.
        /// </summary>
        private static string[] DAILY_LIVE2D_ASSET
        {
            get 
            {
                // The order of the entries is the weekday order used by GetDailyLive2dAsset. The
                // array must keep exactly seven entries so that every index from 0 to 6 exists.
                string[] assetIds = new string[]{
                    "Char2DLive2D_001",
                    "Char2DLive2D_002",
                    "Char2DLive2D_003",
                    "Char2DLive2D_004",
                    "Char2DLive2D_006",
                    "Char2DLive2D_025",
                    "Char2DLive2D_025"
                };
                return assetIds;
            }
        }
        /// <summary>
        /// Indexes the array by DateTime.Now.DayOfWeek, which uses the local clock and runs from
        /// Sunday = 0 to Saturday = 6. On a Wednesday, for example, the index is 3 and the result
        /// is "Char2DLive2D_004". The result changes at local midnight and is not linked to
        /// DailyRefreshTime.
        /// </summary>
        public static string GetDailyLive2dAsset()
        {
            int day = (int)DateTime.Now.DayOfWeek;
            return DAILY_LIVE2D_ASSET[day];
        }
    }
	
    // 奬勵類型 key
	public class ItemType
	{
		/// <summary>
		/// Reward type codes run from 0 to 16 with no gaps, one for each member of this class.
		/// </summary>
		public const int COIN = 0;
		/**
		 * 遊戲中：體力(90000)、耐力(70001)、鑽石(900100)、紅鑽(900101)、友情點數(70003)、合戰幣(70004)、PVP幣(70000)、聯盟幣(1099999999) 
		 * 商城：貴金幣
		 */
		public const int POINT = 1;
		/**
		 * 掉落道具
		 */
		public const int DROP_ITEM = 2;
		/**
		 * 貴金幣
		 */
		public const int GEM = 3;
		/**
		 * 素材
		 */
		public const int MATERIAL = 4;
		/**
		 * 經驗
		 */
		public const int EXP = 5;
		/**
		 * 夥伴固有碎片
		 */
		public const int SLICE_PARTNER = 6;
		/**
		 * 天賦珠
		 */
		public const int TALENT_CRYSTAL = 7;
		/**
		 * 裝備
		 */
		public const int EQUIPMENT = 8;
		/**
		 * 裝備碎片
		 */
		public const int SLICE_EQUIPMENT = 9;
		/**
		 * 遺寶
		 */
		public const int TREASURE = 10;
		/**
		 * 遺寶碎片
		 */
		public const int SLICE_TREASURE = 11;
		/**
		 * 神遺寶
		 */
		public const int HOLY_TREASURE = 12;
		/**
		 * 寵物碎片
		 */
		public const int SLICE_PET = 13;
		/**
		 * 票卷
		 */
		public const int TICKET = 14;
		/**
		 * 技能效果
		 */
		public const int EFFECT = 15;
		/**
		 * 道具
		 */
		public const int GOODS = 16;
	}

	public class BattleResultType
	{
		/// <summary>
		/// Only two results are defined here, so any other int matches neither Lose nor Win.
		/// </summary>
		public const int Lose = 0;
		public const int Win = 1;
	}
	
	public class ViewAssetID
    {
		/// <summary>
		/// Several values differ from their member names (for example BAG_VIEW is "Bag_new" and
		/// PARTNER_SYSTEM is "PartnerSystemVer3"). The string, not the member name, is what
		/// identifies the asset.
		/// </summary>
		public const string LOGIN_VIEW = "LoginView";
        public const string HOMEPAGE_VIEW = "Homepage";
        public const string MISSION_COUNTRY_VIEW = "MissionCountryView";
        public const string MISSION_ACTIVITY_VIEW = "MissionActivityView";
		public const string MISSION_DAILY_VIEW = "MissionDailyView";
		public const string MISSION_STAGE_VIEW = "Stage";
		public const string MISSION_LIST_VIEW = "MissionList";
        public const string BATTLE_ADJUST_SYSTEM_VIEW = "BattleAdjustSystem";
        public const string BATTLE_VIEW = "BattleView";
		public const string COBATTLE_VIEW = "CobattleView";
        public const string COBATTLE_UI_VIEW = "CobattleUIView";
        public const string BATTLE_REPORT_VIEW = "BattleReportView";
		public const string COBATTLE_REPORT_VIEW = "CobattleReportView";
        public const string ANGEL_EYE_BOSS_BATTLE_VIEW = "AngelEyeBossBattleViewTop";
        public const string ANGEL_EYE_BOSS_BATTLE_REPORT_VIEW = "AngelEyeBossBattleReportViewTop";
        public const string TEAMUP_VIEW = "TeamUpView";
        public const string FRIEND_SYSTEM_VIEW = "FriendSystemUI";
		public const string BAG_VIEW = "Bag_new";
		public const string STORY_VIEW = "StorySystem";
		public const string ALBUM_STORY_VIEW = "AlbumStorySystem";
		public const string KACHA_SYSTEM = "KachaSystem";
		public const string ACCOUNT_INFO = "AccountNewsView";
		public const string INVITE_CODE = "InviteNumberView";
		public const string ACHIEVEMENT_SYSTEM = "AchievementSystem";
		public const string ACTIVITY_SYSTEM = "ActivitySystem";
		public const string PARTNER_SYSTEM = "PartnerSystemVer3";
		public const string MAIL_VIEW = "MailView";
		public const string DAY_SIGN_VIEW = "DaySignView";
		public const string CHARTS_SYSTEM = "ChartsSystem";
		public const string ARENA_SYSTEM = "ArenaView";
		public const string ALBUM_VIEW = "AlbumView";
		public const string ARENA_BATTLE_VIEW = "ArenaBattleView";
		public const string TRIAL_TOWER_VIEW = "TrialTowerView";
		public const string TRIAL_TOWER_BATTLE_VIEW = "TrialTowerBattleViewTopNew";
		public const string STORE_SYSTEM = "StoreSystem";
		public const string INFINITE_VIEW = "InfiniteView";
		public const string INFINITE_BATTLE_VIEW = "InfiniteBattleViewTop";
		public const string INFINITE_EMPTY_VIEW = "InfiniteEmptyView";
		public const string HOMEPAGE_EQUIP_SYSTEM = "HomepageEquipSystem";
		public const string TUTORIAL_BATTLE_VIEW = "BattleTutorialViewTopNew";
		public const string HOMEPAGE_TREASURE_SYSTEM = "TreasureSystemEntrance";
		public const string IAP_STORE_VIEW = "IAPStoreSystem";
		public const string LEAGUE_VIEW = "LeagueView";
		public const string LEAGUE_BATTLE_VIEW = "LeagueBattleView";
		public const string LEAGUE_PVE_BATTLE_VIEW = "LeaguePVEBattleViewTop";
		public const string LEAGUE_PVP_BATTLE_VIEW = "LeaguePVPBattleViewTop";
		public const string SMELT_SYSTEM_VIEW = "SmeltSystem";
	}

	public class ResourceAssetID
	{
		/// <summary>
		/// SinglePartner here is "NewSinglePartner", while
		/// PartnerSystemConstant.SinglePartnerAssetID is "SinglePartner". Members with similar
		/// names refer to different assets, so choose between them on purpose.
		/// </summary>
		public const string SinglePartner = "NewSinglePartner";
		public const string SingleExpItem = "SinglePartnerExpItem";
	}

    public class PartnerSystemConstant
    {
        public const string SinglePartnerAssetID = "SinglePartner";
        public const string SingleSpecialEffectAssetID = "SinglePartnerSpecialEffect";
        public const string TitleSpriteName_PartnerInfo = "IMgTitle_001";
        public const string TitleSpriteName_Treasure = "IMgTitle_004";
        /// <summary>
        /// The same sprite names are repeated in EquipSystemConstants and TreasureSystemConstants
        /// as separate constants, so a change here does not reach those copies.
        /// </summary>
        public const string StarIconSpriteName = "ImgClearingStarActive";
        public const string BlackStarIconSpriteName = "ImgClearingStarNormal";
        /// <summary>
        /// A saved-preference key; renaming it loses any sum already saved under the old string.
        /// </summary>
        public const string LastAchieveStarCollectionSumPrefKey = "LastAchieveStarCollectionSum";
    }
	
	public class FriendSystemConstant
	{
		/// <summary>
		/// The three friend-status codes are 0, 1 and 2.
		/// </summary>
		public const int FriendStatus_Inviting = 0;
        public const int FriendStatus_InviteMe = 1;
		public const int FriendStatus_IsFriend = 2;
		/// <summary>
		/// This is a count limit, not a status code, even though it sits next to the status values.
		/// </summary>
		public const int deleteFriendAmountLimit = 3;
		public const string PlayerPrefs_PrevFriendList = "PrevFriendList";
	}

	public class PartnerBaseAbilities
	{
        /// <summary>
        /// The twelve codes run from 1 to 12. TreasureSystemConstants has twelve history keys in
        /// the same order, from physical attack to resistance, but no member here links the two
        /// lists.
        /// </summary>
        public const int physicalAtk = 1;
        public const int magicAtk = 2;
        public const int physicalDef = 3;
        public const int magicDef = 4;
        public const int cri = 5;
        public const int atkSpeed = 6;
        public const int hit = 7;
        public const int dodge = 8;
		public const int hp = 9;
		public const int spMax = 10;
		public const int moveSpeed = 11;
		public const int resistant = 12;
		
	}
	
	public class KachaPlayerPrefs
	{
		/// <summary>
		/// Every value from 0 to 12 is claimed by exactly one of IsSpecialKacha, IsActivityKacha,
		/// IsShopCoinKacha, IsMoneyKacha and IsFriendKacha, and any int outside that range makes
		/// all five return false.
		/// </summary>
		public enum KachaType
		{
            Special = 0,
			Activity = 1,
			ShopCoinBase = 2,
            Money = 3,
			FriendBase = 4,
			First = 5,
			ActivityReally = 6,
			ActivityFalse = 7,
			ShopCoinBaseReally = 8,
			ShopCoinBaseFalse = 9,
			ShopCoinReally = 10,
			ShopCoinFalse = 11,
			FriendActivity = 12,
		}

		/// <summary>
		/// Compares against the literal 0, which is KachaType.Special. These helpers use raw
		/// numbers rather than the enum, so renumbering KachaType means editing these literals too.
		/// </summary>
		public static bool IsSpecialKacha(int type)
		{
			return type == 0;
		}

		/// <summary>
		/// The literals 6, 7 and 1 are ActivityReally, ActivityFalse and Activity.
		/// </summary>
		public static bool IsActivityKacha(int type)
		{
			switch (type)
			{
				case 6:
				case 7:
				case 1:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// The literals 2, 5, 8, 9, 10 and 11 are ShopCoinBase, First, ShopCoinBaseReally,
		/// ShopCoinBaseFalse, ShopCoinReally and ShopCoinFalse, so First also counts as a shop-coin
		/// type.
		/// </summary>
		public static bool IsShopCoinKacha(int type)
		{
			switch (type)
			{
				case 2:
				case 5:
				case 8:
				case 9:
                case 10:
                case 11:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// The literal 3 is KachaType.Money.
		/// </summary>
		public static bool IsMoneyKacha(int type)
		{
			return type == 3;
		}

		/// <summary>
		/// The literals 4 and 12 are FriendBase and FriendActivity, so FriendActivity counts as a
		/// friend type and not as an activity type.
		/// </summary>
		public static bool IsFriendKacha(int type)
		{
			switch (type)
			{
				case 4:
				case 12:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Returns true only for 10 and 11 (ShopCoinReally and ShopCoinFalse), which is a subset of
		/// IsShopCoinKacha, so both can be true for the same type.
		/// </summary>
		public static bool IsActiviting(int type)
		{
			return type == 10 || type == 11;
		}

		public const string KACHA_DETAIL = "KachaDetail";
		public const string KACHA_TITLE_IMG_SPECIAL = "ImgKachaTitle_000_01";
		public const string KACHA_TITLE_IMG_ACTIVITY = "ImgTitle_001";
		public const string KACHA_TITLE_IMG_NORMAL = "ImgTitle_002";
		public const string KACHA_TITLE_IMG_FRIEND = "ImgTitle_003";
		public const string KACHA_TITLE_IMG_MONEY = "ImgKachaTitle_004_01";
		public const string KACHA_CHAR_DETAIL_GOLD_BG_IMG = "ImgNewsBox_001";
		public const string KACHA_PAGE_BUTTON_GOLD_NORMAL_IMG = "BtnArrowNormal";
		public const string KACHA_PAGE_BUTTON_GOLD_ACTIVE_IMG = "BtnArrowActive";
		public const string KACHA_CHAR_DETAIL_SILVER_BG_IMG = "ImgNewsBox_002";
		public const string KACHA_PAGE_BUTTON_SILVER_NORMAL_IMG = "BtnArrowGNormal";
		public const string KACHA_PAGE_BUTTON_SILVER_ACTIVE_IMG = "BtnArrowGActive";
		public const string EQUIP_JOB_TITLE_IMG_SOLDIER = "ImgTitleSoldier";
		public const string EQUIP_JOB_TITLE_IMG_ARCHER = "ImgTitleShooting";
		public const string EQUIP_JOB_TITLE_IMG_MAGICIAN = "ImgTitleMagic";
		public const string MUST_GET_PARTNER_IMG = "ImgWillBeIn002";
		public const string MUST_GET_EQUIPMENT = "ImgWillBeIn003";
		public const string MUST_GET_PARTNER_OR_EQUIPMENT = "ImgWillBeIn001";
		/// <summary>
		/// Here 0 is ECoin, 1 is friend and 2 is money, whereas in BattleAdjustSystemConstants 0 is
		/// Coin and 1 is ECoin. The two sets of cost codes cannot be swapped for each other.
		/// </summary>
		public const int COST_TYPE_ECOIN = 0;
		public const int COST_TYPE_FRIEND = 1;
		public const int COST_TYPE_MONEY = 2;
		public const int KACHA_RESULT_EVER_GET_NO = 0;
		public const int KACHA_RESULT_EVER_GET_YES = 1;
		public const string KACHA_RESULT_ITEM = "ImgTitle003";
		public const string KACHA_VERSION = "KachaVersion";

		/// <summary>
		/// The three top-up states are 0, 1 and 2.
		/// </summary>
		public const int FIRST_TOPUP_STATUS_NO = 0;
		public const int FIRST_TOPUP_STATUS_YES = 1;
        public const int FIRST_TOPUP_STATUS_FINISH = 2;

		/// <summary>
		/// BOTH (3) equals PARTNER (1) | EQUIP (2) and NONE is 0, so these values also work as bit
		/// tests. For example, 3 &amp; 2 is non-zero, meaning the equipment double applies.
		/// </summary>
		public const int DOUBLE_ACTIVE_NONE = 0;
		public const int DOUBLE_ACTIVE_PARTNER = 1;
		public const int DOUBLE_ACTIVE_EQUIP = 2;
		public const int DOUBLE_ACTIVE_BOTH = 3;
		public const int NUN_COLOR_GOLD_CHAR_RANK = 3;
		public const int NUN_COLOR_GOLD_EQUIP_RARE = 4;
	}
	
	public class HomepageConstants
	{
		public const int ChangeRankingTime = 10;
		/// <summary>
		/// RewardWaitTimeKey and ShowBonusCountToday are key strings; renaming them strands any
		/// values already saved under the old names.
		/// </summary>
		public const string RewardWaitTimeKey = "Homepage_Reward_Wait_Time_Key";
		public const string RewardMonsterAssetId = "BonusMonster_005";
		public const string RewardMonsterRun = "Run";
		public const string RewardMonsterPress = "Beaten";
		public const string ShowBonusCountToday = "BonusCountToday";

		/// <summary>
		/// Animator state names must match the states in the animator exactly, including the suffix
		/// digits on the hide states.
		/// </summary>
		public const string BannerPrefab = "HomepageBanner";
        public const string BannerTagName = "Banner";
		public const string MoveTargetTagName = "AutoMoveTarget";
        public const string ShowMenuAnimatorState = "AnimaRightMenu1";
        public const string HideMenuAnimatorState = "AnimaRightMenu2";
		public const string HoverSpriteAddName = "Active";
		public const string PanelName = "BtnTitle";
		public const string ShowBannerAnimState = "AnimaBanner";
		public const string HideBannerAnimState = "AnimaBanner2";
		public const string FriendBottomEffect = "loveEffect";
		public const string RewardMonsterBottomEffect = "bonusEffect";
	}

	public class AtlasName
	{
		public const string BATTLE_ATLAS = "BattleAtlas";
		public const string LOADING_ATLAS = "LoadingAtlas";
		public const string NumberAtlas = "NumberAtlas";
		public const string TEST_ITEM_ICON_ATLAS = "TestItemIconAtlas";
        public const string TOTAL_ATLAS = "TotalAtlas";
        public const string PARTNER_CG_ATLAS = "PartnerCGAtlas";
        /// <summary>
        /// PartnerIconAtlas and DefaultPartnerIconAtlas hold the same string, so both currently
        /// refer to the same atlas.
        /// </summary>
        public const string PartnerIconAtlas = "PartnerIconAtlas";
        public const string DefaultPartnerIconAtlas = "PartnerIconAtlas";
        public const string BattlePartnerIconAtlas = "BattleHeroAtlas";
	}
	
	public class TravelStoreConstants
	{
		public const string ASSETID_TRAVEL_STORE_MODEL = "TravelChar_023";
		/// <summary>
		/// This is the same sound name as Chatroom.chatroom_new_private_message, kept as a separate
		/// constant.
		/// </summary>
		public const string TRAVEL_STORE_TIP_AUDIO = "se_comm_traveler";
	}

	public class TalentTreeConstants
	{
		/// <summary>
		/// TalentType runs from 0 to 4 and PointType from 0 to 2. Both start at 0, so a raw int
		/// does not say which set it belongs to.
		/// </summary>
		public const int TalentType_ActSkill = 0;
		public const int TalentType_Buff = 1;
		public const int TalentType_Ult = 2;
		public const int TalentType_Relay = 3;
		public const int TalentType_ComboUlt = 4;
		public const int PointType_Normal = 0;
		public const int PointType_Relay = 1;
		public const int PointType_Main = 2;

		/// <summary>
		/// These are display texts written as fixed strings in the code, not lookup keys.
		/// </summary>
		public const string ActTypeName = "主動技";
		public const string UltTypeName = "必殺技";

		public const string PRETALENT_NOT_FINISH_TITLE = "尚未達成前置天賦";
		public const string PRETALENT_NOT_FINISH_CONTENT = "還有前置天賦未達到目標呦，加把勁吧！";

		public const string SinglePartnerClipAssetID = "SinglePartnerClip";
		/// <summary>
		/// Both exchange amounts and the two point values are compile-time ints, so changing them
		/// requires rebuilding instead of editing data.
		/// </summary>
		public const int PrimaryPartnerClipExchangeAmount = 150;
		public const int OtherPartnerClipExchangeAmount = 100;
		public const int PartnerLvUpTalentPoint = 20;
		public const int PerExchangeTalentPointFee = 100;
		public const string PointAnim_BigShining = "GlitterBigAnim";
		public const string PointAnim_WaveLight = "WaveLightAnim";
		public const string PointAnim_PointShining = "PointAnim";
		public const string SinglePartnerTalentInfoAssetID = "SinglePartnerTalentInfo";
	}

	public class BattleAdjustSystemConstants
	{
		/// <summary>
		/// PlayerPrefs_MissionTeam is a saved-preference key; renaming it loses any team already
		/// saved under the old string.
		/// </summary>
		public const string PlayerPrefs_MissionTeam = "MissionTeam";
        public const string BattleAdjustSystemAssetID = "NewBattleAdjustSystem";
		public const string SingleJoinPartnerAssetID = "SingleJoinPartner";
		public const string SingleBattleHelperAssetID = "SingleBattleHelper";
		
		/// <summary>
		/// -1 marks a helper who is not a friend, while 0 and 1 split friends into available and
		/// used.
		/// </summary>
		public const int BattleHelperStatus_NotFriend = -1;
		public const int BattleHelperStatus_AvailableFriend = 0;
		public const int BattleHelperStatus_UsedFriend = 1;

		public const int BonusFriendPoint = 10;
		public const int NormalFriendPoint = 5;
		public const string IS_EMPTY_TEAM_TITLE = "沒有隊伍成員!!";
		public const string IS_EMPTY_TEAM_CONTENT = "趕快去編輯隊伍招集隊員參加戰鬥吧!!";

		public const string CmoboTeam_1SpriteName = "IMGConnect001";
		public const string CmoboTeam_2SpriteName = "IMGConnect002";

		/// <summary>
		/// CoinIconSpriteName and ECoinIconSpriteName follow CostType_Coin and CostType_ECoin, but
		/// nothing in this class maps one to the other.
		/// </summary>
		public const int CostType_Coin = 0;
		public const int CostType_ECoin = 1;
		public const string CoinIconSpriteName = "ImgGameMoney";
		public const string ECoinIconSpriteName = "ImgMallMoney";

		/// <summary>
		/// Another "Die" constant, kept separate from BattleUI.DIE and from InfiniteBattle's two
		/// "Die" constants.
		/// </summary>
		public const string DIE_ICON_APPEND = "Die";
        public const string HP_MASK_PREFAB = "SingleHpMask";
	}
	
	public class EquipSystemConstants
	{
		/// <summary>
		/// The six equipment part ids run from 0 to 5, which makes them valid indexes into an array
		/// of six slots.
		/// </summary>
		public const int partID_weapon = 0;
		public const int partID_cloth = 1;
		public const int partID_hat = 2;
		public const int partID_necklace = 3;
		public const int partID_earring = 4;
		public const int partID_ring = 5;

		public const string singleitemSourceAssetID = "SingleItemSource";
		public const string singleSuitAbilityAssetID = "SingleSuitAbility";
		public const string singleEquipAbilityAssetID = "SingleEquipAbility";
		public const string singleChangedEquipAssetID = "SinglePartnerCanWearEquip";
		public const string singleSelectedGemAssetID = "SingleSelectedGem";
		public const string singleHomepageEquipAssetID = "SingleHomepageEquip";
		public const string singleEquipSliceAssetID = "SingleEquipSlice";
		public const string singleCanDecompositeEquipAssetID = "SingleCanDecompositeEquip";
		public const string singleSelectedDecompositeEquipAssetID = "SingleSelectedDecompositeEquip";
		public const string singleDecompositeEquipResultItemAssetID = "SingleDecompositeEquipResultItem";
		public const string singleCanWearEquipPartnerAssetID = "SingleCanWearEquipPartner";
		/// <summary>
		/// outline_Rare_5, _6 and _7 all share one sprite name.
		/// </summary>
		public const string outline_Rare_1 = "Icon_White";
		public const string outline_Rare_2 = "Icon_Green";
		public const string outline_Rare_3 = "Icon_Blue";
		public const string outline_Rare_4 = "Icon_Purple";
		public const string outline_Rare_5 = "Icon_Orange";
		public const string outline_Rare_6 = "Icon_Orange";
		public const string outline_Rare_7 = "Icon_Orange";
		public const string shineStarSpriteName = "ImgClearingStarActive";
		public const string darkStarSpriteName = "ImgClearingStarNormal";
		/// <summary>
		/// Rarity codes run from 1 to 6, so 0 is not a valid rarity.
		/// </summary>
		public const int equipRare_white = 1;
		public const int equipRare_green = 2;
		public const int equipRare_blue = 3;
		public const int equipRare_purple = 4;
		public const int equipRare_pink = 5;
		public const int equipRare_orange = 6;
	}

	public class TreasureSystemConstants
	{
		/// <summary>
		/// An upper bound written into the code; raising it needs a rebuild.
		/// </summary>
		public const int maxRefineLv = 7;
		public const string singleTreasureAssetID = "SingleTreasure";
		public const string starIconSpriteName = "ImgClearingStarActive";
		public const string blackStarIconSpriteName = "ImgClearingStarNormal";
		public const string lockIconSpriteName = "ImgLock";
		public const string unlockIconSpriteName = "ImgLock_black";
		/// <summary>
		/// Key strings whose order matches PartnerBaseAbilities from 1 to 12, one key for each
		/// ability.
		/// </summary>
		public const string historyPhysicalAtk = "HistoryPhysicalAtk";
		public const string historyMagicAtk = "HistoryMagicAtk";
		public const string historyPhysicalDef = "HistoryPhysicalDef";
		public const string historyMagicDef = "HistoryMagicDef";
		public const string historyCri = "HistoryCri";
		public const string historyAtkSpeed = "HistoryAtkSpeed";
		public const string historyHit = "HistoryHit";
		public const string historyDodge = "HistoryDodge";
		public const string historyHp = "HistoryHp";
		public const string historySpMax = "HistorySpMax";
		public const string historyMoveSpeed = "HistoryMoveSpeed";
		public const string historyResistant = "HistoryResistant";
		public const string singleHomepageTreasureAssetID = "SingleHomepageTreasure";
		public const string singleTreasureClipAssetID = "SingleTreasureSlice";
		public const string singleCanUseTreasurePartnerAssetID = "SingleCanUseTreasurePartner";
	}

	public class BGM
	{
		public const string Homepage = "bgm_home";
		public const string Login = "bgm_login";

        // 任務主題音樂
        public const string Mission_01 = "bgm_map_01";

		// 任務詳情
		public const string Mission_Info = "bgm_contingent";
		
		/// <summary>
		/// Arena and TrialTower use the same track string, and AccountInfo repeats the Homepage
		/// track. They are separate constants, so changing one leaves its twin as it is.
		/// </summary>
		public const string Arena = "bgm_scene_05";
		
		public const string TrialTower = "bgm_scene_05";
		
		public const string PartnerSystem = "bgm_syschara";

		// 扭蛋BGM
		public const string KachaMenu = "bgm_kacha_01";
		/// <summary>
		/// This entry sits in BGM but its value carries the same "se_" prefix as the sound effects
		/// in SoundCommon.
		/// </summary>
		public const string KachaStart = "se_kacha_pary";
		public const string KachaResult = "bgm_kacha_02";
		
		// 旅行商人BGM
		public const string TravelStore = "bgm_comm_traveler";

		// 相簿BGM
		public const string AlbumSystemBGM = "bgm_scene_10";
		
		public const string AccountInfo = "bgm_home";
	}

	public class SoundCommon
	{
		public const string NormalButton = "se_ui_01";
		public const string Confirm = "se_ui_02";
		public const string Cancel = "se_ui_03";
	}
	

	/*=========== Charts ================*/
	public class Charts
	{
		/// <summary>
		/// Chart type, personal reward state and global reward state each start at 0, so a raw 0
		/// has a different meaning in each set.
		/// </summary>
		public const int TYPE_PERSONAL = 0;
		public const int TYPE_GLOBAL = 1;

		public const int REWARD_STATE_NOT_YET = 0;
		public const int REWARD_STATE_ALREADY = 1;
		public const int REWARD_STATE_UNLIMIT = 2;

		public const int GLOBAL_REWARD_STATE_NO = 0;
		public const int GLOBAL_REWARD_STATE_YES = 1;
		public const string IS_READ_ACTIVITY = "IsReadActivity";
		public const string IS_GET_RANK_REWARD_ACTIVITY = "IsGetRankRewardActivity";
	}

	/*=========== Arena ================*/
	public class ArenaSystemData
	{
		/// <summary>
		/// AttackTeam and DefendTeam are key strings kept separate from the other modes' team keys
		/// (TrialTower, InfiniteBattle and AngelEyeConst each have their own).
		/// </summary>
		public const string AttackTeam = "AttackTeam";
		public const string DefendTeam = "DefendTeam";
		public const int NoFightStageId = 150000;
		public const string ARENA_STAGE_ID_KEY = "ARENA_STAGE_ID_KEY";
		/// <summary>
		/// A compile-time team size; raising it needs a rebuild.
		/// </summary>
		public const int PVP_MEMBER_COUNT = 3;
		
		public const int ARENA_RANK_ONE_TYPE = 100;
	}

	public class ArenaSystemUI
	{
		public const string ChangeSystem = "System";
		public const string ChangeResult = "ArenaBattleNew";
		public const string BattleUIMoveOut = "AnimMoveOut";
		public const string ClassUpAnimName = "AnimaResultBadgeUp";
		public const string ClassDownAnimName = "AnimaResultBadgeDown";
	}

	public class TopIconSpriteName
	{
		public const string AP = "ImgCoinIcon_001";
		public const string BP = "ImgCoinIcon_004";
		public const string TP = "ImgCoinIcon_007";
		public const string IP = "ImgTicketIcon_004";
	}

	public class BuyCoinSetting
	{
		/// <summary>
		/// The three AP item ids are consecutive, but they are separate constants, so code that
		/// wants all of them has to list each one.
		/// </summary>
		public const long UseApItem_1 = 1703000006;
		public const long UseApItem_2 = 1703000007;
		public const long UseApItem_3 = 1703000008;
		/// <summary>
		/// Has the same eight-character shape as an hours:minutes:seconds string such as
		/// "01:23:45".
		/// </summary>
		public const string timeZero = "--:--:--";
	}

	public class RaceType
	{
		/// <summary>
		/// Race codes run from 1 to 8 with no gaps, and no member here uses 0.
		/// </summary>
		public const int Slime = 1;
		public const int Human = 2;
		public const int Insect = 3;
		public const int Dragon = 4;
		public const int Animal = 5;
		public const int Plant = 6;
		public const int Element = 7;
		public const int Special = 8;
	}

	/*=========== TrialTower ================*/
	public class TrialTower
	{
		/// <summary>
		/// A compile-time floor count, unlike InfiniteBattle.BattleRound, which is read from
		/// parameter data.
		/// </summary>
		public const int FloorTop = 10;
		public const string AttackTeamKey = "TrialTowerAttackTeam";

		public const string FloorPrefabName = "TrialTowerMap3D";
		public const string FloorSceneMiddleName = "TrialTowerMap_Middle";
		public const string FloorSceneTopMiddleName = "TrialTowerMap_Top_M";
		public const string FloorSceneTopName = "TrialTowerMap_Top";

		/// <summary>
		/// The number words and the asset suffixes run in opposite directions: _one is
		/// "EggRoot_003" and _three is "EggRoot_001".
		/// </summary>
		public const string RewardPrefab_one = "EggRoot_003";
		public const string RewardPrefab_two = "EggRoot_002";
		public const string RewardPrefab_three = "EggRoot_001";

		public const string FloorIcon_Rare = "ImgBox_002";
		public const string FloorIcon_Last = "ImgFloor_004";
		public const string FloorIcon_Common = "ImgBox_003";
		public const string FloorIcon_Fighting = "ImgFloor_002";
        public const string FloorIcon_Pass = "ImgBox_004";
		public const string FloorLine_Unpass = "ImgLine_002";
		public const string FloorLine_Pass = "ImgLine_001";

		/// <summary>
		/// Ends with an underscore, so it is a prefix to which a suffix is joined. Joining "3", for
		/// example, gives "ImgNumber_3".
		/// </summary>
		public const string FloorNumber = "ImgNumber_";

		/// <summary>
		/// Saved key strings; TrialTowerSearchCountKey holds "TrialTowerSearchValue", so its value
		/// differs from its member name.
		/// </summary>
		public const string TrialTowerSearchIdKey = "TrialTowerSearchIdKey";
		public const string TrialTowerSearchCountKey = "TrialTowerSearchValue";
		public const string TrialTowerSearchRewardFinishedKey = "TrialTowerSearchRewardFinished";

		public const string TrialTowerCameraMoveToTop = "FloorMove";
		public const string TrialTowerCameraTop = "Top";

		/// <summary>
		/// Animator state names; each must match a state exactly as spelled here.
		/// </summary>
		public const string CupIdle = "Idle";
		public const string CupTurn = "Ture";
		public const string CupGetReward = "Get";

		public const string se_Reward_Sound = "se_wing_03";
		public const string se_Charactor_Down = "se_char_sprint_02";
		public const string se_MoveToTop = "se_battle_final";

		public const string reward_text_can_get = "ImgTouchBonus";
		public const string reward_text_finished = "ImgComplete";
	}

	/*=========== InfiniteBattle/InfiniteBingo ==============*/
	public class InfiniteBattle
	{
		public const string BackgroundScene = "infinite_battle_map";
		public const string AttackTeamKey = "InfiniteAttackTeam";
		/// <summary>
		/// A compile-time id of 0, separate from the round count that comes from parameter data.
		/// </summary>
		public const int StopInfoId = 0;

		public const string AnimaCard01 = "AnimaCard01";
		public const string AnimaCard02 = "AnimaCard02";
		public const string AnimaCard03 = "AnimaCard03";
		public const string AnimaCard04 = "AnimaCard04";
		
		public const string JumpSelectIdKey = "Infinite_Jump_Id";
		
		public const string DieIcon = "Die";
		public const string DieJobIcon = "Die";
		
		/// <summary>
		/// BattleStage is fixed at compile time, while BattleRound below is read at runtime.
		/// </summary>
		public const int BattleStage = 10;
		/// <summary>
		/// Uses a plain (int) cast of the Find result, which does not throw in an unchecked
		/// context, unlike the Convert.ToInt32 calls in AngelEyeConst.
		/// </summary>
		public static int BattleRound => (int)ParameterData.Find(ParameterEnum.INFINITE_ROUND_COUNT);
	}
    
    public class InfiniteBingo
    {
	    public const string se_unlim_bingo = "se_unlim_bingo"; // 亮燈
	    public const string se_chest = "se_chest"; // 掉寶箱
    }

	public class Album
	{
		public const string Unknown = "????";
	}

	public class Chatroom
	{
		/// <summary>
		/// Fixed text, written the same for every language.
		/// </summary>
		public const string LVtext = "Rank.";
		public const string BanWordReplace = "**";
		
		public const string chatroom_new_private_message = "se_comm_traveler";
	}
	//新手教學
	public class BattleTutorial
	{
		public const string BattleTutorialStateKey = "BattleTutorialStateKey";
	}

	public class IapStore
	{
		/// <summary>
		/// Saved key strings; the value of IapSellItemsFromServer ends in "Key" although its member
		/// name does not.
		/// </summary>
		public const string IapVersionKey = "IapVersionKey";
		public const string IapSellItemsFromServer = "IapSellItemsFromServerKey";
		public const string IapActionTimeInfoFromServer = "IapActionTimeInfoFromServer";

		public const string TagAtlasName = "IAPStoreSystem1Atlas";
		public const string TagFirstName = "ImgVIPFrame_001";
		public const string TagDoubleName = "ImgVIPFrame_002";
		public const string TagActionName = "ImgVIPFrame_003";
		public const string TagReturnName = "ImgVIPFrame_004";	//達成儲值的回禮
		public const string TagRecommendName = "ImgVIPFrame_005";

		public const string BgDoubleList = "ImgCoinListFrame01";
		public const string BgNormalList = "ImgCoinListFrame02";
		public const string BgMonthList = "ImgCoinListFrame03";
	}
	
	
	public class MineGameText
	{
		/// <summary>
		/// Has one placeholder, which needs a level argument.
		/// </summary>
		public const string MINE_GUARDER_SELECTOR_OPEN_LV = "等級{0}後開啟";	// lv
		public const string MINE_NOT_FOUND = "尚未發現寶藏坑";
		public const string MINE_GUARDER_NAME = "「{0}」的寶藏坑{1}";
		/// <summary>
		/// Has two placeholders. For example, filling it with 1 and MINE_MAX_ROB_COUNT (2) gives
		/// "剩餘搶奪次數 (1/2)".
		/// </summary>
		public const string MINE_ROB_COUNT = "剩餘搶奪次數 ({0}/{1})";
		public const string MINE_ROB_DISAPPEAR = "寶藏坑已消失";
		public const string MINE_EXPLORE_FAILED = "寶藏坑探索失敗";
		public const string MINE_ROB_EXPAND_TICKET_NOT_ENOUGH = "{0}不足，無法進行挑戰";
		public const string MINE_LEFT_GUARDER_NAME = "「左方」守護者";
		public const string MINE_RIGHT_GUARDER_NAME = "「右方」守護者";
		/// <summary>
		/// Has five placeholders, {0} to {4}, so string.Format needs five arguments or it throws a
		/// FormatException.
		/// </summary>
		public const string MINE_DIARY_ROBBED_MESSAGE = "您的{0}寶藏坑「{1}」被「{2}」搶奪了 「{3}」{4}。";
		/// <summary>
		/// Has three placeholders, {0} to {2}.
		/// </summary>
		public const string MINE_DIARY_ROB_MESSAGE = "您在「{0}」的寶藏坑中，搶奪了「{1}」{2}。";

		/// <summary>
		/// The maximum rob count is 2 and is fixed at compile time.
		/// </summary>
		public const int MINE_MAX_ROB_COUNT = 2;		// 最大搶奪次數
		public const string IMG_Mine_ShopCoin = "TreasurePitBg_001";	//貴金幣
		public const string IMG_Mine_Money = "TreasurePitBg_002";		//銀幣
		public const string CHAR_DEAD_ANIM = "Dead";				//角色死亡動畫
	}

	// 依據武器種類判斷動畫
	public class WeaponKind
	{
        /// <summary>
        /// Weapon kinds run from 0 to 6 with no gaps.
        /// </summary>
        public const int Sword = 0;
        public const int MegaSword = 1;
        public const int Spear = 2;
        public const int Bow = 3;
        public const int Throwing = 4;
        public const int Gun = 5;
        public const int Cane = 6;
    }

    // 戰鬥結果畫面
	public class BattleReportViewAudio
	{
		/// <summary>
		/// Each member's value is its own name, so a rename leaves the sound it plays unchanged.
		/// </summary>
		public const string se_story_scene_06 = "se_story_scene_06";
		public const string se_clearing_lv = "se_clearing_lv";
		public const string se_clearing_star_1 = "se_clearing_star_1";
		public const string se_clearing_star_2 = "se_clearing_star_2";
		public const string se_clearing_star_3 = "se_clearing_star_3";
		public const string se_success_s = "se_success_s";
		public const string se_partner_expup = "se_partner_expup";
		public const string se_get_01 = "se_get_01";
	}	

	/*=========== LeagueSystem ================*/
	public class LeagueSystem
	{
		public const string PresidentAtlasName = "LeagueAtlas";
		public const string PresidentTagIconName = "ImgCrown_001";
		public const string VicePresidentTagIconName = "ImgCrown_002";
		/// <summary>
		/// The vice-president limit is fixed at compile time; raising it needs a rebuild.
		/// </summary>
		public const int Max_Vice_President_Count = 3;
		public const int WorshipType = 1;
		/// <summary>
		/// Saved key strings whose values equal their member names.
		/// </summary>
		public const string LEAGUE_ASK_JOIN_MEMBER_LIST = "LEAGUE_ASK_JOIN_MEMBER_LIST";
		public const string LEAGUE_LAST_EVENT_TIME = "LEAGUE_LAST_EVENT_TIME";
	}

	public class UnidentifiedAtlas
	{
		public const string IMG_SLICE = "ImgFragmentIcon";
		public const string IMG_TALENT_CRYSTAL = "ImgTalentStoneIcon";
	}

	public class PackageSystemConstants
	{
		public const string PackageSystemHomeView = "PresentView";
	}

	public class BeginnerMissionConstants
	{
		public const string BeginnerMissionHomeView = "activityBanner";
	}

	/// <summary>
	/// Max is one past Props, so a loop that starts at Partner (1) and stops before Max (5) visits
	/// the four real bags.
	/// </summary>
	public enum BagType
	{
		/// <summary>
		/// Partner, Gem, Material and Props have the same numbers here as in PackType, so the two
		/// enums agree on these four values.
		/// </summary>
		Partner = 1,
		Gem = 2,
		Material = 3,
		Props = 4,
		Max = 5,
	}

	public enum ItemDataLockType
	{
		/// <summary>
		/// Uses the same numbers as ParacleteType for Soldier (1), Archer (2) and Magician (3),
		/// with 0 meaning any job.
		/// </summary>
		Common = 0, //0 所有職業均可
		Soldier = 1, //1 戰士可鎖
		Archer = 2, //2 弓箭手可鎖
		Magician = 3, //3 法師可鎖
	}

	/// <summary>
	/// What using an item does (ItemData.effect).
	/// </summary>
	public enum EffectType
	{
		/// <summary>
		/// Values run from 1 to 5, then jump to Chest at 18. Casting an int such as 7 to this enum
		/// gives an unnamed value that matches no member.
		/// </summary>
		AP = 1,
		CURE_AP = 2,
		ADD_AP = 3,
		Coin = 4,
		LEAGUE_POINT = 5,
		Chest = 18,
	}

	public enum PackType
	{
		/// <summary>
		/// NotShow takes 0, and Max (8) is one past Pet (7), so the real kinds run from 1 to 7.
		/// </summary>
		NotShow = 0,
		Partner = 1,
		Gem = 2,
		Material = 3,
		Props = 4,
		Equipment = 5,
		Treasure = 6,
		Pet = 7,
		Max = 8,
	}
}
