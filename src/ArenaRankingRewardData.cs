/// <summary>
/// One reward entry: an id, the item given and its amount.
/// </summary>
public class ArenaRankingRewardData
{
	public int id;
	public ItemData item;
	public int amount;
}
