using UnityEngine;

/// <summary>
/// The battle camera.
/// </summary>
public class CameraManager : MonoBehaviour
{
}
