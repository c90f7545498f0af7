/// <summary>
/// A reward tier: the rank range from rankStart to rankEnd and its item groups.
/// </summary>
public class ArenaRankRewardData
{
	public long rankStart;
	public long rankEnd;
	public ArenaRankingRewardData[] itemGroup;
}
