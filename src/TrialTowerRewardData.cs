using UnityEngine;

public class TrialTowerRewardData {
	/// <summary>
	/// Rows are keyed by floorId, with no separate id field.
	/// </summary>
	public int floorId;
	public int rewardType;
	/// <summary>
	/// The mission whose battle (its map) the floor is fought in.
	/// </summary>
	public MissionData missionData;
}
