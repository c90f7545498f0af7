/// <summary>
/// The two treasure slots of a partner: the normal treasure and the holy treasure.
/// </summary>
public enum TREASURE_TYPEENUM
{
    NORMAL_TREASURE,
    HOLY_TREASURE,
}
