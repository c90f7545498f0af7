/// <summary>
/// The kinds of mission list an item can be found in, as Constants.MissionPlayerPrefs.MissionListType
/// numbers them.
/// </summary>
public enum BeginMissionType
{
	BEGIN_MISSION_TYPE_NORMAL_MISSION = Constants.MissionPlayerPrefs.MissionListType.ExploreNormal,
	BEGIN_MISSION_TYPE_HARD_MISSION = Constants.MissionPlayerPrefs.MissionListType.ExploreHard,
}
