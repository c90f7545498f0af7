/*
 * Lists the mine service's diary entries, one per label, when opened through OpenByResources.
 * Labels with no entry are hidden, and entries beyond the last label are not shown.
 */
using Packet;
using UnityEngine;

/// <summary>
/// The pits' diary: a line an entry, what the player robbed or was robbed of.
/// </summary>
public class MineDiaryWindow : FrontView
{
	[SerializeField]
	private UILabel[] diaryTexts;

	public static void OpenByResources()
	{
		FrontView.GetFrontView<MineDiaryWindow>(window => window.OpenByScene());
	}

	private void OpenByScene()
	{
		DataModule dataModule = TeldatiaModuleManager.dataModule;
		System.Collections.Generic.List<Diary> diaries = dataModule.mineService.GetDiaryList();
		for (int i = 0; i < diaryTexts.Length; i++)
		{
			diaryTexts[i].gameObject.SetActive(i < diaries.Count);
			if (i < diaries.Count)
			{
				Diary diary = diaries[i];
				string itemName = dataModule.bagService.GetItemDataById(diary.itemId).name;
				// Type 1 uses the rob message with the other player's name, the item and the
				// amount. Any other type uses the robbed message, which also names the player.
				GUIModule.SetupText(diaryTexts[i], diary.type == 1
					? string.Format(Constants.MineGameText.MINE_DIARY_ROB_MESSAGE, diary.name, itemName, diary.amount)
					: string.Format(Constants.MineGameText.MINE_DIARY_ROBBED_MESSAGE, itemName, dataModule.playerService.Nickname, diary.name, itemName, diary.amount));
			}
		}
		Open();
	}

	public void OnCloseClick()
	{
		OnClose();
	}
}
