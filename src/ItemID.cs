/// <summary>
/// Item type values, as in Constants.ItemType.
/// </summary>
public static class ItemID
{
	/// <summary>
	/// Each constant copies a Constants.ItemType value at compile time, so both names compare equal
	/// and code can switch on either one.
	/// </summary>
	public const int MONEY_GOLD = Constants.ItemType.COIN;
	public const int PartnerSlice = Constants.ItemType.SLICE_PARTNER;
	public const int EQUIPMENT = Constants.ItemType.EQUIPMENT;
	public const int EQUIPMENT_SLICE = Constants.ItemType.SLICE_EQUIPMENT;
	public const int TREASURE = Constants.ItemType.TREASURE;
	public const int TREASURE_SLICE = Constants.ItemType.SLICE_TREASURE;
	public const int HOLY = Constants.ItemType.HOLY_TREASURE;
}
