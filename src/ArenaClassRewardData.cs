/// <summary>
/// An item an arena class gives; uncommon 1 marks a rare one.
/// </summary>
public class ArenaClassRewardData
{
	public int classType;
	public ItemData item;
	public int amount;
	public int uncommon;
}
