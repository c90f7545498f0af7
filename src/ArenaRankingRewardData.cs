public class ArenaRankingRewardData
{
	public ItemData item;
	public int amount;
}
