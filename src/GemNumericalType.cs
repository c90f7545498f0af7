/// <summary>
/// Gem categories: AtkGem, DefGem and SupGem are 0 to 2, and Other is -1.
/// </summary>
public enum GemNumericalType
{
    Other = -1,
    AtkGem = 0,
    DefGem = 1,
    SupGem = 2,
}
