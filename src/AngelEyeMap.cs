using UnityEngine;

/// <summary>
/// The angel eye layer of MissionCountryView. It is shown only while the angel eye is open.
/// </summary>
public class AngelEyeMap : MonoBehaviour
{
	// Finished grids known at the last reorganize.
	private int finishGridCount;

	void Awake()
	{
		gameObject.SetActive(TeldatiaModuleManager.dataModule.angelEyeService.IsOpeningAngelEye);
	}

	public void Open()
	{
		TeldatiaModuleManager.dataModule.angelEyeService.IsOpeningAngelEye = true;
		gameObject.SetActive(true);
		finishGridCount = TeldatiaModuleManager.dataModule.angelEyeService.FinishGridCount();
	}

	public void Close()
	{
		TeldatiaModuleManager.dataModule.angelEyeService.IsOpeningAngelEye = false;
		gameObject.SetActive(false);
		MissionCountryView.Inst.OnSwitchAngelEye();
	}

	/// <summary>
	/// Plays the finish sound when grids have finished cleansing since the last call.
	/// </summary>
	public void AngelEyeMapReorganizeData()
	{
		int count = TeldatiaModuleManager.dataModule.angelEyeService.FinishGridCount();
		if (count > finishGridCount)
		{
			TeldatiaModuleManager.audioMoule.PlaySE(Constants.AngelEyeConst.Sound_CleansingFinish);
		}
		finishGridCount = count;
	}
}
