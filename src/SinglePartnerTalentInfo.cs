/*
 * Renders one line of a partner's talent list: a marker shown only for unlocked talents, and a
 * label that joins a state prefix with the talent's kind and name. The talent row is looked up by
 * current level and star rank, falling back to the level 1, star 1 row.
 */
using UnityEngine;
using Packet;

public class SinglePartnerTalentInfo : MonoBehaviour
{
	[SerializeField]
	private UISprite upgradedHint;
	[SerializeField]
	private UILabel talentName;

	public void SetTalentTree(Partner partner_, TalentTree talentTree_) {
		var talentData = TeldatiaModuleManager.dataModule.partnerService.GetTalentDataByPartnerIDAndSequence(partner_.id, talentTree_.sequence, talentTree_.lv, talentTree_.starRank);
		if (talentData == null) {
			talentData = TeldatiaModuleManager.dataModule.partnerService.GetTalentDataByPartnerIDAndSequence(partner_.id, talentTree_.sequence, 1, 1);
		}

		// The label starts with one of two markup prefixes depending on whether the tree is
		// unlocked, and every later branch appends to it rather than replacing it.
		if (talentTree_.lv > 0) {
			upgradedHint.gameObject.SetActive(true);
			talentName.text = "[009809]";
		}
		else {
			upgradedHint.gameObject.SetActive(false);
			talentName.text = "[502800]";
		}

		// 技能
		if (talentData.skillGroupOn > 0) {
			talentName.text += "技能" + talentData.skillGroupOn + "："+ talentData.name;
		}
		else if (talentData.buffId != null) {
			talentName.text += "BUFF：" + talentData.name;
		}
		else {
			// A stat talent shows a single value. Each positive stat overwrites val, so the last
			// positive field in this order wins: physicalAtk 5 with hp 100 displays +100.
			if (talentTree_.lv > 0) {
				float val = 0;

				if (talentData.physicalAtk > 0) {
					val = talentData.physicalAtk;
				}
				if (talentData.magicAtk > 0) {
					val = talentData.magicAtk;
				}
				if (talentData.physicalDef > 0) {
					val = talentData.physicalDef;
				}
				if (talentData.magicDef > 0) {
					val = talentData.magicDef;
				}
				if (talentData.cri > 0) {
					val = talentData.cri;
				}
				if (talentData.atkSpeed > 0) {
					val = talentData.atkSpeed;
				}
				if (talentData.hit > 0) {
					val = talentData.hit;
				}
				if (talentData.dodge > 0) {
					val = talentData.dodge;
				}
				if (talentData.hp > 0) {
					val = talentData.hp;
				}
				if (talentData.sp > 0) {
					val = talentData.sp;
				}
				if (talentData.moveSpeed > 0) {
					val = talentData.moveSpeed;
				}
				if (talentData.resistant > 0) {
					val = talentData.resistant;
				}

				talentName.text = talentName.text + talentData.name + " +" + val.ToString();
			}
			else {
				talentName.text += talentData.name;
			}
		}
	}
}
