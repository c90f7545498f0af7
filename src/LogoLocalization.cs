/*
 * Lets the player pick one of two Config.I18n values: each button stores the choice in Config.i18n
 * and PlayerPrefs, then reloads LogoScene so that components reading Config.i18n in Start pick it
 * up.
 */
using UnityEngine;

public class LogoLocalization : MonoBehaviour
{
	#region [Static editor]
	static LogoLocalization Inst;
	#endregion

	#region [Editor]
	[SerializeField]
	UIPanel	panel;
	#endregion
	
	#region [Property]
	public static bool IsShowing
	{
		get { return LogoLocalization.Inst.panel.gameObject.activeSelf; }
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
	public static void Show(bool b)
	{
		LogoLocalization.Inst.panel.gameObject.SetActive(b);
	}

	public static void SetI18n(Config.I18n i18n)
	{
		Config.i18n = i18n;
		// Stored as the enum's int under the "i18n" key, so the enum's numeric values must stay
		// stable.
		PlayerPrefs.SetInt("i18n", (int)i18n);
	}

	#region [Action UI events]
	#region [Action On Click]
	/// <summary>
	/// Raises the click zhtw button event.
	/// </summary>
	public void OnClick_ZhtwButton()
	{
		LogoLocalization.SetI18n(Config.I18n.zhtw);
		Application.LoadLevel("LogoScene");
	}

	/// <summary>
	/// Raises the click zhcn button event.
	/// </summary>
	public void OnClick_ZhcnButton()
	{
		LogoLocalization.SetI18n(Config.I18n.zhcn);
		Application.LoadLevel("LogoScene");
	}
	#endregion
	#endregion
	#endregion

}
