/// <summary>
/// An empty class that declares nothing inside it.
/// </summary>
public class AchievementMissionType
{
}
