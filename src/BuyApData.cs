/// <summary>
/// Holds an id and two ints, getAp and costShopCoin, with no methods.
/// </summary>
public class BuyApData
{
	public long id;
	public int getAp;
	public int costShopCoin;
}
