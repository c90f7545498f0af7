/// <summary>
/// One day's sign-in reward of a month's reward set (indexId).
/// </summary>
public class DailyRewardData
{
	public int month;
	public int indexId;
	public int day;
	public ItemData item;
	public int amount;
}
