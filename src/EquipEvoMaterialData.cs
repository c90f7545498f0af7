/// <summary>
/// One material item and amount belonging to an evolution group.
/// </summary>
public class EquipEvoMaterialData
{
	public int			group;
	
	public ItemData		item;
	
	public int			amount;
}
