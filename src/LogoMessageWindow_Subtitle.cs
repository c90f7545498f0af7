/*
 * Two-button message dialog with a second message line, reached through static methods on the
 * instance set in Awake. Open fills three labels and two button captions and stores both
 * callbacks. A confirm or cancel click runs its callback once, clears it and hides the panel,
 * while the close button only hides it.
 */
using UnityEngine;

public class LogoMessageWindow_Subtitle : MonoBehaviour
{
	#region [Static editor]
	protected static LogoMessageWindow_Subtitle Inst;
	#endregion

	#region [Editor]
	[SerializeField]
	GameObject panel;

	[SerializeField]
	UILabel titleLabel;

	[SerializeField]
	UILabel messageLabel;

	[SerializeField]
	UILabel submessageLabel;

	[SerializeField]
	GameObject cancelButton;

	[SerializeField]
	GameObject confirmButton;

	[SerializeField]
	GameObject closeButton;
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
	                       , string subMessage
	                       , bool showClose = true
	                       , System.Action confirmAction = null
	                       , System.Action cancelAction = null
	                       , string confirmButtonName = "確  定"
	                       , string cancelButtonName = "取  消" )
	{
		LogoMessageWindow_Subtitle.Inst.panel.SetActive(true);
		{
			LogoMessageWindow_Subtitle.Inst.titleLabel.text = title;

			LogoMessageWindow_Subtitle.Inst.messageLabel.text = message;
			LogoMessageWindow_Subtitle.Inst.submessageLabel.text = subMessage;

			// Both callbacks are overwritten on every Open, so a null argument drops any callback
			// left from an earlier dialog.
			LogoMessageWindow_Subtitle.Inst.confirmEndFunc = confirmAction;
			LogoMessageWindow_Subtitle.Inst.cancelEndFunc = cancelAction;
			// Each caption goes to the first UILabel found on or under its button object.
			LogoMessageWindow_Subtitle.Inst.cancelButton.GetComponentInChildren<UILabel>().text = cancelButtonName;	
			LogoMessageWindow_Subtitle.Inst.confirmButton.GetComponentInChildren<UILabel>().text = confirmButtonName;
			LogoMessageWindow_Subtitle.Inst.closeButton.SetActive(showClose);
		}
	}
	
	public static void Close()
	{
		LogoMessageWindow_Subtitle.Inst.panel.SetActive(false);
	}

#region [Action UI events]
	#region [Action On Click]
	/// <summary>
	/// Raises the click close event.
	/// </summary>
	public void OnClick_Close()
	{
		// Neither callback runs here, so a dialog dismissed this way never reports a choice.
		LogoMessageWindow_Subtitle.Close();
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
		// Cleared after the call so that a second click before the next Open does nothing; an
		// exception in the callback skips both this reset and the Close.
		this.confirmEndFunc = null;

		LogoMessageWindow_Subtitle.Close();
	}

	public void OnClick_Cancel()
	{
		if(this.cancelEndFunc != null)
		{
			this.cancelEndFunc();
		}
		this.cancelEndFunc = null;

		LogoMessageWindow_Subtitle.Close();
	}
	#endregion
#endregion	
	#endregion
}
