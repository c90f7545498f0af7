/*
 * Shows an inline web view from an Android plugin, fitted over an NGUI widget's screen rectangle.
 * Awake subscribes to the plugin's text-to-speech init events and starts that init. ShowWebPage
 * returns false until the success event has set isInitSuccess. The widget overload turns the
 * panel's corners into screen pixels divided by the scaled density, then passes a top-origin
 * rectangle to the plain overload, which opens the view and keeps the close callback for
 * WebPageCancelledEvent.
 */
using UnityEngine;
using System; 

public class EtceteraModule : TeldatiaModule, IEtceteraModule
 {
	bool isInitSuccess;
	
	private Action webCloseEvent;
	public Camera MainCamera;

	void Awake()
	{
		isInitSuccess = false;
        Prime31.EtceteraAndroidManager.ttsInitializedEvent += InitializeSuccessEvent;
		Prime31.EtceteraAndroidManager.ttsFailedToInitializeEvent += InitializeFailedEvent;
        Prime31.EtceteraAndroid.initTTS();
    }
 
    void OnDestroy()
    {	
        // The manager's events are static, so the handlers must be removed here or they keep
        // pointing at this destroyed component.
        Prime31.EtceteraAndroidManager.ttsInitializedEvent -= InitializeSuccessEvent;
		Prime31.EtceteraAndroidManager.ttsFailedToInitializeEvent -= InitializeFailedEvent;
    } 	
	
	public void InitializeSuccessEvent()
	{
		isInitSuccess = true;
	}
	
	public void InitializeFailedEvent()
	{
		isInitSuccess = false;
	}
	
	public bool ShowWebPage(string url, GameObject panel, Action closeCallback, Camera useCamera)
	{
		float dpi = 1f;
		if (!isInitSuccess)
		{
			return false;
		}
		
		dpi = GetAndroidDPI();		

		if (useCamera == null)
		{
			useCamera = FindObjectOfType(typeof(Camera)) as Camera;
		}
		else
		{
			MainCamera = useCamera;
		}
		Vector3[] corners = panel.GetComponent<UIWidget>().worldCorners;
		// NGUI worldCorners run bottom-left, top-left, top-right, bottom-right, so indexes 1 and 3
		// are top-left and bottom-right; y is flipped because screen y grows upward. Example with
		// dpi 2, Screen.height 1000, top-left (100, 900), bottom-right (500, 300): x 50, y 50,
		// width 200, height 300.
		Vector3 LeftTopPos = MainCamera.WorldToScreenPoint(corners[1]); 
        Vector3 RightDownPos = MainCamera.WorldToScreenPoint(corners[3]);
        int x = (int)(LeftTopPos.x / dpi);
		int y = (int)((Screen.height - LeftTopPos.y) / dpi);
		
		int width = (int)((RightDownPos.x - LeftTopPos.x) / dpi);
		int height = -(int)((RightDownPos.y - LeftTopPos.y) / dpi);
		
		return ShowWebPage(url, x, y, width, height, closeCallback);
	}
	
	public bool ShowWebPage(string url, int x, int y, int width, int height, Action closeCallback)
	{
		showWebPageHere(url, x, y, width, height);

		// A null callback leaves any earlier stored callback in place.
		if (closeCallback != null)
		{
			webCloseEvent = closeCallback;
		}
		return true;
	}
 
	#region platform function
 	private void showWebPageHere(string url, int x, int y, int width, int height)
	{
		Prime31.EtceteraAndroid.inlineWebViewShow(url, x, y, width, height);
	}
	
	public void CloseWebPage()
	{
		Prime31.EtceteraAndroid.inlineWebViewClose();
	}
	
	public void WebPageCancelledEvent()
	{
		// Each stored callback fires at most once, then is cleared.
		if (webCloseEvent != null)
		{
			webCloseEvent();
			webCloseEvent = null;
		}
	}
	
	private int GetAndroidDPI()
	// http://stackoverflow.com/questions/6081806/get-screen-dpi-using-java-jni-unity3d-android
	{ 
		if (Application.platform != RuntimePlatform.Android)
			return 1;
		
		using (AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaClass metricsClass = new AndroidJavaClass("android.util.DisplayMetrics"))
		using (AndroidJavaObject metrics = new AndroidJavaObject("android.util.DisplayMetrics"))
		using (AndroidJavaObject activity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
		using (AndroidJavaObject windowManager = activity.Call<AndroidJavaObject>("getWindowManager"))
		using (AndroidJavaObject display = windowManager.Call<AndroidJavaObject>("getDefaultDisplay"))
		{
			display.Call("getMetrics", metrics);
 
			float sdpi = metrics.Get<float>("scaledDensity");
		
			// Truncates scaledDensity and floors it at 1, e.g. 2.625 gives 2 and 0.75 gives 1.
			return Math.Max(1, (int)sdpi);
		}
	}
	#endregion
}	
