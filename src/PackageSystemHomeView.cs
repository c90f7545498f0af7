using System;
using UnityEngine;

/// <summary>
/// The value packages' window (asset "PresentView"), opened on one type of package.
/// </summary>
public class PackageSystemHomeView : MonoBehaviour
{
	private Action closeFunc;

	/// <summary>
	/// Shows the packages of the type; closeFunc runs when the window is closed.
	/// </summary>
	public void SelectPackageSystemStatic(PackageSystemEnum.ePackageSystemType packageSystemType, Action closeFunc)
	{
		this.closeFunc = closeFunc;
		gameObject.SetActive(true);
	}

	public void OnCloseClick()
	{
		gameObject.SetActive(false);
		if (closeFunc != null)
			closeFunc();
	}
}
