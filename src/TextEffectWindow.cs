/*
 * Shows a message that plays an alpha tween and closes the window when the tween finishes. A
 * static instance is reused, or fetched through GetFrontView on first use.
 */
using UnityEngine;
using Packet;

public class TextEffectWindow : FrontView
{
	private static TextEffectWindow inst;

	[SerializeField]
	private TweenAlpha tweenAlpha;
	[SerializeField]
	private UILabel showText;

	private void Awake ()
	{
		inst = this;
	}

	public static void OpenByResources (string message)
	{
		if (inst == null) {
			GetFrontView<TextEffectWindow> (delegate(TextEffectWindow textEffectWin) {
				textEffectWin.OpenByScene (message);
			});
		} else {
			inst.OpenByScene (message);
		}
	}

	public void OpenByScene (string message)
	{
		Open ();

		showText.text = message;

		EventDelegate.Add (tweenAlpha.onFinished, OnTweenAlphaFinishToDo);
		// Resetting before PlayForward makes each new message replay the tween from its start.
		tweenAlpha.ResetToBeginning ();
		tweenAlpha.PlayForward ();
	}

	private void OnTweenAlphaFinishToDo ()
	{
		base.OnClose ();
	}

	public override void OnDestroy ()
	{
		base.OnDestroy ();
		inst = null;
	}
}
