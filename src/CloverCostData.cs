/// <summary>
/// The cost of using four-leaf clovers a times more on a forge, and the success rate it adds.
/// </summary>
public class CloverCostData
{
	public int times;
	public int cost;
	public int additionalPercent;
}
