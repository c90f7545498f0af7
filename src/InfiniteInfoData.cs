/// <summary>
/// Top-level record: open intervals, stage group, battle rewards, a rank point drop table and rank
/// rewards.
/// </summary>
public class InfiniteInfoData
{
	public int			id;

	public IntervalData[]	time;

	public InfiniteStageData[] stageGroup;

	public InfiniteBattleRewardData[]	battleRewardGroup;

	public DropData		rankPointRatio;

	public InfiniteRankData[]	rankRewardGroup;
}
