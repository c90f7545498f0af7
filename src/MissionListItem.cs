using UnityEngine;

/// <summary>
/// One mission of a list: its name.
/// </summary>
public class MissionListItem : MonoBehaviour
{
	[SerializeField]
	private UILabel missionName;

	public void ShowMission(MissionData mission)
	{
		missionName.text = mission.name;
	}
}
