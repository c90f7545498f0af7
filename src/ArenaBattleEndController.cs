using UnityEngine;

/// <summary>
/// The end of an arena fight on its result page: the win or loss banner, then the record the
/// arena answers with (the wins, the streak and the points before and after), and a tap anywhere
/// (the page's ClickCollider) to go back to the arena.
/// </summary>
public class ArenaBattleEndController : MonoBehaviour
{
	public GameObject victory;
	public GameObject lose;

	public void ShowVictoryMessage()
	{
		victory.SetActive(true);
	}

	public void ShowLoseMessage()
	{
		lose.SetActive(true);
	}

	public void ShowRecord(ArenaBattleResult page)
	{
		IArenaService arenaService = TeldatiaModuleManager.dataModule.arenaService;
		GUIModule.SetupText(page.WinCount, arenaService.WinCount.ToString());
		GUIModule.SetupText(page.WinContinue, arenaService.ContinueWinCount.ToString());
		int change = arenaService.PvpPoint - arenaService.OldPvpPoint;
		GUIModule.SetupText(page.PTDivide, string.Format("{0} → {1} ({2}{3})", arenaService.OldPvpPoint, arenaService.PvpPoint, change >= 0 ? "+" : string.Empty, change));
		page.PlayerInfo.SetActive(true);
		page.ClickCollider.gameObject.SetActive(true);
	}
}
