/*
 * Shows a message window and calls back when it closes. OpenByResources gets the window, sets its
 * text and callback, then opens it. OnClose destroys the window and then runs the callback. inst
 * holds the window from Awake until it is destroyed.
 */
using System;
using UnityEngine;

/// <summary>
/// Tells the player which systems have just opened, with their tutorial message.
/// </summary>
public class TutorialSystemOpenWindow : FrontView
{
	public static TutorialSystemOpenWindow inst;

	[SerializeField]
	private UILabel message;

	private Action closeFunc;

	private void Awake()
	{
		inst = this;
	}

	public static void OpenByResources(string message, Action closeFunc)
	{
		// The window arrives through this callback, so its text and callback are set only once it
		// exists.
		FrontView.GetFrontView<TutorialSystemOpenWindow>((window) =>
		{
			window.message.text = message;
			window.closeFunc = closeFunc;
			window.Open();
		});
	}

	public override void OnClose()
	{
		base.OnClose();
		Destroy(gameObject);
		if (closeFunc != null)
			closeFunc();
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		inst = null;
	}
}
