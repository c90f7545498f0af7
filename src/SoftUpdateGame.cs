using UnityEngine;

/// <summary>
/// The mini game played while the soft update downloads (the soft-update scene's MiniGameView). Its view is not in this
/// build, so inst stays null and the update goes on without it.
/// </summary>
public class SoftUpdateGame : MonoBehaviour
{
	public static SoftUpdateGame inst;

	/// <summary>
	/// The update is done: the game ends and hands on.
	/// </summary>
	public void SoftUpdateComplete(System.Action onEnd)
	{
		onEnd();
	}

	public void RecordFinalEcoin()
	{
	}
}
