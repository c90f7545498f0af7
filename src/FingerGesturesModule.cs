using System.Collections;
using UnityEngine;
using System.Linq;

public class FingerGesturesModule : TeldatiaModule
{
	public ScreenRaycaster screenRaycaster;
	public TapRecognizer tapRecognizer1;
	public TapRecognizer tapRecognizer2;
	public FingerMotionDetector fingerMotionDetector;
	public FingerDownDetector fingerDownDetector;
	public FingerUpDetector fingerUpDetector;
	public FingerGestures fingerGestures;
	public PointCloudRegognizer pointCloudRegognizer;
	public PinchRecognizer pinchRecognizer;
	public SwipeRecognizer swipeRecognizer;
	public LongPressRecognizer longPressRecognizer;

	/// <summary>
	/// The module's object carries the gesture components that Start looks up.
	/// </summary>
	public override IEnumerator Initialize()
	{
		gameObject.AddComponent<FingerGestures>();
		gameObject.AddComponent<ScreenRaycaster>();
		gameObject.AddComponent<TapRecognizer>().RequiredTaps = 1;
		gameObject.AddComponent<TapRecognizer>().RequiredTaps = 2;
		gameObject.AddComponent<FingerMotionDetector>();
		gameObject.AddComponent<FingerDownDetector>();
		gameObject.AddComponent<FingerUpDetector>();
		gameObject.AddComponent<PointCloudRegognizer>();
		gameObject.AddComponent<PinchRecognizer>();
		gameObject.AddComponent<SwipeRecognizer>();
		gameObject.AddComponent<LongPressRecognizer>();
		yield break;
	}

	private void Start()
	{
		fingerGestures = base.gameObject.GetComponent<FingerGestures>();
		screenRaycaster = base.gameObject.GetComponent<ScreenRaycaster>();
		// The two tap recognizers are told apart by RequiredTaps. Either field stays null if no
		// recognizer has that count, like any missing component above.
		tapRecognizer1 = base.gameObject.GetComponents<TapRecognizer>().FirstOrDefault(x => x.RequiredTaps == 1);
		tapRecognizer2 = base.gameObject.GetComponents<TapRecognizer>().FirstOrDefault(x => x.RequiredTaps == 2);
		fingerMotionDetector = base.gameObject.GetComponent<FingerMotionDetector>();
		fingerDownDetector = base.gameObject.GetComponent<FingerDownDetector>();
		fingerUpDetector = base.gameObject.GetComponent<FingerUpDetector>();
		pointCloudRegognizer = base.gameObject.GetComponent<PointCloudRegognizer>();
		pinchRecognizer = base.gameObject.GetComponent<PinchRecognizer>();
		swipeRecognizer = base.gameObject.GetComponent<SwipeRecognizer>();
		longPressRecognizer = base.gameObject.GetComponent<LongPressRecognizer>();

		// Setup a filter delegate which will be invoked when a finger touches the screen 
		FingerGestures.GlobalTouchFilter = ShouldProcessTouch;

	}

	/// <summary>
	/// (UGUI & NGUI) 只有呼叫此方法才能使用Debug
	/// </summary>
	/// <param name="camera"></param>
	public void Set3DCamera(Camera camera)
	{
		if(camera == null)
		{
			return;
		}
		// Replaces only the first raycast camera; an empty Cameras array throws.
		base.GetComponent<ScreenRaycaster>().Cameras[0] = camera;
	}

	// This method will be called whenever a finger hits the screen to filter out which ones should be allowed to be processed
	private bool ShouldProcessTouch(int fingerIndex, Vector2 position)
	{
		// Reject any finger that is over a collider
		Ray ray = Camera.main.ScreenPointToRay(position);
		// Any collider on the Camera.main ray rejects the touch, so gestures fire only over empty
		// space. Camera.main must exist at every touch.
		bool beDetect = Physics.Raycast(ray, Mathf.Infinity);
		return !beDetect;
	}
}
