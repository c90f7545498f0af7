/// <summary>
/// Rank-range reward row with item groups and an uncommon value.
/// </summary>
public class InfiniteRankRewardData
{
	public int			rank;

	public int			group;

	public long			rankStart;

	public long			rankEnd;

	public ArenaRankingRewardData[]	itemGroup;

	public int			uncommon;
}
