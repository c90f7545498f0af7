/// <summary>
/// Schedule window stored as strings, plus optional day-of-month and weekday filters.
/// </summary>
public class IntervalData
{
	public long			id;

	public int			group;

	public string		startDateTime;

	public string		endDateTime;

	public string		startTime;
	
	public string		endTime;

	public int[]		days;

	public int[]		weeks;
}
