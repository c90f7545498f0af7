/*
 * Fills one achievement row from its data and the view's current tab, and turns the row's buttons
 * into a reward request or a jump to another system. A VIP entry is handed to vipScrollItem and
 * the rest is skipped. Otherwise the row looks up its static definition by id in the lifelong or
 * the everyday table. It then shows the title, progress, reward and the one button that fits its
 * state.
 */
using System.Linq;
using Packet;
using UnityEngine;

/// <summary>
/// A row of AchievementView's list: the achievement's title, progress and reward, with the button
/// its state allows: go to its system while unfinished, take the reward once finished. A row of the
/// VIP tab shows through its VIPScrollItem.
/// </summary>
public class AchievementList : TeldatiaWrapItem
{
	public AchievementView mainView;

	public UILabel title;
	public UILabel progress;
	public UITexture itemIcon;
	public UILabel itemCount;
	public GameObject buttenGoto;
	public GameObject buttenReceive;
	public GameObject finished;

	[SerializeField]
	private VIPScrollItem vipScrollItem;

	AchievementData achievementNow;
	VIPAchievementData vipData;
	/// <summary>
	/// Jump target taken from the table row. It is reset to -1 on each SetItem so a reused row
	/// never keeps an earlier target, and -1 makes OnJumpSystem do nothing.
	/// </summary>
	int system = -1;

	protected override void SetItem(object data)
	{
		vipData = data as VIPAchievementData;
		if (vipData != null)
		{
			achievementNow = vipData.AchievementData;
			vipScrollItem.AchView = mainView;
			vipScrollItem.SetItem(vipData);
			return;
		}
		achievementNow = data as AchievementData;
		// Data of neither type hides the row.
		if (achievementNow == null)
		{
			gameObject.SetActive(false);
			return;
		}
		gameObject.SetActive(true);

		string titleText = string.Empty;
		string content = "{0}";
		int targetCount = 0;
		ItemData bonus = null;
		int bonusAmount = 0;
		system = -1;
		// AchievementType 1 reads the lifelong table and any other value reads the everyday table.
		// With no matching row the defaults stay: an empty title, content "{0}" and a target of 0.
		if (mainView.AchievementType == 1)
		{
			AchievementLifelongData row = TeldatiaModuleManager.dataModule.LoadSourceData<AchievementLifelongData>().FirstOrDefault(x => x.id == achievementNow.id);
			if (row != null)
			{
				titleText = row.title;
				content = row.content;
				targetCount = row.targetCount;
				bonus = row.bonus;
				bonusAmount = row.bonusAmount;
				system = row.system;
			}
		}
		else
		{
			AchievementEveryDayData row = TeldatiaModuleManager.dataModule.LoadSourceData<AchievementEveryDayData>().FirstOrDefault(x => x.id == achievementNow.id);
			if (row != null)
			{
				titleText = row.title;
				content = row.content;
				targetCount = row.targetCount;
				bonus = row.bonus;
				bonusAmount = row.bonusAmount;
				system = row.system;
			}
		}

		// Example: title "Hunter", content "Defeat {0}" and target 50 give "Hunter Defeat 50". An
		// empty content shows the title alone.
		title.text = string.IsNullOrEmpty(content) ? titleText : titleText + " " + string.Format(content, targetCount);
		progress.text = achievementNow.progress + "/" + targetCount;
		itemCount.text = bonusAmount.ToString();
		if (bonus != null && !string.IsNullOrEmpty(bonus.spriteName))
		{
			mainView.SetIcon(bonus.spriteName, itemIcon);
		}
		// Exactly one of the three shows for type 0, 1 or 2, and any other type shows none.
		buttenGoto.SetActive(achievementNow.type == 0);
		buttenReceive.SetActive(achievementNow.type == 1);
		finished.SetActive(achievementNow.type == 2);
	}

	/// <summary>
	/// Only a finished achievement whose reward is waiting sends the request.
	/// </summary>
	public void AskAchievementReward()
	{
		if (achievementNow == null || achievementNow.type != 1)
			return;
		LoadingAnimation.Open(LoadingAnimationType.NoMask);
		if (vipData != null)
			AchievementManager.Instance.SendAskVIPRewardPacket(vipData);
		else
			AchievementManager.Instance.SendAskAchievementRewardPacket(achievementNow);
	}

	public void OnJumpSystem()
	{
		if (system >= 0)
		{
			TeldatiaModuleManager.dataModule.systemIdService.AchievementCanChangeView(system);
		}
	}
}
