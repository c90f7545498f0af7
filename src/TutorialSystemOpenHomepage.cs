using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The homepage's tutorial for systems that open at the player's level: their tutorial messages are
/// shown, then the homepage goes on.
/// </summary>
public static class TutorialSystemOpenHomepage
{
	/// <summary>
	/// Shows the systems opening at the player's level that have a tutorial message; endFunc runs
	/// when the window closes, or at once when there is none.
	/// </summary>
	public static void Launch(Action endFunc)
	{
		DataModule dataModule = TeldatiaModuleManager.dataModule;
		List<string> messages = dataModule.LoadSourceData<SystemIdData>()
			.Where(x => x.lvThreshold == dataModule.playerService.Level && x.tutorialMessage != Constants.EmptyStringInSettings
				&& dataModule.systemIdService.CheckSystemOpenState((SystemIdEnum)x.key, false))
			.Select(x => x.tutorialMessage).ToList();
		if (TutorialManager.IsDisable || messages.Count == 0)
		{
			if (endFunc != null)
				endFunc();
			return;
		}
		TutorialSystemOpenWindow.OpenByResources(string.Join("\n", messages.ToArray()), endFunc);
	}
}
