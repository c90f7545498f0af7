// Stand-in for FingerGestures: the gesture manager; there is no touch input, so no finger ever reaches it.
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
    public delegate bool GlobalTouchFilterDelegate(int fingerIndex, Vector2 position);

    public static GlobalTouchFilterDelegate GlobalTouchFilter;

    public class Finger
    {
        public Vector2 DeltaPosition { get; set; }
    }
}
