// Stand-in for FingerGestures: ScreenRaycaster, the cameras gestures look through.
using UnityEngine;

public class ScreenRaycaster : MonoBehaviour
{
    public Camera[] Cameras = new Camera[1];
}
