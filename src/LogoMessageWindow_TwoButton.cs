/*
 * Confirm/cancel dialog reached through static methods on the instance set in Awake. Open sets the
 * title, message, both captions and both callbacks, and toggles the close button. Each click
 * handler runs its own callback at most once per Open, then hides the panel.
 */
using UnityEngine;

public class LogoMessageWindow_TwoButton : MonoBehaviour
{
	#region [Static editor]
	protected static LogoMessageWindow_TwoButton Inst;
	#endregion

	#region [Editor]
	[SerializeField]
	GameObject	panel;

	[SerializeField]
	UILabel		titleLabel;

	[SerializeField]
	UILabel		messageLabel;

	[SerializeField]
	GameObject	confirmButton;

	[SerializeField]
	GameObject	cancelButton;

	[SerializeField]
	GameObject	closeButton;
	#endregion
	
	#region [Field]
	System.Action confirmEndFunc;
	System.Action cancelEndFunc;
	#endregion

	#region [Event]
	void Awake()
	{
		Inst = this;
	}
	
	void Start()
	{
		
	}
	
	void OnDestroy()
	{
		Inst = null;
	}
	
	#endregion
	
	#region [Method]
	public static void Open( string title
	                       , string message
	                       , bool showClose = true
	                       , System.Action confirmAction = null
	                       , System.Action cancelAction = null
                           , string confirmButtonName = "確  定"
                           , string cancelButtonName = "取  消")
	{
		LogoMessageWindow_TwoButton.Inst.panel.SetActive(true);
		LogoMessageWindow_TwoButton.Inst.titleLabel.text = title;
		LogoMessageWindow_TwoButton.Inst.messageLabel.text = message;
		// Each Open replaces both callbacks, so passing null for one clears whatever an earlier
		// Open left.
		LogoMessageWindow_TwoButton.Inst.confirmEndFunc = confirmAction;
		LogoMessageWindow_TwoButton.Inst.confirmButton.GetComponentInChildren<UILabel>().text = confirmButtonName;
		LogoMessageWindow_TwoButton.Inst.cancelEndFunc = cancelAction;
		LogoMessageWindow_TwoButton.Inst.cancelButton.GetComponentInChildren<UILabel>().text = cancelButtonName;
        LogoMessageWindow_TwoButton.Inst.closeButton.SetActive(showClose);
	}
	
	public static void Close()
	{
		LogoMessageWindow_TwoButton.Inst.panel.SetActive(false);
	}
	
	#region [Action UI events]
	#region [Action On Click]
	/// <summary>
	/// Raises the click close event.
	/// </summary>
	public void OnClick_Close()
	{
		// Hides the panel without running either callback; the stored callbacks stay until the
		// next Open.
		LogoMessageWindow_TwoButton.Close();
	}
	
	/// <summary>
	/// Raises the click confirm event.
	/// </summary>
	public void OnClick_Confirm()
	{
		if(this.confirmEndFunc != null)
		{
			this.confirmEndFunc();
		}
		// Reset after the call so a repeated click cannot rerun it; if the callback throws, both
		// the reset and the Close are skipped.
		this.confirmEndFunc = null;
		
		LogoMessageWindow_TwoButton.Close();
	}
	
	public void OnClick_Cancel()
	{
		if(this.cancelEndFunc != null)
		{
			this.cancelEndFunc();
		}
		// LogoView's exit prompt passes Application.Quit as this callback, so quitting is
		// requested before Close runs.
		this.cancelEndFunc = null;
		
		LogoMessageWindow_TwoButton.Close();
	}
	#endregion
	#endregion
	#endregion
}
