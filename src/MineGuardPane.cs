/*
 * Shows the player's first mine, reloaded from the server. ShowMine waits for all mine data, then
 * fills the guarder slots, the name and the mining end time. Each action button runs its server
 * request through Refresh, which waits for the request and then reloads the page, so the labels
 * follow the server's state. The place, mining and reward buttons do nothing until a mine has been
 * loaded.
 */
using System.Collections;
using System.Linq;
using Packet;
using UnityEngine;

/// <summary>
/// The page of the player's treasure pit: its name, its guarders at its two places (a place's
/// button opens the guard team page for it), its mining and its reward once mined.
/// </summary>
public class MineGuardPane : MonoBehaviour
{
	public UILabel mineName;
	public UILabel mineState;
	public MineGuarderObject[] guarders;

	private Mine mine;

	private IMineService mineService
	{
		get { return TeldatiaModuleManager.dataModule.mineService; }
	}

	public void SetMine()
	{
		StartCoroutine(ShowMine());
	}

	IEnumerator ShowMine()
	{
		yield return StartCoroutine(mineService.GetAllMineData());
		// Only the first mine in the list is shown. With no mines this is null, and the labels say
		// so.
		mine = mineService.GetMineListData().FirstOrDefault();
		MineExplorePane.ShowGuarders(guarders, mine);
		if (mine == null)
		{
			GUIModule.SetupText(mineName, Constants.MineGameText.MINE_NOT_FOUND);
			GUIModule.SetupText(mineState, string.Empty);
			yield break;
		}
		GUIModule.SetupText(mineName, string.Format(Constants.MineGameText.MINE_GUARDER_NAME, mine.ownerName, mine.id));
		// State 0 leaves the time blank. Any other state shows the end time in local time as
		// 24-hour HH:mm, such as 14:05.
		GUIModule.SetupText(mineState, mine.state == 0 ? string.Empty : TeldatiaModuleManager.timeModule.ConvertToLocalTime(mine.endTime).ToString("HH:mm"));
	}

	public void OnGuardLeftClick()
	{
		OnGuardClick(0);
	}

	public void OnGuardRightClick()
	{
		OnGuardClick(1);
	}

	void OnGuardClick(int locate)
	{
		if (mine != null)
		{
			MineSystem.ChangePageToGuardTeamPane(mine, locate);
		}
	}

	public void OnMiningClick()
	{
		if (mine != null)
		{
			StartCoroutine(Refresh(mineService.StartMining(mine.id)));
		}
	}

	public void OnRewardClick()
	{
		if (mine != null)
		{
			// The reward callback is empty; the reload that follows the request is what shows the
			// new state.
			StartCoroutine(Refresh(mineService.GetMineReward(mine.id, reward => { })));
		}
	}

	IEnumerator Refresh(IEnumerator request)
	{
		yield return StartCoroutine(request);
		yield return StartCoroutine(ShowMine());
	}

	public void OnBackClick()
	{
		MineSystem.ChangePageToMenu();
	}
}
