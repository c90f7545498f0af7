/*
 * Shows the bonuses a partner gets from one suit group. UpdatePartnerSuitInfo counts the partner's
 * equipped items whose first suit entry belongs to the group. Below three, it hides the panel
 * through ClearPartnerSuitinfo. Otherwise it sets one SinglePartnerSuitEquip per forging-level-1
 * suit piece, and it writes each 3- to 6-piece tier the count reaches through SetSuitEffect. Tiers
 * above the count stay empty.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class SinglePartnerSuitInfo : MonoBehaviour
{
	#region fields

	/// <summary>
	/// Piece widgets, matched to suit pieces by PART_INDEX.
	/// </summary>
	[SerializeField] List<SinglePartnerSuitEquip> partnerSuitEquipUIs = new List<SinglePartnerSuitEquip>();
	[SerializeField] UILabel suitName;
	[SerializeField] UILabel suitEffect_3parts;
	[SerializeField] UILabel suitEffect_4parts;
	[SerializeField] UILabel suitEffect_5parts;
	[SerializeField] UILabel suitEffect_6parts;
	[SerializeField] UILabel suitEffectValue_3parts;
	[SerializeField] UILabel suitEffectValue_4parts;
	[SerializeField] UILabel suitEffectValue_5parts;
	[SerializeField] UILabel suitEffectValue_6parts;

	#endregion
	#region methods

	public void UpdatePartnerSuitInfo(Packet.Partner partner_, int suitDataGroup_)
	{
		// Shown first; ClearPartnerSuitinfo deactivates it again when the count is too low.
		gameObject.SetActive(true);
		int suitTotalCount_ = 0;
		for (int i = 0; i < partner_.equipmentSids.Count; i++)
		{
			Packet.Equipment equipment_ = TeldatiaModuleManager.dataModule.equipService.GetMyEquipment(partner_.equipmentSids[i]); ;
			if(equipment_ == null){
				continue;
			}
			ItemData equipData_ = TeldatiaModuleManager.dataModule.equipService.GetEquipData(equipment_.equipId);
			if(equipData_ == null){
				continue;
			}
			// For example, four matching pieces give a count of 4, which fills the 3- and 4-piece
			// tiers.
			if (equipData_.suit != null && equipData_.suit.Length > 0 && equipData_.suit[0].group == suitDataGroup_)
				suitTotalCount_++;
		}

		if (suitTotalCount_ < 3)
		{
			ClearPartnerSuitinfo();
			return;
		}

		// Reset here because only the tiers reached are written below. Without this, going from 5
		// pieces down to 4 would leave the old 5-piece text showing.
		suitEffect_3parts.text = string.Empty;
		suitEffect_4parts.text = string.Empty;
		suitEffect_5parts.text = string.Empty;
		suitEffect_6parts.text = string.Empty;
		suitEffectValue_3parts.text = string.Empty;
		suitEffectValue_4parts.text = string.Empty;
		suitEffectValue_5parts.text = string.Empty;
		suitEffectValue_6parts.text = string.Empty;

		// Icons use only the forging level 1 data of the suit's pieces.
		ItemData[] suitEquipDatas = TeldatiaModuleManager.dataModule.equipService.GetSuitEquipDatas(suitDataGroup_).Where(x => x.forgingLevel == 1).ToArray();
		for (int i = 0; i < suitEquipDatas.Length; i++)
		{
			SinglePartnerSuitEquip suit_ = partnerSuitEquipUIs.FirstOrDefault(x => x.PART_INDEX == suitEquipDatas[i].equipPart);
			suit_.SetPartnerSuitEquip(partner_, suitEquipDatas[i]);
		}

		// Suit rows for the group, each tied to an equipCount tier picked below.
		SuitData[] suitDatas = TeldatiaModuleManager.dataModule.equipService.GetSuitDatasByGroupID(suitDataGroup_);
		suitName.text = "未串接套裝名稱";

		// Checks are cumulative: 5 pieces fill the 3, 4 and 5 tiers and leave the 6 tier empty.
		if (suitTotalCount_ >= 3)
			SetSuitEffect(suitEffect_3parts, suitEffectValue_3parts, suitDatas.FirstOrDefault(x => x.equipCount == 3));

		if (suitTotalCount_ >= 4)
			SetSuitEffect(suitEffect_4parts, suitEffectValue_4parts, suitDatas.FirstOrDefault(x => x.equipCount == 4));

		if (suitTotalCount_ >= 5)
			SetSuitEffect(suitEffect_5parts, suitEffectValue_5parts, suitDatas.FirstOrDefault(x => x.equipCount == 5));

		if (suitTotalCount_ >= 6)
			SetSuitEffect(suitEffect_6parts, suitEffectValue_6parts, suitDatas.FirstOrDefault(x => x.equipCount == 6));
	}

	/// <summary>
	/// Writes one stat name and "+value" into a label pair. Stats are checked in field order with
	/// ability type ids 1 to 12, and each later positive stat overwrites the earlier ones. For
	/// example, physicalAtk 10 with hp 50 shows the name for type 9 and "+50". A null row clears
	/// only the name label; the caller has already emptied the value label. If every stat is zero,
	/// nothing is written.
	/// </summary>
	private void SetSuitEffect(UILabel label_, UILabel valueLabel_, SuitData suitData_)
	{
		if (suitData_ == null)
		{
			label_.text = string.Empty;
			return;
		}

		if (suitData_.physicalAtk > 0)
		{
			label_.text = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(1);
			valueLabel_.text = "+" + suitData_.physicalAtk;
		}

		if (suitData_.magicAtk > 0)
		{
			label_.text = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(2);
			valueLabel_.text = "+" + suitData_.magicAtk;
		}

		if (suitData_.physicalDef > 0)
		{
			label_.text = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(3);
			valueLabel_.text = "+" + suitData_.physicalDef;
		}

		if (suitData_.magicDef > 0)
		{
			label_.text = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(4);
			valueLabel_.text = "+" + suitData_.magicDef;
		}

		if (suitData_.cri > 0)
		{
			label_.text = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(5);
			valueLabel_.text = "+" + suitData_.cri;
		}

		if (suitData_.atkSpeed > 0)
		{
			label_.text = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(6);
			valueLabel_.text = "+" + suitData_.atkSpeed;
		}

		if (suitData_.hit > 0)
		{
			label_.text = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(7);
			valueLabel_.text = "+" + suitData_.hit;
		}

		if (suitData_.dodge > 0)
		{
			label_.text = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(8);
			valueLabel_.text = "+" + suitData_.dodge;
		}

		if (suitData_.hp > 0)
		{
			label_.text = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(9);
			valueLabel_.text = "+" + suitData_.hp;
		}

		if (suitData_.spMax > 0)
		{
			label_.text = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(10);
			valueLabel_.text = "+" + suitData_.spMax;
		}

		if (suitData_.moveSpeed > 0)
		{
			label_.text = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(11);
			valueLabel_.text = "+" + suitData_.moveSpeed;
		}

		if (suitData_.resistant > 0)
		{
			label_.text = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(12);
			valueLabel_.text = "+" + suitData_.resistant;
		}
	}

	/// <summary>
	/// Clears the suit name, every piece widget and every tier label, then hides the panel.
	/// </summary>
	public void ClearPartnerSuitinfo()
	{
		suitName.text = string.Empty;
		for (int i = 0; i < partnerSuitEquipUIs.Count; i++)
		{
			partnerSuitEquipUIs[i].ClearPartnerSuitEquip();
		}
		suitEffect_3parts.text = string.Empty;
		suitEffect_4parts.text = string.Empty;
		suitEffect_5parts.text = string.Empty;
		suitEffect_6parts.text = string.Empty;
		suitEffectValue_3parts.text = string.Empty;
		suitEffectValue_4parts.text = string.Empty;
		suitEffectValue_5parts.text = string.Empty;
		suitEffectValue_6parts.text = string.Empty;
		gameObject.SetActive(false);
	}

	#endregion
}
