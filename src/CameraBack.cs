using UnityEngine;

/// <summary>
/// The camera behind the UI that shows the Live2D characters.
/// </summary>
public class CameraBack : MonoBehaviour
{
	public static CameraBack Inst { get; private set; }

	void Awake()
	{
		Inst = this;
	}
}
