using UnityEngine;

/// <summary>
/// The root of the endless battle's 3D scene: its camera and where the models start. It hands
/// itself to the endless battle's view, which keeps it as its background.
/// </summary>
public class InfiniteScene_Root : MonoBehaviour
{
	public Camera SceneCamera;
	public GameObject StartPos;

	void Awake()
	{
		if (InfiniteView.infiniteView != null)
		{
			InfiniteView.infiniteView.backgroundScene = gameObject;
		}
	}
}
