/// <summary>
/// Hallows entry with a name, sprite and asset ids, exclusive buff groups, and its item.
/// </summary>
public class HallowsData
{
	public long			id;

	public string 		name;

	public string		atlasName;

	public string		spriteName;
	
	public string		assetShowId;
	
	public string		assetId;

	public TreasureBuffGroupData[]	exclusiveBuffGroup;

	public ItemData		itemId;
}
