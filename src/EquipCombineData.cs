/// <summary>
/// Combine recipe: a chip item and amount plus a coin cost, yielding changeEquip.
/// </summary>
public class EquipCombineData
{
	public long			id;

	public ItemData		chipEquipItem;

	public int			chipAmount;
	
	public int			costCoin;

	public ItemData		changeEquip;
}
