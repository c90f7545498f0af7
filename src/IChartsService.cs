/// <summary>
/// Charts activity contract: refreshing, listing and sorting activity details, per-activity ranks,
/// contributions and rewards, personal and global exchanges, and hint checks. Network fetches
/// either return an IEnumerator or deliver their results through an end callback.
/// </summary>
public interface IChartsService
{
	ChartsService.OnRefresh onRefreshDetail { get; set; }

	System.Collections.IEnumerator UpdateData();

	void ChartsRefreshActivityPacketBc();

	/// <summary>
	/// Takes a MonoBehaviour as coroutineObject along with the activity detail.
	/// </summary>
	System.Collections.IEnumerator ChartsTimeupGetRankReward(UnityEngine.MonoBehaviour coroutineObject, Packet.ChartsActivityDetail detail);

	System.Collections.IEnumerator SendChartsGetActivityPacket();

	System.Collections.Generic.List<Packet.ChartsActivityDetail> GetChartsActivityDetail();

	System.Collections.Generic.List<Packet.ChartsActivityDetail> GetSortChartsActivityDetail();

	Packet.ChartsMyActivityInfo GetChartsMyActivityInfo(long activityId);

	/// <summary>
	/// endFunc receives the reward list together with an int.
	/// </summary>
	void GetRankReward(long activityId, System.Action<System.Collections.Generic.List<Packet.ChartsRankReward>, int> endFunc);

	void GetPlayerInfo(long activityId, System.Action<System.Collections.Generic.List<Packet.ChartsPlayerInfo>> endFunc);

	void GetPersonalExchangeList(long activityId, System.Action<System.Collections.Generic.List<Packet.ChartsExchangeReward>> endFunc);

	void GetGlobalExchangeList(long activityId, System.Action<System.Collections.Generic.List<Packet.ChartsExchangeReward>> endFunc);

	/// <summary>
	/// itemSid selects the reward to exchange, and the resulting Acquisition arrives through
	/// endFunc.
	/// </summary>
	void ExchangePersonalReward(long activityId, int itemSid, System.Action<Packet.Acquisition> endFunc);

	void ExchangeGlobalReward(long activityId, int itemSid, System.Action<Packet.Acquisition> endFunc);

	int GetRank(long activityId);

	string GetRankToString(long activityId);

	int GetContribution(long activityId);

	int GetRemainContribution(long activityId);

	int GetGlobalContribution(long activityId);

	bool HasGlobalReward(long activityId);

	bool IsNewActivity(long activityId);

	void RecordKnowActivity(long activityId);

	/// <summary>
	/// Formats an int as a string and takes no activity id.
	/// </summary>
	string GetThousands(int _value);

	Packet.ChartsActivityDetail GetChartsActivityDetailByType(int type);

	/// <summary>
	/// The three Check methods return bools and take no arguments.
	/// </summary>
	bool CheckChartsHint();

	bool CheckNewCharts();

	bool CheckGlobalReward();
}
