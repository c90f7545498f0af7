using UnityEngine;

public class LeagueEnum {
	/// <summary>
	/// 聯盟研究枚舉
	/// </summary>
	public enum eLeagueResearchType {
		/// <summary>
		/// Values are implicit from 0. Adding an entry before MAX renumbers every entry after it.
		/// </summary>
		None = 0,		//!< 預設值
		LeagueStoryMoney,		//!< 聯盟故事金錢加成
		LeagueGroundExp,		//!< 聯盟地面經驗
		LeagueStyleWaterExp,	//!< 聯盟水屬性經驗
		LeagueStyleFireExp,		//!< 聯盟火屬性經驗
		LeagueStyleWindExp,		//!< 聯盟風屬性經驗
		LeagueGround,			//!< 聯盟地面戰鬥力
		LeagueStyleWater,		//!< 聯盟水屬性戰鬥力
		LeagueStyleFire,		//!< 聯盟火屬性戰鬥力
		LeagueStyleWind,		//!< 聯盟風屬性戰鬥力
		LeagueRaceKiller,		//!< 聯盟種族殺手技能
		LeagueStyleKiller,		//!< 聯盟屬性殺手技能
		MAX,					//!< 最大值
	}
	/// <summary>
	/// 投資相關靜態參數enum格式
	/// </summary>
	public enum eLeagueInvestmentStatic {
		None = -1,					//!< 預設值,
		/// <summary>
		/// With the explicit value 2, MAX here is 3 and None is -1.
		/// </summary>
		LeagueInvestment = 2,		//!< 聯盟投資
		MAX,						//!< 最大值
	}
	/// <summary>
	/// 聯盟研究相關靜態參數enum格式
	/// </summary>
	public enum eLeagueStudyStatic {
		/// <summary>
		/// Counting from LeagueStudySelect = 0, MAX is 4.
		/// </summary>
		None = -1,
		/// <summary>
		/// 聯盟研究種類選擇
		/// </summary>
		LeagueStudySelect = 0,
		/// <summary>
		/// 研究結束後提醒
		/// </summary>
		LeagueStudyOver,
		/// <summary>
		/// 聯盟長研究訊息
		/// </summary>
		LeagueStudyleaderInfo,
		/// <summary>
		/// 聯盟成員研究訊息
		/// </summary>
		LeagueStudyInfo,
		MAX
	}
}
