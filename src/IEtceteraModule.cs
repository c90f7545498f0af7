/*
 * Shows a web page sized either by a rectangle or by a panel, with a close callback.
 */
using System;
using UnityEngine;

public interface IEtceteraModule
{
	bool ShowWebPage(string url, int x, int y, int width, int height, Action closeCallback);

	bool ShowWebPage(string url, GameObject panel, Action closeCallback, Camera useCamera = null);

	void CloseWebPage();
}
