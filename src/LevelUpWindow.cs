using UnityEngine;

/// <summary>
/// The window of the player's level up on the battle report.
/// </summary>
public class LevelUpWindow : MonoBehaviour
{
}
