using UnityEngine;

/// <summary>
/// Marks the root of the fight's scene on the arena's result page.
/// </summary>
public class ArenaResultSceneRoot : MonoBehaviour
{
}
