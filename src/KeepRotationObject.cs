/*
 * Turns the object about its own up axis by rotationSpeed degrees per second, scaled by frame
 * time, while isRotating is set.
 */
using UnityEngine;

public class KeepRotationObject : MonoBehaviour
{
	[Tooltip("是否開始旋轉")]
	public bool isRotating;
	
	[Tooltip("順時針每秒轉多少度")]
	public float rotationSpeed;
	
	void Update()
	{
		if (isRotating)
		{
			transform.Rotate(Vector3.up, rotationSpeed * Time.deltaTime);
		}
	}
}
