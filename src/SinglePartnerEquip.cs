/*
 * Shows one equipment slot of a partner, chosen by partIndex: its icon, forge suffix, star rank
 * and a reminder marker. SetPartner must be called before SetEquip or UpdateEquip. UpdateEquip
 * looks up the partner's equipment for this part. If there is none, it clears the slot and shows a
 * hint when an unworn equipment of the partner's job for this part is owned. The reminder appears
 * when an unworn equipment of the same job and part has a higher rare or power level, or when the
 * worn one can be forged or evolved. Clicking opens the equip system for this part, or a guide
 * window when nothing wearable exists.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class SinglePartnerEquip : MonoBehaviour
{
	#region fields

	[SerializeField] private UIButton equipButton;
	[SerializeField] private UITexture equipIcon;
	[SerializeField] private UISprite equipOutline;
	[SerializeField] private UILabel equipForgeLevel;
	/// <summary>
	/// Equipment part this slot stands for, set in the inspector and compared with
	/// ItemData.equipPart.
	/// </summary>
	[SerializeField] private int partIndex = -1;
	[SerializeField] private UIGrid starGrid;
	[SerializeField] private List<UISprite> starIcons = new List<UISprite>();
	private Packet.Partner partner;
	private Packet.Equipment equipment;
	[SerializeField] private GameObject remindObject;
	[SerializeField] private GameObject haveEquipToWearHint;
	[SerializeField] private PartnerInformationUIControl partnerInformationUI;

	#endregion
	#region properties

	public int PART_INDEX { get { return partIndex; } }

	#endregion
	#region methods

	private void Start()
	{
		EventDelegate.Add(equipButton.onClick, OnEquipButtonClickedToDo);
	}

	public void SetPartner(Packet.Partner partner_)
	{
		partner = partner_;
	}

	public void SetEquip()
	{
		UpdateEquip();
	}

	public void ClearEquip()
	{
		equipIcon.mainTexture = null;
		equipForgeLevel.text = string.Empty;
		for (int i = 0; i < starIcons.Count; i++)
		{
			starIcons[i].gameObject.SetActive(false);
		}
		starGrid.Reposition();
		remindObject.gameObject.SetActive(false);
		haveEquipToWearHint.SetActive(false);
		equipment = null;
	}

	public void UpdateEquip()
	{
		ItemData itemData = null;
		// Stops at the first equipped item whose data is in this slot's part. Each miss resets
		// both variables, so if nothing matches, both end up null.
		for (int i = 0; i < partner.equipmentSids.Count; i++)
		{
			equipment = TeldatiaModuleManager.dataModule.equipService.GetMyEquipment(partner.equipmentSids[i]);
			if (equipment == null)
				continue;
			itemData = TeldatiaModuleManager.dataModule.equipService.GetEquipData(equipment.equipId);
			if (itemData.equipPart == this.partIndex)
				break;
			equipment = null;
			itemData = null;
		}
		// Empty slot: the display is cleared, then owned equipment is searched for a piece this
		// partner could wear here.
		if (equipment == null || itemData == null)
		{
			this.ClearEquip();
			haveEquipToWearHint.gameObject.SetActive(false);
			for (int i = 0; i < TeldatiaModuleManager.dataModule.equipService.Equipments.Count; i++)
			{
				Packet.Equipment equipment_ = TeldatiaModuleManager.dataModule.equipService.Equipments[i];
				itemData = TeldatiaModuleManager.dataModule.equipService.GetEquipData(equipment_.equipId);
				if(itemData == null){
					continue;
				}
				// An equipment counts as wearable only when its lockType equals the partner's job
				// id.
				if (itemData.lockType != partner.detail.jobType.id)
					continue;
				// Skips equipment that some partner already wears.
				if (TeldatiaModuleManager.dataModule.equipService.GetEquipmentUser(equipment_.sid) != null)
					continue;
				if (itemData.equipPart == this.partIndex)
				{
					haveEquipToWearHint.gameObject.SetActive(true);
					break;
				}
			}
			
			// 顯示星星
			for (int i = 0; i < starIcons.Count; i++)
			{
				starIcons[i].gameObject.SetActive(false);
			}
			return;
		}

		haveEquipToWearHint.gameObject.SetActive(false);
		// The icon loads through a coroutine, so the texture may be assigned only after
		// UpdateEquip returns.
		StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<Texture2D>(itemData.spriteName, (tex_) =>
		{
			equipIcon.mainTexture = tex_;
		}));

		// A suffix of "-1" shows as an empty label; any other suffix is shown as it is.
		if (itemData.suffix == "-1")
			equipForgeLevel.text = string.Empty;
		else
			equipForgeLevel.text = itemData.suffix;

		// 顯示星星
		for (int i = 0; i < starIcons.Count; i++)
		{
			// Star i, counted from zero, is lit when i+1 ≤ starRank. For example, starRank 3 with
			// five icons lights the first three.
			if (i + 1 <= equipment.starRank)
				starIcons[i].gameObject.SetActive(true);
			else
				starIcons[i].gameObject.SetActive(false);
		}
		starGrid.Reposition();

		bool isShowEquitRemind = false;
		// Iterates a copy of the owned equipment list and reads each item's detail directly.
		List<Packet.Equipment> myEquipments = TeldatiaModuleManager.dataModule.equipService.Equipments.ToList();
		for (int i = 0; i < myEquipments.Count; i++)
		{
			ItemData myEquipData = myEquipments[i].detail;
			if (myEquipData.lockType != partner.detail.jobType.id)
				continue;
			if (myEquipData.equipPart != itemData.equipPart)
				continue;
			Packet.Partner user = TeldatiaModuleManager.dataModule.equipService.GetEquipmentUser(myEquipments[i].sid);
			if (user != null)
				continue;
			// A higher rare or a higher power level alone is enough; the same rare with power 120
			// against 100 still sets the reminder.
			if (myEquipData.rare > itemData.rare ||
				myEquipData.powerLevel > itemData.powerLevel)
			{
				isShowEquitRemind = true;
				break;
			}
		}
		// Forge or evolve availability also sets the reminder, even when no better equipment was
		// found.
		bool isCanForge = equipment.IsCanForge();
		bool isCanEvolve = equipment.IsCanEvolve();
		if (isCanForge || isCanEvolve)
			isShowEquitRemind = true;

		if (isShowEquitRemind)
			remindObject.SetActive(true);
		else
			remindObject.SetActive(false);
	}

	private void OnEquipButtonClickedToDo()
	{
		// Clicks do nothing until SetPartner has been called.
		if (partner == null)
			return;

		if (equipment == null)
		{
			// With no equipment owned at all, a guide window lists MISSION, PVP and KACHA.
			if (TeldatiaModuleManager.dataModule.equipService.Equipments.Count <= 0)
			{
				var title = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.EQUIP_GET_HINT_TITLE);
				var message = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.EQUIP_GET_HINT_MESSAGE);
				GuideWindow.OpenByResources(title, message, new List<SystemIdEnum>() { SystemIdEnum.MISSION, SystemIdEnum.PVP, SystemIdEnum.KACHA });
			}
			else
			{
				// Candidates must match this part and the partner's job. The loop then drops those
				// already worn, stepping i back after each removal so the item that shifts into
				// index i is still checked.
				List<Packet.Equipment> canWearEquipments = TeldatiaModuleManager.dataModule.equipService.Equipments.Where(x => x.detail.equipPart == partIndex && x.detail.lockType == partner.detail.jobType.id).ToList();
				for (int i = 0; i < canWearEquipments.Count; i++)
				{
					if (TeldatiaModuleManager.dataModule.equipService.GetEquipmentUser(canWearEquipments[i].sid) != null)
					{
						canWearEquipments.Remove(canWearEquipments[i]);
						i--;
					}
				}
				if (canWearEquipments.Count <= 0)
				{
					var title = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.EQUIP_GET_HINT_TITLE);
					var message = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.EQUIP_GET_HINT_MESSAGE);
					GuideWindow.OpenByResources(title, message, new List<SystemIdEnum>() { SystemIdEnum.MISSION, SystemIdEnum.PVP, SystemIdEnum.KACHA });
				}
				else
					partnerInformationUI.OpenEquipSystemByPartIdx(partIndex);
			}
		}
		else
			partnerInformationUI.OpenEquipSystemByPartIdx(partIndex);
	}

	#endregion
}
