/// <summary>
/// アイテム入手先 Group
/// </summary>
public class ItemSourceGroupData
{
	/// <summary>
	/// Mission linked to one source group.
	/// </summary>
	public int				group;

	public MissionData		mission;
}
