/*
 * Shows and hides a loading pane through the static instance set in Awake, so calling Open or
 * Close with no live window throws a NullReferenceException.
 */
using UnityEngine;

public class LogoLoadingWindow : MonoBehaviour
{
	#region [Static editor]
	protected static LogoLoadingWindow Inst;
	#endregion

	#region [Editor]
	public GameObject pane;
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
	public static void Open()
	{
		Inst.pane.SetActive(true);
	}

	public static void Close()
	{
		Inst.pane.SetActive(false);
	}
	#endregion
}
