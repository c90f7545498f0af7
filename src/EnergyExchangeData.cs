/// <summary>
/// Row pairing an exchange count with its cost.
/// </summary>
public class EnergyExchangeData
{
	public int			exchangeCount;

	public int			cost;

}
