using UnityEngine;

/// <summary>
/// The tower's progress on its page: an icon a floor, from the first, passed, fought now, or still
/// ahead with its reward's kind, the top floor marked; and the line up to each floor.
/// </summary>
public class TrialTowerShowFloorState : MonoBehaviour
{
	public UISprite[] floorIcons;
	public UISprite[] floorLines;

	public void UpdateFloorInfo()
	{
		ITrialTowerService trialService = TeldatiaModuleManager.dataModule.trialService;
		for (int i = 0; i < floorIcons.Length; i++)
		{
			int floorId = i + 1;
			string sprite;
			if (floorId < trialService.FloorNow || trialService.IsAllClear())
				sprite = Constants.TrialTower.FloorIcon_Pass;
			else if (floorId == trialService.FloorNow)
				sprite = Constants.TrialTower.FloorIcon_Fighting;
			else if (floorId == Constants.TrialTower.FloorTop)
				sprite = Constants.TrialTower.FloorIcon_Last;
			else
				sprite = IsRareReward(floorId) ? Constants.TrialTower.FloorIcon_Rare : Constants.TrialTower.FloorIcon_Common;
			GUIModule.SetSprite(floorIcons[i], sprite);
		}
		for (int i = 0; i < floorLines.Length; i++)
		{
			GUIModule.SetSprite(floorLines[i], i + 1 < trialService.FloorNow ? Constants.TrialTower.FloorLine_Pass : Constants.TrialTower.FloorLine_Unpass);
		}
	}

	/// <summary>
	/// A floor whose reward is an egg (reward type 2) rather than items.
	/// </summary>
	bool IsRareReward(int floorId)
	{
		foreach (TrialTowerRewardData data in TeldatiaModuleManager.dataModule.LoadSourceData<TrialTowerRewardData>())
		{
			if (data.floorId == floorId)
				return data.rewardType == 2;
		}
		return false;
	}
}
