/// <summary>
/// Reward rows for a given group and link value.
/// </summary>
public class InfiniteBigonLinkRewardData
{
	public int				group;
	public int				link;
	public InfiniteBigonRewardData[] 	rewardGroup;

}
