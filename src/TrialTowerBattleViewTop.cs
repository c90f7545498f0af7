using UnityEngine;

/// <summary>
/// The top of the trial tower battle's view: the clock, the VS show at the start and the banner
/// of the battle's end.
/// </summary>
public class TrialTowerBattleViewTop : MonoBehaviour
{
	public GameObject timeStatus;
	public GameObject vSEffect;
	public GameObject victory;
	public GameObject lose;

	public void ShowActiveVictory()
	{
		victory.SetActive(true);
	}

	public void ShowActiveLose()
	{
		lose.SetActive(true);
	}
}
