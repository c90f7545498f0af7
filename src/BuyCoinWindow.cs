using UnityEngine;

/// <summary>
/// The window that tells how much of a point the player holds, of the most that can be held,
/// when more is needed.
/// </summary>
public class BuyCoinWindow : FrontView
{
	public enum BuyType
	{
		ArenaPoint,
	}

	[SerializeField]
	private UILabel amountText;

	public static void OpenByResources(BuyType type)
	{
		FrontView.GetFrontView<BuyCoinWindow>(window => window.OpenByScene());
	}

	private void OpenByScene()
	{
		DataModule dataModule = TeldatiaModuleManager.dataModule;
		GUIModule.SetupText(amountText, dataModule.bagService.itemArenaPoint.amount + "/" + dataModule.playerService.vipData.maxArenaPoint);
		Open();
	}
}
