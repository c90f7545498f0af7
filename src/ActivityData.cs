/// <summary>
/// Holds an activity's id, state, NodeData and its opening-hour intervals.
/// </summary>
public class ActivityData
{
	public long id;
	public int state;
	public NodeData nodeData;
	public IntervalData[] openingHours;
}
