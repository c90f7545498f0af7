/*
 * Single-button message dialog reached through static methods on the instance set in Awake. Open
 * fills the labels, stores an optional confirm callback and shows or hides the close button. A
 * confirm click runs that callback once, clears it and hides the panel.
 */
using UnityEngine;

public class LogoMessageWindow_Basic : MonoBehaviour
{
	#region [Static editor]
	protected static LogoMessageWindow_Basic Inst;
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
	GameObject	closeButton;
	#endregion
	
	#region [Field]
	System.Action confirmEndFunc;
	System.Action cancelEndFunc;
	#endregion

	#region [Property]
	/// <summary>
	/// Reads the panel's own active flag and ignores whether its parents are active.
	/// </summary>
	public static bool activeSelf
	{
		get { return LogoMessageWindow_Basic.Inst.panel.activeSelf; }
	}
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
	                       , string confirmButtonName = "確  定")
	{
		LogoMessageWindow_Basic.Inst.panel.SetActive(true);
		LogoMessageWindow_Basic.Inst.titleLabel.text = title;
		LogoMessageWindow_Basic.Inst.messageLabel.text = message;
		LogoMessageWindow_Basic.Inst.confirmEndFunc = confirmAction;
		// The caption goes to the first UILabel that GetComponentInChildren finds on or under the
		// confirm button.
		LogoMessageWindow_Basic.Inst.confirmButton.GetComponentInChildren<UILabel>().text = confirmButtonName;
		LogoMessageWindow_Basic.Inst.closeButton.SetActive(showClose);
	}
	
	public static void Close()
	{
		LogoMessageWindow_Basic.Inst.panel.SetActive(false);
	}
	
	#region [Action UI events]
	#region [Action On Click]
	/// <summary>
	/// Raises the click close event.
	/// </summary>
	public void OnClick_Close()
	{
		// Closing this way leaves confirmEndFunc in place until the next Open replaces it.
		LogoMessageWindow_Basic.Close();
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
		// If the callback throws, this reset and the Close below are skipped and the panel stays
		// open.
		this.confirmEndFunc = null;

		LogoMessageWindow_Basic.Close();
	}

	public void OnClick_Cancel()
	{
		if(this.cancelEndFunc != null)
		{
			this.cancelEndFunc();
		}
		this.cancelEndFunc = null;

		LogoMessageWindow_Basic.Close();
	}
	#endregion
	#endregion
	#endregion

}
