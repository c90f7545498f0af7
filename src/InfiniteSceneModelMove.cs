using UnityEngine;

/// <summary>
/// Runs the endless battle view's models forward through its scene, their names following them.
/// </summary>
public class InfiniteSceneModelMove : MonoBehaviour
{
	public float speed = 1f;

	void Update()
	{
		transform.position += Vector3.forward * speed * Time.deltaTime;
		if (InfiniteView.infiniteView != null)
		{
			InfiniteView.infiniteView.UpdateUITracking();
		}
	}
}
