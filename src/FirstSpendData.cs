/// <summary>
/// First-spend reward row: a type, a character, and an item with its amount.
/// </summary>
public class FirstSpendData
{
	public long				id;
	
	public int				type;

	public PartnerData		character;

	public ItemData			item;
	
	public int				itemAmount;
}
