/// <summary>
/// One ranking reward item and amount inside a group.
/// </summary>
public class InfiniteRankingRewardData
{
	public int			id;

	public int			group;

	public ItemData		item;
	
	public int			amount;
}
