/*
 * Daily login reward contract: reward states by index or by day, month values, counts, back-sign
 * costs, and handling of reward response packets. The Packet import supplies the response packet
 * types.
 */
using Packet;

public interface IDailyRewardService
{
	/// <summary>
	/// States can be fetched by index or, through the next method, by day.
	/// </summary>
	DailyRewardService.DailyRewardState GetDailyRewardData(int index);

	DailyRewardService.DailyRewardState GetDailyRewardDataByDay(int iDay);

	DailyRewardService.SerialRewardState GetSerialRewardData(int index);

	int GetMonthIndex();

	int GetMonth();

	int GetDailyRewardCount();

	int GetSerialLogingCount();

	int GetBackSignCount();

	/// <summary>
	/// Back-sign results use DailyRewardPacketRes, the same type used for receiving a daily reward.
	/// </summary>
	void SetupBackSigngResPacket(int iIndex, DailyRewardPacketRes resPacket);

	BackSignCostData[] GetBackSignCostData();

	void SetupDailyRewardStateResPackeet(DailyRewardListPacketRes resPacket);

	void SetupReceiveDailyRewardItem(int iIndex, DailyRewardPacketRes resPacket);

	void SetupReceiveSerialLogingReward(int iIndex, SerialLoginRewardPacketRes resPacket);

	bool IsTodayReceived();

	void DailyRewardStateInit();
}
