/*
 * Holds one VIP level row. It has a name, photo ids, an exp value, a long run of per-level integer
 * limits and counts, a VipDailyRewardData object in dailyItem, and text fields.
 */
using UnityEngine;

public class VipData {
	/// <summary>
	/// vipLevel is the row's only key-like field, since there is no id, and VipRewardData uses the
	/// same vipLevel name.
	/// </summary>
	public int vipLevel;
	public string vipName;
	public string photoAtalsId;
	public string photoAssetId;
	public int exp;
	public int buyWPCount;
	public int buyAPCount;
	public int buyMoneyCount;
	public int maxArenaPoint;
	public int buyArenaPointCount;
	public int arenaSpeedUp;
	public int vipStore;
	public int friendMaxUp;
	public int emoticon;
	public int loudSpeakerTime;
	public int fourLeafCloverCount;
	public int angelEyeSliverCoinLoss;
	public int angelEyeRobberyTimes;
	public int angelEyeSliverCoinMineCount;
	public int angelEyePurifyPartnerAmount;
	public int trialTowerSearchTime;
	public int trialTowerRewardPlusTime;
	public int maxInfiniteTicket;
	public int buyInfiniteTicketCount;
	public int infiniteRevivalTimes;
	public int storeRefreshCount;
	public int hardMissionResetTimes;
	public int raidsTenTimes;
	public int autoFight;
	public int cooperationTicketMax;
	public int cooperationBuyTicketCount;
	public int cooperationRevivalTimes;
	public VipDailyRewardData dailyItem;
	public string className;
	public string vipContent;
	public string vipAllContent;
}
