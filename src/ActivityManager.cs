/*
 * Holds the activity list and the player's progress from the server, and keeps the activity hint
 * in activityService in step with whether any reward is waiting. The list request always calls
 * back, even on error, and keeps the old lists in that case. The reward request updates the bag
 * and the detail locally, then refreshes ActivityView if it is open.
 */
using System;
using System.Collections.Generic;
using Packet;
using UnityEngine;

/// <summary>
/// Asks the server for the activities with the player's progress in each, and for the rewards of
/// their finished sub-achievements.
/// </summary>
public class ActivityManager : MonoBehaviour
{
	public static ActivityManager Instance { get; private set; }

	public List<ActivityAchievementData> ActivityDataList { get; private set; }

	public List<PlayerActivityAchievementData> PlayerActivityList { get; private set; }

	void Awake()
	{
		// Both lists start empty, so readers never see null before the first answer.
		Instance = this;
		ActivityDataList = new List<ActivityAchievementData>();
		PlayerActivityList = new List<PlayerActivityAchievementData>();
	}

	void OnDestroy()
	{
		if (Instance == this)
			Instance = null;
	}

	public void SendAskActivityListPacket(Action endFunc)
	{
		View.SendPacketToServer<ActivityListPacketRes>(new ActivityListPacket(), resPacket =>
		{
			if (resPacket.errorCode == 0)
			{
				ActivityDataList = resPacket.activities;
				PlayerActivityList = resPacket.playerActivities;
				TeldatiaModuleManager.dataModule.activityService.SetActivityHint(HasReward());
			}
			endFunc();
		}, true);
	}

	/// <summary>
	/// The reward goes to the bag and the sub-achievement is marked taken.
	/// </summary>
	public void SendAskActivityRewardPacket(ActivityAchievementData activity, PlayerActivityAchievementDetail detail)
	{
		ActivityRewardPacket packet = new ActivityRewardPacket() { activityId = activity.id, detailId = detail.id };
		View.SendPacketToServer<ActivityRewardPacketRes>(packet, resPacket =>
		{
			LoadingAnimation.Close();
			if (resPacket.errorCode == 0)
			{
				TeldatiaModuleManager.dataModule.bagService.AddAcquisition(resPacket.items);
				// The detail is marked taken locally, without asking for the list again.
				detail.type = 2;
				TeldatiaModuleManager.dataModule.activityService.SetActivityHint(HasReward());
			}
			else
			{
				MessageWindow.OpenServerError(resPacket.errorCode);
			}
			// The view is refreshed on success and on error alike.
			if (ActivityView.Instance != null)
			{
				ActivityView.Instance.UpdateDetails();
			}
		});
	}

	bool HasReward()
	{
		return ActivityService.HasReward(PlayerActivityList);
	}
}
