using UnityEngine;

/// <summary>
/// The camera behind the UI, which draws the scene's models; the UI finds it through Inst.
/// </summary>
public class CameraBack : MonoBehaviour
{
	public static CameraBack Inst { get; private set; }

	private void Awake()
	{
		Inst = this;
	}
}
