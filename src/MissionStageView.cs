using System.Collections;

/// <summary>
/// Child view of MissionCountryView for one stage.
/// </summary>
public class MissionStageView : View
{
	protected override IEnumerator OnStart(object param)
	{
		MissionCountryView.Page = MissionCountryView.MissionPage.Stage;
		dataModule.teamService.CurrentBattleAdjustMissionData = param as MissionData;
		yield return null;
	}

	/// <summary>
	/// The team for the stage's mission is chosen in the team editor, whose battle set fights it.
	/// </summary>
	public void OnBattleClick()
	{
		TeldatiaModuleManager.guiModule.ChangeViewToTeamUpSystem();
	}
}
