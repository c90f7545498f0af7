using UnityEngine;

/// <summary>
/// On a show's camera: while cutting, what stands between the camera and the hit target is cut
/// away. Nothing is drawn here, so there is nothing to cut.
/// </summary>
public class RaycastCutOff : MonoBehaviour
{
	public GameObject hitTarget;

	public void StartCut()
	{
	}

	public void StopCut()
	{
	}
}
