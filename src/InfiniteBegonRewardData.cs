/// <summary>
/// Reward item groups for a given group and link value.
/// </summary>
public class InfiniteBegonRewardData
{
	public int			group;
	
	public int			link;

	public ItemGroupData[]	rewardGroup;
}
