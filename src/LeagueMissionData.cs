/// <summary>
/// Mission row with a level limit and weight, an ItemData with its amount, and three gain amounts.
/// </summary>
public class LeagueMissionData
{
		public long id;
		public int levelLimit;
		public int weight;
		public ItemData itemId;
		public int amount;
		public int gainSliverCoin;
		public int gainLeagueFund;
		public int gainLeagueCoin;
}
