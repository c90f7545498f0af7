using UnityEngine;

/// <summary>
/// The battle's damage numbers, projected through the battle's 3D camera, or through a show's
/// camera while one runs.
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
