/// <summary>
/// Ability ids, 1 to 12 in the order EquipService and PartnerService number them.
/// </summary>
public enum AbilityTypeEnum
{
    PHYSICAL_ATTACK = 1,
    MAGIC_ATTACK,
    PHYSICAL_DEFENSE,
    MAGIC_DEFENSE,
    CRI,
    ATK_SPEED,
    HIT,
    DODGE,
    HP,
    SP_MAX,
    MOVE_SPEED,
    RESIST,
}
