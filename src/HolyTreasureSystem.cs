/*
 * Runs the holy treasure panel for one partner. On opening, it shows the partner's equipped
 * treasure in one of two info windows, picked by whether the treasure's first exclusive buff entry
 * has a buffId. If nothing is equipped, it shows a grid of the treasures no partner is using. The
 * grid is built by the LoadUI coroutine: it loads the row prefab once, drops rows whose treasure
 * is now equipped, builds a batched icon texture, then adds rows for treasures without one. Equip
 * and unload go through a confirm dialog, and sometimes a compare window, before a change packet
 * is sent. currentSelectedHolyTreasureSId carries the requested sid from send to response, and the
 * response handler rewrites local partner sids and reopens the matching view.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public class HolyTreasureSystem : MonoBehaviour
{
	/// <summary>
	/// Partner whose treasure slot this panel edits; set by OpenHolyTreasureSystem and read by
	/// every later step, so the other public methods expect that call first.
	/// </summary>
	private Packet.Partner partner;
	/// <summary>
	/// Row prefab loaded on the first LoadUI run and reused on later openings.
	/// </summary>
	private GameObject singleHolyTreasureObject;
	/// <summary>
	/// Batched icon texture for the rows, handed out through GetDBTexture; LoadUI awaits its
	/// creation before instantiating any row.
	/// </summary>
	private DynamicBatchingTexture dbTexture;
	
	[SerializeField]
	private GameObject holyTreasureListObject;
	[SerializeField]
	private UIGrid holyTreasureGrid;
	[SerializeField]
	private HolyTreasureFunctionWindow holyTreasureFunctionWindow;
	[SerializeField]
	private HolyTreasureFunctionWindow holyTreasureFunctionWindow_NoBuff;
	[SerializeField]
	private CompareHolyTreasureWindow compareHolyTreasureWindow;
	
	private PartnerInformationUIControl partnerInformationUI;
	
	/// <summary>
	/// Sid of the treasure in the pending change request, or -1 when none; the response handler
	/// uses it to find the treasure's current holder.
	/// </summary>
	private int currentSelectedHolyTreasureSId = -1;
	
	/// <summary>
	/// Rows now in the grid; kept between LoadUI runs so only missing rows are created, and emptied
	/// by CloseHolyTreasureSystem.
	/// </summary>
	private List<SingleHolyTreasure> singleHolyTreasures = new List<SingleHolyTreasure>();
	
	[SerializeField]
	private List<UIButton> switchButtons = new List<UIButton>();
	
	/// <summary>
	/// A failed lookup, for example when the partner's sid is -1, falls through to the list view
	/// instead of an info window.
	/// </summary>
	public void OpenHolyTreasureSystem(Packet.Partner partner_, PartnerInformationUIControl partnerInfoUI_)
	{
		partner = partner_;
		partnerInformationUI = partnerInfoUI_;
		
		gameObject.SetActive(true);

		Packet.HolyTreasure holyTreasure = TeldatiaModuleManager.dataModule.holyTreasureService.GetMyHolyTreasureByID(partner.holyTreasureSid);
		if (holyTreasure == null)
		{
			OpenHolyTreasureList();
		}
		else
		{
			holyTreasureListObject.SetActive(false);
			// No buff group, an empty group or a null buffId on the first entry selects the NoBuff
			// window; the other window is hidden so only one shows.
			if (holyTreasure.detail.exclusiveBuffGroup == null || holyTreasure.detail.exclusiveBuffGroup.Length <= 0 ||
				holyTreasure.detail.exclusiveBuffGroup[0].buffId == null)
			{
				holyTreasureFunctionWindow_NoBuff.OpenTreasureInfo(partner.holyTreasureSid);
				holyTreasureFunctionWindow.gameObject.SetActive(false);
			}
			else
			{
				holyTreasureFunctionWindow.OpenTreasureInfo(partner.holyTreasureSid);
				holyTreasureFunctionWindow_NoBuff.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Hands control back to the owning partner UI's information tab.
	/// </summary>
	public void BackToPartnerInformation()
	{
		partnerInformationUI.SwitchPartnerFunction(PartnerInformationUIControl.PartnerFunctionEnum.information);
	}
	
	public void OpenHolyTreasureList()
	{
		// Both info windows are closed and hidden before the list appears, and LoadUI reruns each
		// time so the list matches the current equip state.
		holyTreasureFunctionWindow.CloseHolyTreasureInfo();
		holyTreasureFunctionWindow.gameObject.SetActive(false);
		holyTreasureFunctionWindow_NoBuff.CloseHolyTreasureInfo();
		holyTreasureFunctionWindow_NoBuff.gameObject.SetActive(false);

		holyTreasureListObject.SetActive(true);
		
		StopCoroutine(LoadUI());
		StartCoroutine(LoadUI());
	}
	
	private IEnumerator LoadUI()
	{
		// The prefab is loaded only once; on a failed load the callback logs and leaves the field
		// null.
		if (singleHolyTreasureObject == null)
			yield return StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset("SingleHolyTreasure", (go_) => {
				if (go_ == null)
				{
					TeldatiaDebug.Log("沒載到SingleHolyTreasure");
					return;
				}
				singleHolyTreasureObject = go_;
			}));
		
		int usedSid = partner.holyTreasureSid;
		
		// Rows whose treasure is now held by some partner are destroyed; sc-- rechecks the index
		// that the next row shifted into. Rows whose treasure lookup returns null are skipped and
		// left in place.
		for (int sc = 0; sc < singleHolyTreasures.Count; sc++)
		{
			Packet.HolyTreasure holyTreasure = TeldatiaModuleManager.dataModule.holyTreasureService.GetMyHolyTreasureByID(singleHolyTreasures[sc].HOLY_TREASURE_SID);
			if (holyTreasure == null)
				continue;
			
			// 刪除裝備中的寶具
			if (TeldatiaModuleManager.dataModule.holyTreasureService.GetHolyTreasureUser(holyTreasure.id) != null)
			{
				DestroyImmediate(singleHolyTreasures[sc].gameObject);
				singleHolyTreasures.Remove(singleHolyTreasures[sc]);
				sc--;
			}
		}
		
		// ToList gives a local copy, so removing equipped treasures here leaves the service's
		// collection untouched; the same sc-- step keeps the scan from skipping entries.
		List<Packet.HolyTreasure> myHolyTreasures = TeldatiaModuleManager.dataModule.holyTreasureService.HolyTreasures.ToList();
		for (int sc = 0; sc < myHolyTreasures.Count; sc++)
		{
			if (TeldatiaModuleManager.dataModule.holyTreasureService.GetHolyTreasureUser(myHolyTreasures[sc].id) != null)
			{
				myHolyTreasures.Remove(myHolyTreasures[sc]);
				sc--;
			}
		}
		
		// The texture coroutine runs on ViewManager.Inst and is awaited, so dbTexture is set
		// before SetHolyTreasure runs on any new row.
		string[] treasureIconNames = myHolyTreasures.Select(x => x.detail.spriteName).ToArray();
		yield return ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.guiModule.CreateDynamicBatchingTexture(
			treasureIconNames,
			(tex_) => {
			dbTexture = tex_;	
		}));

		// Treasures are ordered by detail id; any treasure that already has a row, matched by sid,
		// is skipped, so reopening the list only adds rows for new ones.
		myHolyTreasures = myHolyTreasures.OrderBy(x => x.detail.id).ToList();
		for (var i = 0; i < myHolyTreasures.Count; i++) {

			SingleHolyTreasure singleHolyTreasure =
				singleHolyTreasures.FirstOrDefault (x => x.HOLY_TREASURE_SID == myHolyTreasures [i].id);
			if (singleHolyTreasure != null)
				continue;

			GameObject NewSingleHolyTreasure;

			NewSingleHolyTreasure = (GameObject)Instantiate (singleHolyTreasureObject);
			// The name suffix is the index in the sorted list, not a count of existing rows.
			NewSingleHolyTreasure.name = "SingleHolyTreasure_" + i;

			singleHolyTreasure = NewSingleHolyTreasure.GetComponent<SingleHolyTreasure> ();
			singleHolyTreasure.SetHolyTreasure (myHolyTreasures [i], partner.id, this);
			
			singleHolyTreasures.Add(singleHolyTreasure);

			// Parented to the grid with a reset local transform; the Reposition call after the
			// loop does the layout.
			NewSingleHolyTreasure.transform.parent = holyTreasureGrid.transform;
			NewSingleHolyTreasure.transform.localPosition = Vector3.zero;
			NewSingleHolyTreasure.transform.localScale = new Vector3 (1, 1, 1);
		}

		holyTreasureGrid.Reposition ();
	}
	
	/// <summary>
	/// Clears the selection, closes both info windows, destroys every row and removes the
	/// ServerMessagePacket handler, so the next opening rebuilds the grid from empty.
	/// </summary>
	public void CloseHolyTreasureSystem()
	{
		currentSelectedHolyTreasureSId = -1;
		
		holyTreasureFunctionWindow.CloseHolyTreasureInfo();
		holyTreasureFunctionWindow_NoBuff.CloseHolyTreasureInfo();
		
		for (int b = 0; b < singleHolyTreasures.Count; b++)
			DestroyImmediate(singleHolyTreasures[b].gameObject);
		
		singleHolyTreasures.Clear();
		
		//Unregister packet
		TeldatiaModuleManager.networkModule.RemovePacketHandler<Packet.ServerMessagePacket>();
		
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Sends the partner's own current sid; the response handler then finds this partner as the
	/// holder and leaves it at -1. With nothing equipped the lookup is null and no packet is sent.
	/// </summary>
	public void SendUnloadTreasure()
	{
		int SelectedHolyTreasureSId = partner.holyTreasureSid;
		currentSelectedHolyTreasureSId = SelectedHolyTreasureSId;
		
		Packet.HolyTreasure holyTreasure = TeldatiaModuleManager.dataModule.holyTreasureService.GetMyHolyTreasureByID(SelectedHolyTreasureSId);
		SendChangeHolyTreasurePacket(holyTreasure);
	}
	
	/// <summary>
	/// The sid is recorded before the dialog so the response can use it. On confirm, a partner
	/// already holding a treasure gets the compare window with old and new, which calls
	/// SendChangeHolyTreasurePacket on its own confirm; otherwise the packet goes straight out.
	/// </summary>
	public void SendChangeHolyTreasure(int holyTreasureSid_)
	{
		Packet.HolyTreasure holyTreasure = TeldatiaModuleManager.dataModule.holyTreasureService.GetMyHolyTreasureByID(holyTreasureSid_);
		currentSelectedHolyTreasureSId = holyTreasureSid_;
		
		// 打開比較寶物窗口
		Action onConfirmed = () => {
			int usedHolyTreasureSid = partner.holyTreasureSid;
			Packet.HolyTreasure usedHolyTreasure = TeldatiaModuleManager.dataModule.holyTreasureService.GetMyHolyTreasureByID(usedHolyTreasureSid);

			if (usedHolyTreasure != null)
			{
				compareHolyTreasureWindow.OpenByScene (null, Vector3.zero, usedHolyTreasure, holyTreasure,
					SendChangeHolyTreasurePacket);
			}
			else 
			{
				SendChangeHolyTreasurePacket(holyTreasure);
			}
		};
		
		string title = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.HOLY_TREASURE_USE_TREASURE_TITLE);
		string content = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.HOLY_TREASURE_USE_TREASURE_MESSAGE, 
			partner.detail.name, holyTreasure.detail.name);
		string confirmText = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_BUTTON_TEXT_CONFIRM);
		string cancelText = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_BUTTON_TEXT_WAIT);
		
		NewMessageWindow.TwoButton(title, content, false, onConfirmed, null, confirmText, cancelText);
	}
	
	/// <summary>
	/// A null treasure returns without sending, which covers an unload with nothing equipped.
	/// </summary>
	private void SendChangeHolyTreasurePacket(Packet.HolyTreasure holyTreasure_)
	{
		if (holyTreasure_ == null)
		{
			return;
		}
			
		Packet.ChangeHolyTreasurePacket package = new Packet.ChangeHolyTreasurePacket();
		package.partnerId = partner.id;
		package.holyTreasureSid = holyTreasure_.id; // id為該寶物的節點編號,寶物id為詳細編號
		
		View.SendPacketToServer<Packet.ChangeHolyTreasurePacketRes>(package, OnChangeHolyTreasurePacketToDo);
	}
	
	public void OnChangeHolyTreasurePacketToDo(Packet.ChangeHolyTreasurePacketRes packetRes_)
	{
		// Only code 0 changes state; any other code leaves local data and the view as they are.
		int errorCode = packetRes_.errorCode;

		switch (errorCode)
		{
			case 0:

				// If another partner holds the treasure, that partner is detached (-1) and flagged
				// for sync before this partner takes the sid. This keeps one sid from being held
				// by two partners locally. If the holder is this partner, the request was an
				// unload and the partner stays at -1.
				Packet.Partner usedPartner = TeldatiaModuleManager.dataModule.holyTreasureService.GetHolyTreasureUser(currentSelectedHolyTreasureSId);
				// Example: partner 5 holds sid 12 and sends an unload, so the holder is partner 5
				// and isUnload is true; if partner 7 held sid 12 instead, partner 7 drops to -1
				// and partner 5 takes 12.
				bool isUnload = usedPartner != null && usedPartner.id == partner.id;
				if (usedPartner != null)
				{
					TeldatiaModuleManager.dataModule.partnerService.AddNeedSyncPartnerID(usedPartner.id);
					usedPartner.holyTreasureSid = -1;
				}
				
				TeldatiaModuleManager.dataModule.partnerService.AddNeedSyncPartnerID(partner.id);
				partner.holyTreasureSid = isUnload ? -1 : currentSelectedHolyTreasureSId;
				
				// After the local update, the list and compare window close and the partner UI
				// refreshes its treasure display. The view is then reopened by the same rule as
				// OpenHolyTreasureSystem, so after an unload the -1 lookup is null and the list
				// shows.
				holyTreasureListObject.SetActive(false);
				compareHolyTreasureWindow.CloseCompareTreasure();

				partnerInformationUI.CheckCreateHolyTreasure();
				Packet.HolyTreasure myTreasure = TeldatiaModuleManager.dataModule.holyTreasureService.GetMyHolyTreasureByID(partner.holyTreasureSid);
				if (myTreasure == null)
				{
					OpenHolyTreasureList();
				}
				else if (myTreasure.detail.exclusiveBuffGroup == null || myTreasure.detail.exclusiveBuffGroup.Length <= 0 ||
					myTreasure.detail.exclusiveBuffGroup[0].buffId == null)
				{
					holyTreasureFunctionWindow_NoBuff.OpenTreasureInfo(partner.holyTreasureSid);
					holyTreasureFunctionWindow.gameObject.SetActive(false);
				}
				else
				{
					holyTreasureFunctionWindow.OpenTreasureInfo(partner.holyTreasureSid);
					holyTreasureFunctionWindow_NoBuff.gameObject.SetActive(false);
				}
				break;
			default:
				break;
		}	
	}
	
	/// <summary>
	/// Read by the grid rows to draw their icons from the shared batched texture.
	/// </summary>
	public DynamicBatchingTexture GetDBTexture()
	{
		return dbTexture;
	}
}
