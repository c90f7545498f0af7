using UnityEngine;

/// <summary>
/// Base of the receivers of an animation's events.
/// </summary>
public class IAnimationEvent : MonoBehaviour
{
}
