/// <summary>
/// Reward ItemData and amount for a month and day count, indexed by indexId.
/// </summary>
public class SerialLogingRewardData
{
		public int indexId;
		public int month;
		public int days;
		public ItemData item;
		public int amount;
}
