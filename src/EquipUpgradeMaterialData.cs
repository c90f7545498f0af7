/// <summary>
/// One upgrade material item and amount within a group.
/// </summary>
public class EquipUpgradeMaterialData
{
	public int			group;
	
	public ItemData		item;
	
	public int			amount;
}
