// Stand-in for FingerGestures: the gesture recognizers; with no input they never fire.
using UnityEngine;

public class GestureRecognizer : MonoBehaviour
{
    public GameObject EventMessageTarget;
}

public class TapRecognizer : GestureRecognizer
{
    public int RequiredTaps = 1;
}

public class SwipeRecognizer : GestureRecognizer
{
}

public class LongPressRecognizer : GestureRecognizer
{
}

public class PinchRecognizer : GestureRecognizer
{
}

public class PointCloudRegognizer : GestureRecognizer
{
}

public enum ContinuousGesturePhase
{
    None,
    Started,
    Updated,
    Ended,
}

public class PinchGesture
{
    public ContinuousGesturePhase Phase { get; set; }
    public float Delta { get; set; }
}

public class DragGesture
{
}
