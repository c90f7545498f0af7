/// <summary>
/// Evolution requirements for a group section: materials, a level requirement and a coin cost.
/// </summary>
public class EquipEvoRequestData
{
	public int			group;
	
	public int			section;
	
	public EquipEvoMaterialData[]			materials;
	
	public int			lvRequest;
	
	public int			coinCost;
}
