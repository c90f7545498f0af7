/// <summary>
/// Achievement mapping holding a Google id, an iOS id and a score.
/// </summary>
public class GoogleAchievementData
{
	public long			id;//encId;

	public string		googleId;

	public string		iosId;

	public int			score;
}
