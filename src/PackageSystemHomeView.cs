using System;
using UnityEngine;

/// <summary>
/// The value packages' window (asset "PresentView"), opened on one type of package.
/// </summary>
public class PackageSystemHomeView : MonoBehaviour
{
	private Action closeFunc;

	/// <summary>
	/// Opens the window on the type of package (a blank page: the packages and their purchase go
	/// through the package system service); closeFunc runs when the window is closed.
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
