using System.Collections;
using UnityEngine;

/// <summary>
/// The battle camera: it follows the hero it is moving with, from behind and above.
/// </summary>
public class CameraManager : MonoBehaviour
{
	static readonly Vector3 FOLLOW_OFFSET = new Vector3(0f, 8f, -10f);

	public Camera mainCamera;

	Hero movingTarget;

	void Awake()
	{
		GameObject cameraObject = new GameObject("MainCamera");
		cameraObject.transform.parent = transform;
		cameraObject.tag = "MainCamera";
		mainCamera = cameraObject.AddComponent<Camera>();
	}

	void LateUpdate()
	{
		if (movingTarget != null)
			mainCamera.transform.position = movingTarget.transform.position + FOLLOW_OFFSET;
	}

	public void EnableMainCamera(bool isOn)
	{
		mainCamera.enabled = isOn;
	}

	public void EnableMoving(Hero hero)
	{
		movingTarget = hero;
	}

	/// <summary>
	/// Moves the target to the main camera's place over the seconds.
	/// </summary>
	public IEnumerator MoveTargetToMainCameraPos(Transform target, float seconds)
	{
		Vector3 from = target.position;
		for (float t = 0f; t < seconds; t += Time.deltaTime)
		{
			target.position = Vector3.Lerp(from, mainCamera.transform.position, t / seconds);
			yield return null;
		}
		target.position = mainCamera.transform.position;
	}

	/// <summary>
	/// Leaves following and looks at the target from the follow offset.
	/// </summary>
	public IEnumerator MoveTargetToCenter(Transform target)
	{
		movingTarget = null;
		mainCamera.transform.position = target.position + FOLLOW_OFFSET;
		yield return null;
	}
}
