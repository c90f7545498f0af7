/// <summary>
/// Holds an id and three ints, bp, plusBp and shopCoin, with no behavior.
/// </summary>
public class BuyBpData
{
	public long id;
	public int bp;
	public int plusBp;
	public int shopCoin;
}
