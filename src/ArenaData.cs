/// <summary>
/// An arena the server runs (its serverArenaId), with the mission whose battle (its map) the
/// arena's fights take place in.
/// </summary>
public class ArenaData
{
	public int id;
	public MissionData missionData;
}
