using UnityEngine;

/// <summary>
/// The button of MissionCountryView that opens the angel eye.
/// </summary>
public class AngelEyeButton : MonoBehaviour
{
	/// <summary>
	/// Opens the angel eye map and hides the mission list. Calling it while the angel eye is
	/// already open leaves the list alone, so its state before opening is kept.
	/// </summary>
	public void ChangeViewToAngelEye()
	{
		MissionCountryView view = MissionCountryView.Inst;
		if (!TeldatiaModuleManager.dataModule.angelEyeService.IsOpeningAngelEye)
		{
			// Run on the view: this button is hidden once the angel eye is open.
			view.StartCoroutine(view.SetMainMissionListGroup(false));
		}
		view.AngelEyeMap.Open();
		view.OnSwitchAngelEye();
	}

	void OnClick()
	{
		ChangeViewToAngelEye();
	}
}
