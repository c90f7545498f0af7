/// <summary>
/// The view of a mission battle; its BattleModel sits on the same object.
/// </summary>
public class BattleView : View
{
}
