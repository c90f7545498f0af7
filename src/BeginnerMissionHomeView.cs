using UnityEngine;

/// <summary>
/// The homepage banner of the rookie missions: the mission the player has reached and when the
/// rookie missions end.
/// </summary>
public class BeginnerMissionHomeView : MonoBehaviour
{
	[SerializeField]
	private UILabel progress;
	[SerializeField]
	private UILabel overTime;

	public void setBeginnerMissionStatic()
	{
		IBeginnerMissionService beginnerMissionService = TeldatiaModuleManager.dataModule.beginnerMissionService;
		progress.text = beginnerMissionService.getBeginnerMissionprogress().ToString();
		overTime.text = beginnerMissionService.getBeginnerMissionOverTime().ToString("yyyy/MM/dd HH:mm");
	}
}
