/// <summary>
/// A lifelong achievement: reaching targetCount in its system gives the bonus item and exp once.
/// </summary>
public class AchievementLifelongData
{
	public long id;
	public string title;
	public string content;
	public int system;
	public int targetCount;
	public ItemData bonus;
	public int bonusAmount;
	public int exp;
	public int vipExp;
	public string atlasName;
	public string achievementIcon;
	public int button;
}
