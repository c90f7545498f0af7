// Stand-in for FingerGestures: FingerMotionEvent, sent while a finger moves.
using UnityEngine;

public enum FingerMotionPhase
{
    None,
    Started,
    Updated,
    Ended,
}

public class FingerMotionEvent
{
    public FingerMotionPhase Phase { get; set; }
    public FingerGestures.Finger Finger { get; set; }
    public Vector2 Position { get; set; }
}
