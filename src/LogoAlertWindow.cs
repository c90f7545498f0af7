using UnityEngine;

/// <summary>
/// The logo scene's alert: a message and a confirm button that closes it.
/// </summary>
public class LogoAlertWindow : MonoBehaviour
{
	protected static LogoAlertWindow Inst;

	[SerializeField]
	GameObject panel;

	[SerializeField]
	UILabel messageLabel;

	string url;

	public static bool IsOpening
	{
		get { return Inst.panel.activeSelf; }
	}

	void Awake()
	{
		Inst = this;
	}

	void OnDestroy()
	{
		Inst = null;
	}

	public static void Open(string message)
	{
		Inst.panel.SetActive(true);
		Inst.messageLabel.text = message;
		Inst.url = null;
	}

	public static void OpenBindError(string message)
	{
		Open(message);
	}

	/// <summary>
	/// The version's message; confirming it opens the page of the new version.
	/// </summary>
	public static void Redirect(VersionInfo versionInfo)
	{
		Open(versionInfo.msg);
		Inst.url = versionInfo.url;
	}

	public void OnClick_Confirm()
	{
		panel.SetActive(false);
		if (!string.IsNullOrEmpty(url))
		{
			Application.OpenURL(url);
		}
	}
}
