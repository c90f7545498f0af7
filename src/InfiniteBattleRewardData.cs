/// <summary>
/// Drop table given as the reward for a stage within a group.
/// </summary>
public class InfiniteBattleRewardData
{
	public int		group;
	
	public long		stage;	// encId;

	public DropData	reward;
}
