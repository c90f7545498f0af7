namespace Assets.Scripts.Battle.Event
{
	/// <summary>
	/// The battle's notification to an actor: model[0] names it ("move", "attack", "fingerDown"),
	/// the rest are its values.
	/// </summary>
	public class NormalEventArgs : Assets.Scripts.LeagueBattle.Event.NormalEventArgs
	{
	}
}
