/// <summary>
/// Record tying an id and a number string to a mission list, with a readable flag.
/// </summary>
public class FettersData
{
	public int				id;
	
	public string			number;
	
	public MissionListData	missionList;

	public bool				hasReadable;
}
