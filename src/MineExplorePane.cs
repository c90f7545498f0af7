using System.Collections;
using System.Linq;
using Packet;
using UnityEngine;

/// <summary>
/// The page of the pit found to rob: its owner's name and its guarders, with their HP. Exploring,
/// for money, finds another; a place's rob button opens the rob team page for it, and a pit with no
/// guarder standing is robbed at once.
/// </summary>
public class MineExplorePane : MonoBehaviour
{
	public UILabel mineName;
	public MineGuarderObject[] guarders;

	private IMineService mineService
	{
		get { return TeldatiaModuleManager.dataModule.mineService; }
	}

	public void SetMine()
	{
		StartCoroutine(Show(mineService.GetRobMineData()));
	}

	IEnumerator Show(IEnumerator request)
	{
		yield return StartCoroutine(request);
		Mine mine = mineService.GetRobMine();
		GUIModule.SetupText(mineName, mine == null ? Constants.MineGameText.MINE_NOT_FOUND : string.Format(Constants.MineGameText.MINE_GUARDER_NAME, mine.ownerName, mine.id));
		ShowGuarders(guarders, mine);
	}

	/// <summary>
	/// Each place shows the pit's guarder standing there, if any.
	/// </summary>
	internal static void ShowGuarders(MineGuarderObject[] guarders, Mine mine)
	{
		for (int i = 0; i < guarders.Length; i++)
		{
			GuarderInfo guarder = mine == null ? null : mine.guarders.FirstOrDefault(x => x.locate == i);
			guarders[i].gameObject.SetActive(guarder != null);
			if (guarder != null)
			{
				guarders[i].SetPartner(guarder.partner, guarder.hp);
			}
		}
	}

	public void OnExploreClick()
	{
		if (mineService.IsExploreEnoughCost())
		{
			StartCoroutine(Show(mineService.StartExplore()));
		}
		else
		{
			FloatingMessage.OpenByResources(Constants.MineGameText.MINE_EXPLORE_FAILED);
		}
	}

	public void OnRobLeftClick()
	{
		OnRobClick(0);
	}

	public void OnRobRightClick()
	{
		OnRobClick(1);
	}

	void OnRobClick(int locate)
	{
		Mine mine = mineService.GetRobMine();
		if (mine != null && mine.guarders.Any(x => x.locate == locate))
		{
			MineSystem.ChangePageToExploreTeamPane(mine, locate);
		}
	}

	/// <summary>
	/// A pit with no guarder standing gives its share without a battle.
	/// </summary>
	public void OnFreeRobClick()
	{
		if (mineService.IsRobFree())
		{
			StartCoroutine(Show(mineService.FreeRobBattle()));
		}
	}

	public void OnBackClick()
	{
		MineSystem.ChangePageToMenu();
	}
}
