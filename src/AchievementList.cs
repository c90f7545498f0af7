using System.Linq;
using Packet;
using UnityEngine;

/// <summary>
/// A row of AchievementView's list: the achievement's title, progress and reward, with the button
/// its state allows: go to its system while unfinished, take the reward once finished.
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

	AchievementData achievementNow;
	VIPAchievementData vipData;
	int system = -1;

	protected override void SetItem(object data)
	{
		vipData = data as VIPAchievementData;
		achievementNow = vipData != null ? vipData.AchievementData : data as AchievementData;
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
		if (vipData != null)
		{
			VipDailyRewardData vipReward = vipData.Type == 0 ? TeldatiaModuleManager.dataModule.LoadSourceData<VipDailyRewardData>().FirstOrDefault(x => x.id == achievementNow.id) : null;
			MonthlyCardDailyRewardData monthReward = vipData.Type == 1 ? TeldatiaModuleManager.dataModule.LoadSourceData<MonthlyCardDailyRewardData>().FirstOrDefault(x => x.id == achievementNow.id) : null;
			titleText = vipReward != null ? vipReward.title : monthReward != null ? monthReward.title : string.Empty;
			bonus = vipReward != null ? vipReward.bonus_1 : monthReward != null ? monthReward.bonus_1 : null;
			bonusAmount = vipReward != null ? vipReward.bonusAmount_1 : monthReward != null ? monthReward.bonusAmount_1 : 0;
		}
		else if (mainView.AchievementType == 1)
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

		title.text = string.IsNullOrEmpty(content) || vipData != null ? titleText : titleText + " " + string.Format(content, targetCount);
		progress.text = vipData != null ? string.Empty : achievementNow.progress + "/" + targetCount;
		itemCount.text = bonusAmount.ToString();
		if (bonus != null && !string.IsNullOrEmpty(bonus.spriteName))
		{
			mainView.SetIcon(bonus.spriteName, itemIcon);
		}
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
