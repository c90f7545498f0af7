/// <summary>
/// Group of loot entries under an id and group number.
/// </summary>
public class ItemGroupData
{
	public int			id;
	
	public long			group;
	
	public LootData[]	itemCollection;
}
