/// <summary>
/// Buff paired with the item and amount it costs.
/// </summary>
public class InfiniteBuffData
{
	public int		id;
	
	public ItemData	costItem;
	
	public int		costAmount;
	
	public BuffData	buff;
}
