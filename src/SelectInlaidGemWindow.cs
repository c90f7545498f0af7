/*
 * Lets the player pick a gem from the bag to inlay into one hole of an equipment item.
 * OpenSelectInlaidGem stores the equipment and hole, shows the window and starts LoadSingleUI.
 * LoadSingleUI loads the entry prefab, builds one shared icon texture for all gems in the bag, and
 * fills the grid with one entry per gem item id. An entry calls GemSelected, which asks for
 * confirmation and then sends the inlay request. The reply handler lowers the gem count and asks
 * the parent window to close this one, and CloseSelectInlaidGem destroys the entries and resets
 * the selection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class SelectInlaidGemWindow : MonoBehaviour
{
	#region fields

	[SerializeField] private UIButton closeButton;
	[SerializeField] private UIPanel scrollViewPanel;
	[SerializeField] private UIGrid gemGrid;
	[SerializeField] private InlaidGemWindow inlaidGemWindow;
	/// <summary>
	/// Entries now in the grid. LoadSingleUI skips any gem item id already listed here, and
	/// CloseSelectInlaidGem empties it.
	/// </summary>
	private List<SingleSelectedGemUI> singleGemUIs = new List<SingleSelectedGemUI>();
	private Packet.Equipment equipment;
	private Packet.EquipmentHole equipmentHole;
	private GameObject singleSelectedGemObject;
	/// <summary>
	/// Gem item id sent in the last inlay request, read back when the reply arrives; -1 when
	/// nothing is pending.
	/// </summary>
	private long currentSelectedGemID = -1;

	#endregion
	#region methods

	private void Start()
	{
		EventDelegate.Add(closeButton.onClick, OnCloseButtonClickedToDo);
	}

	public void OpenSelectInlaidGem(Packet.Equipment equipment_, Packet.EquipmentHole equipmentHole_)
	{
		equipment = equipment_;
		equipment = equipment_;
		equipmentHole = equipmentHole_;
		gameObject.SetActive(true);
		// Puts the scroll view one depth above the parent inlay window so the gem list draws on
		// top of it.
		scrollViewPanel.depth = inlaidGemWindow.WINDOW_DEPTH + 1;

		StartCoroutine("LoadSingleUI");
	}

	private IEnumerator LoadSingleUI()
	{
		// Waits for the prefab load to finish before any entry is instantiated. On failure it only
		// logs, and singleSelectedGemObject keeps whatever it held before.
		yield return ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset("SingleSelectedGem", (go_) =>
		{
			if (go_ == null)
			{
				TeldatiaDebug.Log("沒載到SingleSelectedGem");
				return;
			}
			singleSelectedGemObject = go_;
		}));

		List<Packet.Pack> gemItems_ = TeldatiaModuleManager.dataModule.bagService.items.Where(x => x.detail.type == Constants.ItemType.GEM).ToList();

		string[] gemIconNames_ = gemItems_.Select(x => x.detail.spriteName).ToArray();
		DynamicBatchingTexture dbTexture_ = null;
		// Packs every gem sprite into one texture that all entries share. dbTexture_ stays null
		// until the callback runs, and the coroutine waits for that.
		yield return StartCoroutine(TeldatiaModuleManager.guiModule.CreateDynamicBatchingTexture(gemIconNames_, (tex_) =>
		{
			dbTexture_ = tex_;
		}));

		for (int i = 0; i < gemItems_.Count; i++)
		{
			// Bag packs with the same item id map to one entry, so two stacks of the same gem give
			// a single row.
			SingleSelectedGemUI selectedGemUI_ = singleGemUIs.FirstOrDefault(x => x.GEM_ITEM_ID == gemItems_[i].detail.id);

            if (selectedGemUI_ == null)
			{
				GameObject gemObject_ = Instantiate(singleSelectedGemObject) as GameObject;
				selectedGemUI_ = gemObject_.GetComponent<SingleSelectedGemUI>();
				selectedGemUI_.SetGem(gemItems_[i].detail.id, this, dbTexture_);
				singleGemUIs.Add(selectedGemUI_);
				gemObject_.transform.parent = gemGrid.transform;
				gemObject_.transform.localScale = Vector3.one;
			}
		}
		// Arranges the grid's children after new entries have been parented to it.
		gemGrid.Reposition();

	}

	public void CloseSelectInlaidGem()
	{
		for (int i = 0; i < singleGemUIs.Count; i++)
		{
			DestroyImmediate(singleGemUIs[i].gameObject);
		}
		singleGemUIs.Clear();
		currentSelectedGemID = -1;
		gameObject.SetActive(false);
	}

	private void SwitchButton(bool isOpen_)
	{
		// Turns the select buttons of every entry on or off. GemSelected turns them off while a
		// request is out.
		for (int i = 0; i< singleGemUIs.Count; i++)
		{
			singleGemUIs[i].SwitchButton(isOpen_);
		}
	}

	public void GemSelected(long gemItemID_)
	{
		ItemData gemData = TeldatiaModuleManager.dataModule.bagService.GetItemDataById(gemItemID_);
		ItemData equipData = TeldatiaModuleManager.dataModule.bagService.GetItemDataById(equipment.equipId);

		// Runs only when the player confirms; the cancel callback is null, so cancelling does
		// nothing.
		System.Action yesButtonCallback = () =>
		{
			SwitchButton(false);

			// After a server message event arrives, ReceiveServerMessageToDo turns the entry
			// buttons back on.
			TeldatiaModuleManager.eventModule.RegisterHandler(TeldatiaEventType.ReceiveServerMessagePacket, ReceiveServerMessageToDo);
			Packet.InlaidGemPacket packet = new Packet.InlaidGemPacket();
			packet.equipmentSid = equipment.sid;
			packet.gemItemId = gemItemID_;
			// Stored here so the reply handler knows which gem to deduct from the bag.
			currentSelectedGemID = gemItemID_;
			packet.holeIndex = equipmentHole.holeIndex;
			View.SendPacketToServer<Packet.InlaidGemPacketRes>(packet, OnReceiveInlaidGemPacketToDo);
		};
		
		string title_ = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.EQUIP_INLAID_HINT_TITLE);
		string message_ = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.EQUIP_INLAID_HINT_MESSAGE, gemData.name, equipData.name);
		string yes_ = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_BUTTON_TEXT_CONFIRM);
		string no_ = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_BUTTON_TEXT_WAIT);
		NewMessageWindow.TwoButton(title_, message_, false, yesButtonCallback, null, yes_, no_);
	}

	private void OnReceiveInlaidGemPacketToDo(Packet.InlaidGemPacketRes packetRes_)
	{
		// With a non-zero error code nothing changes and the window stays open.
		if (packetRes_.errorCode != 0)
			return;

		TeldatiaModuleManager.audioMoule.PlaySE("se_equip_05");
		ItemData gemData = TeldatiaModuleManager.dataModule.bagService.GetItemDataById(currentSelectedGemID);
		// Writes the gem's value as the ability id of the hole record passed to
		// OpenSelectInlaidGem.
		equipmentHole.gemAbilityId = gemData.value; 
		// 道具數量要減一
		Packet.Pack gem = TeldatiaModuleManager.dataModule.bagService.FindByItemId(gemData.id);
		// Deducts one unit from the pack that FindByItemId returns for this gem.
		TeldatiaModuleManager.dataModule.bagService.DecreaseItemAmount(gem.id, 1);

		// Closes this window through the parent, passing the hole index, then lets the parent
		// check for the ability upgrade animation.
		inlaidGemWindow.CloseSelectGemWindow(equipmentHole.holeIndex);
		inlaidGemWindow.CheckShowAbilityUpgradeAnimation();
	}

	private void ReceiveServerMessageToDo(object[] param_)
	{
		SwitchButton(true);
	}

	private void OnCloseButtonClickedToDo()
	{
		// The close button also goes through the parent window, here without a hole index.
		inlaidGemWindow.CloseSelectGemWindow();
	}

	#endregion
}
