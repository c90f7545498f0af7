using UnityEngine;

/// <summary>
/// Marks a button that the tutorial reaches at the given progress and player level.
/// </summary>
public class TutorialMark : MonoBehaviour
{
	public int progress;
	public int lv;
}
