public class AchievementEveryDayData
{
	public ItemData bonus;
}
