/// <summary>
/// An enum with no named members at all.
/// </summary>
public enum BattleType
{
}
