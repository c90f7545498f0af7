public class AchievementEveryDayData
{
}
