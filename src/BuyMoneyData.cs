/// <summary>
/// Holds an id plus three ints, money, plusMoney and shopCoin, with no methods.
/// </summary>
public class BuyMoneyData
{
	public long id;
	public int money;
	public int plusMoney;
	public int shopCoin;
}
