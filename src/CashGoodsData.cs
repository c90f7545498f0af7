/// <summary>
/// An empty class; it holds nothing and does nothing.
/// </summary>
public class CashGoodsData
{
}
