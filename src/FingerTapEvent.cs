using System;
using UnityEngine;

/// <summary>
/// Passes a tap on this object (a 3D building or monster of a scene) to its handler.
/// </summary>
public class FingerTapEvent : MonoBehaviour
{
	public Action<GameObject> onClick;

	void OnClick()
	{
		if (onClick != null)
			onClick(gameObject);
	}
}
