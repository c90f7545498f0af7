using System;
using System.Collections.Generic;
using System.Linq;
using Packet;
using UnityEngine;

/// <summary>
/// Asks the server for the achievement lists of AchievementView's tabs and for their rewards. A
/// list is kept with the rewards waiting first, then the unfinished, then the ones taken. The list
/// is kept in a static field, so every manager of the view reads the same one.
/// </summary>
public class AchievementManager : MonoBehaviour
{
	private static List<AchievementData> achievementList = new List<AchievementData>();
	private static int count = 1;

	public static AchievementManager Instance { get; private set; }

	public List<AchievementData> AchievementList
	{
		get { return achievementList; }
	}

	/// <summary>
	/// The every-day achievement the view features: the first of the every-day list.
	/// </summary>
	public AchievementData challengeItem { get; private set; }

	/// <summary>
	/// 1 until the list's opening animation has played once.
	/// </summary>
	public int achievementCount
	{
		get { return count; }
		set { count = value; }
	}

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
			Instance = null;
	}

	public void SendAskAchievementListPacket(int type)
	{
		AchievementListPacket packet = new AchievementListPacket() { type = type };
		View.SendPacketToServer<AchievementListPacketRes>(packet, resPacket =>
		{
			if (resPacket.errorCode == 0)
			{
				achievementList = resPacket.achievements.OrderBy(x => x.type == 1 ? 0 : x.type == 0 ? 1 : 2).ToList();
				if (type == 0)
				{
					challengeItem = achievementList.FirstOrDefault();
				}
			}
			if (AchievementView.Instance != null)
			{
				AchievementView.Instance.OnAskAchievementPacketRes();
			}
		});
	}

	/// <summary>
	/// The VIP daily rewards and the monthly card rewards, handed on together.
	/// </summary>
	public void SendAskVIPListPacket(Action<List<AchievementData>, List<AchievementData>> callback)
	{
		AchievementListPacket packet = new AchievementListPacket() { type = 3 };
		View.SendPacketToServer<AchievementListPacketRes>(packet, resPacket => callback(resPacket.achievements, resPacket.monthCards));
	}

	/// <summary>
	/// The reward of a finished achievement of the tab shown goes to the bag, and the list comes
	/// again.
	/// </summary>
	public void SendAskAchievementRewardPacket(AchievementData achievement)
	{
		int type = AchievementView.Instance.AchievementType;
		SendReward(type, achievement.id, () => SendAskAchievementListPacket(type));
	}

	/// <summary>
	/// Type 3 asks for a VIP daily reward, 4 for a monthly card reward.
	/// </summary>
	public void SendAskVIPRewardPacket(VIPAchievementData vipData)
	{
		SendReward(3 + vipData.Type, vipData.AchievementData.id, () => AchievementView.Instance.SendAskVIPPacket(true));
	}

	void SendReward(int type, long id, Action refresh)
	{
		AchievementRewardPacket packet = new AchievementRewardPacket() { type = type, id = id };
		View.SendPacketToServer<AchievementRewardPacketRes>(packet, resPacket =>
		{
			if (resPacket.errorCode == 0)
			{
				TeldatiaModuleManager.dataModule.bagService.AddAcquisition(resPacket.items);
				TeldatiaModuleManager.dataModule.achievementService.SetAchievementState(type);
			}
			else
			{
				LoadingAnimation.Close();
				MessageWindow.OpenServerError(resPacket.errorCode);
			}
			refresh();
			if (AchievementView.Instance != null)
			{
				AchievementView.Instance.UpdateTitleBar();
			}
		});
	}
}
