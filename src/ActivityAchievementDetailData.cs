/// <summary>
/// The title of an activity's sub-achievement, by the activity's type and the sub-achievement's
/// type; the sub-achievement's details fill its placeholders.
/// </summary>
public class ActivityAchievementDetailData
{
	public long id;
	public int activityType;
	public int activityDetailType;
	public string title;
}
