/// <summary>
/// Purchase row: shop coin cost, ticket amounts and an icon index.
/// </summary>
public class InfiniteBuyData
{
	public long		id;	//無限城ブロックID

	public int		costShopCoin;
	
	public int		ticket;
	
	public int		plusTicket;
	
	public int		iconIndex;
}
