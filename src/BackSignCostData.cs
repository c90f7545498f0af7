public class BackSignCostData
{
	/// <summary>
	/// The back-sign this row prices: 1 for the first of the month, and so on.
	/// </summary>
	public int times;
	public long itemId;
	public int amount;
}
