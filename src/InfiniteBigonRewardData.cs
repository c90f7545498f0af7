/// <summary>
/// One reward item and amount in a group.
/// </summary>
public class InfiniteBigonRewardData
{
	public int			group;
	public ItemData	item; 	
	public int			amount;
}
