public class AchievementLifelongData
{
	public ItemData bonus;
}
