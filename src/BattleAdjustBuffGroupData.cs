/// <summary>
/// An empty class, without fields, methods or a base type.
/// </summary>
public class BattleAdjustBuffGroupData
{
}
