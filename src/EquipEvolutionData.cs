/// <summary>
/// Collects the evolution request rows for one group and part number.
/// </summary>
public class EquipEvolutionData
{
	public int			group;
	
	public int			partNo;
	
	public EquipEvoRequestData[]			request;
}
