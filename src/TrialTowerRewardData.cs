using UnityEngine;

public class TrialTowerRewardData {
	/// <summary>
	/// Rows are keyed by floorId, with no separate id field.
	/// </summary>
	public int floorId;
	public int rewardType;
}
