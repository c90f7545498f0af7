/// <summary>
/// Holds an id, an int type, a mission list, a partner and a level.
/// </summary>
public class ConditionData
{
	public long id;
	public int type;
	public MissionListData missionList;
	public PartnerData partner;
	public int level;
}
