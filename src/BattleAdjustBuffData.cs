/// <summary>
/// Declares an empty class with no members of its own.
/// </summary>
public class BattleAdjustBuffData
{
}
