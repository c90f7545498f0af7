/// <summary>
/// Plain record that ties a LeagueLevelData and a MissionData to a mission name and two integer
/// values.
/// </summary>
public class LeagueBossData
{
		public long id;
		public LeagueLevelData level;
		public MissionData missionID;
		public string missionName;
		public int missionBuy;
		public int missionOpen;
}
