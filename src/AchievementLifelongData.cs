public class AchievementLifelongData
{
}
