/*
 * Popup listing partners that a chosen treasure can be assigned to. OpenByScene stores the
 * treasure and the calling info window, then LoadSingleUI loads the row prefab once, builds a
 * texture from the partners' icons and adds a row per partner not yet shown. Picking a partner
 * goes through the compare window when that partner holds a treasure, otherwise straight to a
 * change packet. A successful reply updates local sids, refreshes the home-page rows and the info
 * window, and closes the popup, destroying its rows.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public class SelectPartnerForHolyTreasureWindow : MonoBehaviour
{
	/// <summary>
	/// Row prefab loaded on the first LoadSingleUI run and kept afterwards.
	/// </summary>
	private GameObject singleCanUseHolyTreasurePartnerObject;
	private Packet.HolyTreasure holyTreasure;
	/// <summary>
	/// Partner picked in this popup; read when sending and on the reply, cleared on close.
	/// </summary>
	private Packet.Partner selectedPartner;
	private DynamicBatchingTexture dbTexture;
	
	[SerializeField]
	private UIButton closeButton;
	[SerializeField]
	private UIScrollView scrollView;
	[SerializeField]
	private UIGrid partnerGrid;
	[SerializeField]
	private GameObject nothingOfPartnerHint;
	[SerializeField]
	private CompareHolyTreasureWindow compareHolyTreasureWindow;
	
	/// <summary>
	/// Set on each opening and refreshed after a successful change.
	/// </summary>
	private HolyTreasureFunctionWindow holyTreasureFunctionWindow;
	
	[SerializeField]
	private HomepageHolyTreasureSystem homepageHolyTreasureSystem;
	
	private List<SingleCanUseHolyTreasurePartner> canUseHolyTreasurePartnerUIs = new List<SingleCanUseHolyTreasurePartner>();
	
	private void Start()
	{
		// The close handler is added once, when the component starts.
		EventDelegate.Add(closeButton.onClick, new EventDelegate.Callback(OnCloseButtonClickedToDo));
	}
	
	public void OpenByScene(Transform parent_, Vector3 pos_, Packet.HolyTreasure holyTreasure_, 
		HolyTreasureFunctionWindow holyTreasureFunctionWindow_)
	{
		holyTreasure = holyTreasure_;
		holyTreasureFunctionWindow = holyTreasureFunctionWindow_;
		
		gameObject.SetActive(true);
		
		StartCoroutine(LoadSingleUI());
	}
	
	private IEnumerator LoadSingleUI()
	{
		if (singleCanUseHolyTreasurePartnerObject == null)
			yield return ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset("SingleCanUseHolyTreasurePartner", (go_) => {
				if (go_ == null)
				{
					TeldatiaDebug.Log("沒載到SingleCanUseHolyTreasurePartner");
					return;
				}
				singleCanUseHolyTreasurePartnerObject = go_;
			}));
		
		// Takes every partner from the service with no filtering, so the list shows all partners.
		List<Packet.Partner> canUsePartners = TeldatiaModuleManager.dataModule.partnerService.partners.ToList();
		
		string[] treasureIconNames = canUsePartners.Select(x => x.detail.icon).ToArray();
		yield return ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.guiModule.CreateDynamicBatchingTexture(
			treasureIconNames,
			(tex_) => {
				dbTexture = tex_;
			}));
		
		for (int t = 0; t < canUsePartners.Count; t++)
		{
			// Rows are matched by partner id, so a partner already listed gets no duplicate.
			SingleCanUseHolyTreasurePartner singleUI = canUseHolyTreasurePartnerUIs.FirstOrDefault(x => x.PARTNER.id == canUsePartners[t].id);
			if (singleUI != null)
				continue;
			
			GameObject singleObject = Instantiate(singleCanUseHolyTreasurePartnerObject) as GameObject;
			
			singleUI = singleObject.GetComponent<SingleCanUseHolyTreasurePartner>();
			singleUI.SetPartner(canUsePartners[t], this);
			canUseHolyTreasurePartnerUIs.Add(singleUI);
			
			singleObject.transform.parent = partnerGrid.transform;
			singleObject.transform.localScale = Vector3.one;
			
			partnerGrid.Reposition();
		}
		
		// The hint appears only when there are no partners at all.
		if (canUsePartners.Count <= 0)
			nothingOfPartnerHint.SetActive(true);
		else
			nothingOfPartnerHint.SetActive(false);
	}
	
	// 選擇角色
	public void PartnerSelected(Packet.Partner partner_)
	{
		selectedPartner = partner_;
		// A partner with a positive sid goes through the compare window with old and new
		// treasures, which calls SendChangeTreasurePacket on confirm; others send at once.
		if (partner_.holyTreasureSid > 0)
		{
			Packet.HolyTreasure usedHolyTreasure = TeldatiaModuleManager.dataModule.holyTreasureService.GetMyHolyTreasureByID(partner_.holyTreasureSid);
			compareHolyTreasureWindow.OpenByScene (null, Vector3.zero, usedHolyTreasure, holyTreasure, SendChangeTreasurePacket);
		}
		else
			SendChangeTreasurePacket(holyTreasure);
	}
	
	private void SendChangeTreasurePacket(Packet.HolyTreasure holyTreasure_)
	{
		// The partner id comes from selectedPartner, which PartnerSelected sets before any send
		// path.
		Packet.ChangeHolyTreasurePacket package = new Packet.ChangeHolyTreasurePacket();
		package.partnerId = selectedPartner.id;
		package.holyTreasureSid = holyTreasure_.id;
		
		View.SendPacketToServer<Packet.ChangeHolyTreasurePacketRes>(package, OnReceiveChangeHolyTreasurePacketToDo);
	}
	
	private void OnReceiveChangeHolyTreasurePacketToDo(Packet.ChangeHolyTreasurePacketRes packetRes_)
	{
		int errorCode = packetRes_.errorCode;

		switch (errorCode)
		{
			case 0:
			
				// The previous holder is detached and marked for sync, then the picked partner
				// takes the treasure. previousHolyTreasureSid is read before the overwrite so both
				// rows refresh. Example: a partner on sid 4 taking sid 9 refreshes rows 4 and 9.
				Packet.Partner originalPartner = TeldatiaModuleManager.dataModule.holyTreasureService.GetHolyTreasureUser(holyTreasure.id);
				if (originalPartner != null)
				{
					originalPartner.holyTreasureSid = -1;
					TeldatiaModuleManager.dataModule.partnerService.AddNeedSyncPartnerID(originalPartner.id);
				}
				
				TeldatiaModuleManager.dataModule.partnerService.AddNeedSyncPartnerID(selectedPartner.id);
				int previousHolyTreasureSid = selectedPartner.holyTreasureSid;
				selectedPartner.holyTreasureSid = holyTreasure.id;

				homepageHolyTreasureSystem.UpdateSpecificHolyTreasureUser(previousHolyTreasureSid);
				homepageHolyTreasureSystem.UpdateSpecificHolyTreasureUser(holyTreasure.id);
				compareHolyTreasureWindow.CloseCompareTreasure();
				holyTreasureFunctionWindow.UpdateUser();
				holyTreasureFunctionWindow.UpdateButton();
				// Must come last: closing destroys the rows and nulls holyTreasure and
				// selectedPartner, which the lines above still read.
				OnCloseButtonClickedToDo();
				
				break;
			default:
				break;
		}	
	}
	
	private void OnCloseButtonClickedToDo()
	{
		// Entries are null-checked before destroying, then the list is emptied so the next opening
		// creates all rows again.
		for (int i = 0; i < canUseHolyTreasurePartnerUIs.Count; i++)
		{
			if (canUseHolyTreasurePartnerUIs[i] != null && canUseHolyTreasurePartnerUIs[i].gameObject != null)
				DestroyImmediate(canUseHolyTreasurePartnerUIs[i].gameObject);
		}
		canUseHolyTreasurePartnerUIs.Clear();
		
		holyTreasure = null;
		selectedPartner = null;
		
		gameObject.SetActive(false);
	}
	
	public DynamicBatchingTexture GetDBTexture()
	{
		return dbTexture;
	}
}
