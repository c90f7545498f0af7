using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The homepage's combined tips window: lists the systems that have something waiting for the
/// player (those whose hint is showing).
/// </summary>
public class SystemTipWindow : FrontView
{
	[SerializeField]
	private UILabel systemNames;

	public static void OpenByResources()
	{
		FrontView.GetFrontView<SystemTipWindow>((window) =>
		{
			window.OpenByScene();
		});
	}

	/// <summary>
	/// Whether the system has something waiting: its homepage hint is showing.
	/// </summary>
	public static bool IsActive(SystemIdEnum systemId)
	{
		return TeldatiaModuleManager.dataModule.homepageService.IsShowHintNow(systemId);
	}

	private void OpenByScene()
	{
		List<string> names = new List<string>();
		foreach (SystemIdData system in TeldatiaModuleManager.dataModule.LoadSourceData<SystemIdData>())
		{
			if (IsActive((SystemIdEnum)system.key))
				names.Add(system.systemName);
		}
		systemNames.text = string.Join("\n", names.ToArray());
		Open();
	}
}
