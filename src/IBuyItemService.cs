/// <summary>
/// Purchase contract for money, Ap, infinite tickets and Bp. Each has a data lookup, a rule check
/// returning an int, and a request whose typed response arrives through a callback.
/// </summary>
public interface IBuyItemService
{
	void BuyMoneyByIndex(long buyId, System.Action<Packet.BuyMoneyPacketRes> callback);

	System.Collections.Generic.List<BuyMoneyData> GetBuyMoneyDataList();

	BuyMoneyData GetBuyMoneyDataById(long id);

	int BuyApCount { get; set; }

	int BuyMoneyCount { get; set; }

	int BuyInfiniteTicketCount { get; set; }

	int BuyArenaPointCount { get; set; }

	/// <summary>
	/// count is -1 when omitted.
	/// </summary>
	BuyApData GetBuyApData(int count = -1);

	void BuyApPacket(System.Action<Packet.BuyApPacketRes> callback);

	int CheckBuyMoneyRule(long buyId);

	int CheckBuyApRule();

	int CheckBuyInfiniteTicketRule(long buyId);

	InfiniteBuyData GetBuyInfiniteTicketDataById(long id);

	/// <summary>
	/// buyId is an int here but a long in the other buy methods.
	/// </summary>
	void BuyInfiniteTicketByIndex(int buyId, System.Action<Packet.InfiniteBuyTiekctPacketRes> callback);

	int CheckBuyBpRule(long buyId);

	void BuyBpByIndex(long buyId, System.Action<Packet.BuyBpPacketRes> callback);

	BuyBpData GetBuyBpDataById(long id);
}
