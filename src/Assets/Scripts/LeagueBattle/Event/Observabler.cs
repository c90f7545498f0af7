/*
 * A single callback that receives the notifying Observable and an untyped argument.
 */
namespace Assets.Scripts.LeagueBattle.Event
{
	public interface Observabler
	{
		void BeNotify(Observable o, object arg);
	}
}
