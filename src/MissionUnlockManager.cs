using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// What the mission map has already shown the player: newly opened countries, mission lists and
/// the place of the main story tag. Each record is a flag in the player prefs under a
/// Constants.MissionPlayerPrefs key followed by the record's id.
/// </summary>
public static class MissionUnlockManager
{
	public static bool HasRecord(string key, long id)
	{
		return TeldatiaModuleManager.playerPrefsModule.GetBool(key + id);
	}

	public static void Record(string key, long id)
	{
		TeldatiaModuleManager.playerPrefsModule.SetBool(key + id, true);
	}

	/// <summary>
	/// Open countries the player has not been shown yet.
	/// </summary>
	static bool IsNewCountry(CountryData countryData)
	{
		return !TeldatiaModuleManager.dataModule.missionService.IsCountryLock(countryData.id)
			&& !HasRecord(Constants.MissionPlayerPrefs.IS_COUNTRY_OPEN, countryData.id);
	}

	/// <summary>
	/// Marks the countries of the kingdom that opened since the last visit as shown, and passes
	/// their ids to callback; null when there is none.
	/// </summary>
	public static void ShowKingdomMessage(long kingdomId, Action<long, List<long>> callback)
	{
		KingdomData kingdomData = TeldatiaModuleManager.dataModule.missionService.GetKingdomDataList().FirstOrDefault(x => x.id == kingdomId);
		List<long> newCountryIds = null;
		if (kingdomData != null && kingdomData.countryGroup != null)
		{
			newCountryIds = kingdomData.countryGroup.Where(IsNewCountry).Select(x => x.id).ToList();
			foreach (long countryId in newCountryIds)
			{
				Record(Constants.MissionPlayerPrefs.IS_COUNTRY_OPEN, countryId);
			}
			if (newCountryIds.Count <= 0)
			{
				newCountryIds = null;
			}
		}

		if (callback != null)
		{
			callback(kingdomId, newCountryIds);
		}
	}

	/// <summary>
	/// The player is in the country, so it no longer counts as new.
	/// </summary>
	public static void ShowCountryMessage(long countryId)
	{
		Record(Constants.MissionPlayerPrefs.IS_COUNTRY_OPEN, countryId);
	}

	/// <summary>
	/// The kingdom button reminds of open countries, other than this one, not shown yet.
	/// </summary>
	public static bool IsShowKingdomButtonRemind(long countryId)
	{
		return TeldatiaModuleManager.dataModule.LoadSourceData<CountryData>().Any(x => x.id != countryId && IsNewCountry(x));
	}

	/// <summary>
	/// The finger points at the kingdom button when the main story has left this country for a
	/// country not shown yet.
	/// </summary>
	public static bool IsShowFingerTip(long countryId)
	{
		return !TeldatiaModuleManager.dataModule.missionService.IsMasterInCountry(countryId) && IsShowKingdomButtonRemind(countryId);
	}

	/// <summary>
	/// Calls onNode with the node of the current main story, or onMove with the node the tag
	/// stood on last time and the new one when the story moved to another node of the country.
	/// </summary>
	public static void GetMasterNode(long countryId, Action<long> onNode, Action<long, long> onMove)
	{
		string key = Constants.MissionPlayerPrefs.IS_MASTER_TAG_MOVE + countryId;
		long nodeId = TeldatiaModuleManager.dataModule.missionService.MasterNodeID;
		long lastNodeId = TeldatiaModuleManager.playerPrefsModule.GetLong(key);
		TeldatiaModuleManager.playerPrefsModule.SetLong(key, nodeId);

		if (lastNodeId > 0 && lastNodeId != nodeId)
		{
			onMove(lastNodeId, nodeId);
		}
		else
		{
			onNode(nodeId);
		}
	}

	static bool IsOpenList(MissionListData missionListData)
	{
		return !missionListData.IsLockMission() && !missionListData.IsMissionComplete();
	}

	/// <summary>
	/// The node's open lists have been shown once the node is opened.
	/// </summary>
	public static void ShowMissionListMessage(NodeData nodeData)
	{
		if (nodeData == null || nodeData.missionListGroup == null)
			return;

		foreach (MissionListData missionListData in nodeData.missionListGroup.Where(IsOpenList))
		{
			Record(Constants.MissionPlayerPrefs.IS_MISSION_LIST_MESSAGE_OPEN, missionListData.id);
		}
	}

	/// <summary>
	/// A node's badge moves while it has open lists the node has not shown yet.
	/// </summary>
	public static bool IsNodeRemindDynamic(NodeData nodeData)
	{
		if (nodeData == null || nodeData.missionListGroup == null)
			return false;

		return nodeData.missionListGroup.Any(x => IsOpenList(x) && !HasRecord(Constants.MissionPlayerPrefs.IS_MISSION_LIST_MESSAGE_OPEN, x.id));
	}

	public static bool IsCountryRemindDynamic(CountryData countryData)
	{
		if (countryData == null || countryData.nodeGroup == null)
			return false;

		return countryData.nodeGroup.Any(IsNodeRemindDynamic);
	}

	/// <summary>
	/// An open list is new until it is recorded; record marks it as seen.
	/// </summary>
	public static bool IsMissionListShowRemind(MissionListData missionListData, bool record)
	{
		if (missionListData == null || !IsOpenList(missionListData))
			return false;

		if (HasRecord(Constants.MissionPlayerPrefs.IS_MISSIONLIST_REMIND, missionListData.id))
			return false;

		if (record)
		{
			Record(Constants.MissionPlayerPrefs.IS_MISSIONLIST_REMIND, missionListData.id);
		}
		return true;
	}

	/// <summary>
	/// The mission the list showed last time when it now shows a later one, so the old card can
	/// slide out; otherwise null. The old card shown again while it slides out is no later one.
	/// </summary>
	public static MissionData GetMoveOutMission(MissionData missionData)
	{
		MissionListData missionListData = missionData.belong;
		string key = Constants.MissionPlayerPrefs.IS_MISSION_MOVE_OUT + missionListData.id;
		long lastMissionId = TeldatiaModuleManager.playerPrefsModule.GetLong(key);
		MissionData lastMission = missionListData.missionGroup.FirstOrDefault(x => x.id == lastMissionId);
		if (lastMission != null && lastMission.progress > missionData.progress)
			return null;
		TeldatiaModuleManager.playerPrefsModule.SetLong(key, missionData.id);

		return lastMission == missionData ? null : lastMission;
	}
}
