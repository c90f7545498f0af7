/// <summary>
/// Raid entry with the item and amount it costs.
/// </summary>
public class InfiniteRaidData
{
	public int			id;
	
	public ItemData		costItem;
	
	public int			costAmount;
}
