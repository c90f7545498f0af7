public class ActivityAchievementDetailData
{
}
