public class DailyRewardData
{
	public int month;
	public int indexId;
}
