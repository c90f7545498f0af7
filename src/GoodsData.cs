/// <summary>
/// Shop goods row: type, buy count, currency item, price, offer value and amount.
/// </summary>
public class GoodsData
{
	public long 		id;//encId;
	
	public int		type;
	
	public int       	buyCount;
	
	public ItemData	useMoney;
	
	public int      	sellPrice;

	public int		specialOffer;

	public int		amount;
}
