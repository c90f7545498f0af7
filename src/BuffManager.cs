using UnityEngine;

/// <summary>
/// Buffs of the battle's actors.
/// </summary>
public class BuffManager : MonoBehaviour
{
}
