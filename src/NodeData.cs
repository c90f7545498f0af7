/// <summary>
/// Node under a CountryData that holds its MissionListData array; MissionListData points back to
/// it.
/// </summary>
public class NodeData
{
		public long id;
		public string name;
		public CountryData belong;
		public long group;
		public MissionListData[] missionListGroup;
		public string model;
		public string icon;
		public int type;
}
