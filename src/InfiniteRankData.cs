/// <summary>
/// 無限城ランキング報酬グループ 真・
/// </summary>
public class InfiniteRankData
{
	public int			group;
	
	/// <summary>
	/// rankStart and rankEnd bound the ranks this reward group covers.
	/// </summary>
	public long			rankStart;

	public long			rankEnd;

	public InfiniteRankingRewardData[]	rewardGroup;
}
