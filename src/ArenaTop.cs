using System;
using UnityEngine;

/// <summary>
/// The arena's top page: the player's ranking, points, class and wins, the rivals to fight (a
/// RivalItem each), their refresh, free once its time has come, the classes' rewards and the
/// defend team's editor.
/// </summary>
public class ArenaTop : MonoBehaviour
{
	public UILabel rankLabel;
	public UILabel pointLabel;
	public UILabel winCountLabel;
	public UILabel continueWinLabel;
	public UILabel className;
	public UISprite classBadge;
	public UILabel refreshTimeLabel;
	public RivalItem[] rivalItems;
	public GameObject classBonusPage;

	private IArenaService arenaService
	{
		get { return TeldatiaModuleManager.dataModule.arenaService; }
	}

	public void ShowArenaTop()
	{
		gameObject.SetActive(true);
		arenaService.GetArenaInfo(res =>
		{
			GUIModule.SetupText(rankLabel, arenaService.NowRanking.ToString());
			GUIModule.SetupText(pointLabel, arenaService.PvpPoint.ToString());
			GUIModule.SetupText(continueWinLabel, arenaService.ContinueWinCount.ToString());
			ArenaClassScoreData classData = arenaService.GetNowClassData();
			GUIModule.SetupText(className, arenaService.GetBadgeNickname(arenaService.NowRanking, classData));
			GUIModule.SetSprite(classBadge, arenaService.GetBadgeSpriteName(arenaService.NowRanking, classData));
		});
		arenaService.GetSelfRecord(res => GUIModule.SetupText(winCountLabel, arenaService.WinCount.ToString()));
		arenaService.GetEnemyList(res => UpdateRivals());
	}

	void Update()
	{
		TimeSpan wait = arenaService.GetRefreshFreeWaitTime();
		GUIModule.SetupText(refreshTimeLabel, wait > TimeSpan.Zero ? string.Format("{0:00}:{1:00}", (int)wait.TotalMinutes, wait.Seconds) : string.Empty);
	}

	void UpdateRivals()
	{
		for (int i = 0; i < rivalItems.Length; i++)
		{
			rivalItems[i].UpdateData(i);
			rivalItems[i].gameObject.SetActive(arenaService.GetRivalInfo(i) != null);
		}
	}

	public void OnRefreshClick()
	{
		bool free = arenaService.GetRefreshFreeWaitTime() <= TimeSpan.Zero;
		Packet.ItemAmount cost = arenaService.GetRefreshNeedItem();
		// Short of the diamonds a paid refresh costs, the diamond store opens and nothing is sent.
		if (!free && TeldatiaModuleManager.dataModule.bagService.FindByItemId(cost.itemId).amount < cost.amount)
		{
			BuyDiamondWindow.OpenByResources(cost.amount);
			return;
		}
		arenaService.SendRefreshRivalList(free, res => UpdateRivals());
	}

	/// <summary>
	/// Shows or hides the page of the classes' rewards.
	/// </summary>
	public void OnClassBonusClick()
	{
		classBonusPage.SetActive(!classBonusPage.activeSelf);
	}

	public void OnDefendTeamClick()
	{
		ViewManager.Inst.ChangeView(Constants.ViewAssetID.TEAMUP_VIEW, NewBattleAdjustSystem.OpenBattleAdjustSystemType.ArenaDefend);
	}
}
