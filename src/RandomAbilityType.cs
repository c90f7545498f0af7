/// <summary>
/// Ability type ids, 1 to 12, in the order of the stat fields of RandomAbilityData.
/// </summary>
public enum RandomAbilityType
{
	PHYSICAL_ATK = 1,
	MAGIC_ATK,
	PHYSICAL_DEF,
	MAGIC_DEF,
	CRI,
	ATK_SPEED,
	HIT,
	DODGE,
	HP,
	SP,
	MOVE_SPEED,
	RESISTANT,
}
