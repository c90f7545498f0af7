/// <summary>
/// Pairs a MissionListData with an array of IntervalData opening hours.
/// </summary>
public class DailyData
{
	public MissionListData missionListData;
	public IntervalData[] openingHours;
}
