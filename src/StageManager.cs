using UnityEngine;

/// <summary>
/// The battle stage: the player's hero and the friend's hero.
/// </summary>
public class StageManager : MonoBehaviour
{
	public Hero thisHero;
	public Hero friendHero;
}
