using System.Collections;

/// <summary>
/// Child view of MissionCountryView for one stage.
/// </summary>
public class MissionStageView : View
{
	protected override IEnumerator OnStart(object param)
	{
		MissionCountryView.Page = MissionCountryView.MissionPage.Stage;
		yield return null;
	}
}
