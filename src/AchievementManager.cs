using System;
using System.Collections.Generic;
using Packet;
using UnityEngine;

/// <summary>
/// Asks the server for the achievement lists and rewards of the achievement view.
/// </summary>
public class AchievementManager : MonoBehaviour
{
	public static AchievementManager Instance { get; private set; }

	public List<AchievementData> AchievementList { get; private set; }

	public int achievementCount;

	private void Awake()
	{
		Instance = this;
	}

	public void SendAskAchievementListPacket(int achievementType)
	{
		throw new NotImplementedException();
	}

	public void SendAskVIPListPacket(Action<List<AchievementData>, List<AchievementData>> responseEvent)
	{
		throw new NotImplementedException();
	}

	public void SendAskVIPRewardPacket(VIPAchievementData vipData)
	{
		throw new NotImplementedException();
	}
}
