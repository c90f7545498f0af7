/// <summary>
/// The battle side of a hero (Constants.GroupList).
/// </summary>
public static class GroupType
{
	public const int Player = Constants.GroupList.HERO;
}
