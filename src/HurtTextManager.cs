using UnityEngine;

/// <summary>
/// The battle's damage numbers. No renderer draws them here: Change3DCamera, the camera a show
/// hands over, changes nothing.
/// </summary>
public class HurtTextManager : MonoBehaviour
{
	public static HurtTextManager Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		Instance = null;
	}

	public void Change3DCamera(Camera camera)
	{
	}
}
