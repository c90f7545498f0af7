using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Counts of today's purchases and lookups on the purchase tables for money, action points,
/// arena points and infinite battle tickets.
/// </summary>
public class BuyItemService : ServiceBase, IBuyItemService
{
	public int BuyApCount { get; set; }

	public int BuyMoneyCount { get; set; }

	public int BuyInfiniteTicketCount { get; set; }

	public int BuyArenaPointCount { get; set; }

	public void BuyMoneyByIndex(long buyId, Action<Packet.BuyMoneyPacketRes> callback)
	{
		throw new NotImplementedException();
	}

	public List<BuyMoneyData> GetBuyMoneyDataList()
	{
		throw new NotImplementedException();
	}

	public BuyMoneyData GetBuyMoneyDataById(long id)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Rows are keyed by the purchase count. -1 means the next purchase. A count past the last row
	/// gets the row with the highest id.
	/// </summary>
	public BuyApData GetBuyApData(int count = -1)
	{
		if (count == -1)
		{
			count = BuyApCount + 1;
		}

		BuyApData[] buyApDatas = TeldatiaModuleManager.dataModule.LoadSourceData<BuyApData>();
		BuyApData buyApData = buyApDatas.FirstOrDefault(x => x.id == count);
		if (buyApData == null)
		{
			buyApData = buyApDatas.OrderByDescending(x => x.id).First();
		}
		return buyApData;
	}

	public void BuyApPacket(Action<Packet.BuyApPacketRes> callback)
	{
		throw new NotImplementedException();
	}

	public int CheckBuyMoneyRule(long buyId)
	{
		throw new NotImplementedException();
	}

	public int CheckBuyApRule()
	{
		throw new NotImplementedException();
	}

	public int CheckBuyInfiniteTicketRule(long buyId)
	{
		throw new NotImplementedException();
	}

	public InfiniteBuyData GetBuyInfiniteTicketDataById(long id)
	{
		return TeldatiaModuleManager.dataModule.LoadSourceData<InfiniteBuyData>().FirstOrDefault(x => x.id == id);
	}

	public void BuyInfiniteTicketByIndex(int buyId, Action<Packet.InfiniteBuyTiekctPacketRes> callback)
	{
		throw new NotImplementedException();
	}

	public int CheckBuyBpRule(long buyId)
	{
		throw new NotImplementedException();
	}

	public void BuyBpByIndex(long buyId, Action<Packet.BuyBpPacketRes> callback)
	{
		throw new NotImplementedException();
	}

	public BuyBpData GetBuyBpDataById(long id)
	{
		return TeldatiaModuleManager.dataModule.LoadSourceData<BuyBpData>().FirstOrDefault(x => x.id == id);
	}
}
