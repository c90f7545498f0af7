using UnityEngine;

/// <summary>
/// The three star treasure chest of the battle report.
/// </summary>
public class TreasureController : MonoBehaviour
{
}
