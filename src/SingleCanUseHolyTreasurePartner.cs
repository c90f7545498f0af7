/*
 * One partner row in the treasure-assignment popup. It shows the partner icon from the popup's
 * batched texture, a job sprite and star icons, and forwards a click to the popup's
 * PartnerSelected.
 */
using UnityEngine;
using System.Collections.Generic;

public class SingleCanUseHolyTreasurePartner : MonoBehaviour
{
	private Packet.Partner partner;

	[SerializeField]
	private UIButton button;
	[SerializeField]
	private UITexture partnerIcon;
	[SerializeField]
	private UISprite jobIcon;
	[SerializeField]
	private UIGrid starGrid;
	[SerializeField]
	private List<UISprite> starIcons;

	private SelectPartnerForHolyTreasureWindow selectPartnerForHolyTreasureWindow;
	
	public Packet.Partner PARTNER
	{
		get { return partner; }
	}
	
	private void Start()
	{
		// Set replaces any handlers already on the button, so a click reaches only this row's
		// handler.
		EventDelegate.Set(button.onClick, new EventDelegate.Callback(OnButtonClickedToDo));
	}
	
	public void SetPartner(Packet.Partner partner_, SelectPartnerForHolyTreasureWindow selectPartnerForHolyTreasureWindow_)
	{
		partner = partner_;
		selectPartnerForHolyTreasureWindow = selectPartnerForHolyTreasureWindow_;
		
		// Reads the popup's texture, which LoadSingleUI finishes building before any row is
		// created.
		TeldatiaModuleManager.guiModule.SetDynamicBatchingTexture(
			selectPartnerForHolyTreasureWindow.GetDBTexture(), partner.detail.icon, partnerIcon);
		
		TeldatiaModuleManager.guiModule.ChangeSprite(jobIcon, partner.detail.jobType.iconAtlas, partner.detail.jobIconSprite);
		
		// Example: starRank 3 with five star icons shows the first three and hides the last two;
		// the grid then lays out the visible ones.
		for (int s = 0; s < starIcons.Count; s++)
		{
			if ((s + 1) <= partner.starRank)
				starIcons[s].gameObject.SetActive(true);
			else
				starIcons[s].gameObject.SetActive(false);
		}
		
		starGrid.Reposition();
	}
	
	private void OnButtonClickedToDo()
	{
		selectPartnerForHolyTreasureWindow.PartnerSelected(partner);
	}
}
