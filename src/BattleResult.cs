/// <summary>
/// Declares an enum that has no named members.
/// </summary>
public enum BattleResult
{
}
