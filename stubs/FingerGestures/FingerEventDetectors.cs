// Stand-in for FingerGestures: the finger event detectors; with no input they never fire.
using UnityEngine;

public class FingerEventDetector : MonoBehaviour
{
    public GameObject MessageTarget;
}

public class FingerDownDetector : FingerEventDetector
{
}

public class FingerUpDetector : FingerEventDetector
{
}

public class FingerMotionDetector : FingerEventDetector
{
}
