/*
 * Builds a summary window of all of a partner's talent trees, split into three tabs: summed stat
 * bonuses, skills granted by talents, and buffs granted by talents. OpenByScene does all the data
 * work in one pass over the partner's trees. It fills the twelve stat labels and the preassigned
 * skill and buff row components, then opens the view and selects the stat tab. The three tab
 * buttons only change which container is active and reset the shared scroll view. They never
 * recompute data, so OpenByScene must run again to refresh the contents.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Packet;

public class PartnerTotalTalentInfoWindow : FrontView
{
	#region UI
	[SerializeField]
	private UIButton closeButton;

	[SerializeField]
	private UIScrollView scrollView;

	[SerializeField]
	private GameObject abilityObject;
	[SerializeField]
	private UILabel physicalAtk;
	[SerializeField]
	private UILabel magicAtk;
	[SerializeField]
	private UILabel physicalDef;
	[SerializeField]
	private UILabel magicDef;
	[SerializeField]
	private UILabel cri;
	[SerializeField]
	private UILabel atkSpeed;
	[SerializeField]
	private UILabel hit;
	[SerializeField]
	private UILabel dodge;
	[SerializeField]
	private UILabel hp;
	[SerializeField]
	private UILabel spMax;
	[SerializeField]
	private UILabel moveSpeed;
	[SerializeField]
	private UILabel resistant;

	[SerializeField]
	private GameObject talentSkillObject;
	/// <summary>
	/// OpenByScene fills entry n with the nth skill-granting talent, so this list needs at least as
	/// many rows as the partner has such talents.
	/// </summary>
	[SerializeField]
	private List< SingleTalentSkillInfo > talentSkillInfos = new List< SingleTalentSkillInfo >();

	[SerializeField]
	private GameObject talentBuffObject;
	[SerializeField]
	private List< SingleTalentBuffInfo > talentBuffInfos = new List< SingleTalentBuffInfo >();

	[SerializeField]
	private UIButton baseAbilityButton;
	[SerializeField]
	private UIButton skillInfoButton;
	[SerializeField]
	private UIButton buffInfoButton;
	#endregion

	#region function
	/// <summary>
	/// EventDelegate.Set replaces rather than appends, so each button ends up with a single
	/// handler.
	/// </summary>
	private void Start() {
		EventDelegate.Set(closeButton.onClick, OnCloseButtonClickedToDo);
		EventDelegate.Set(baseAbilityButton.onClick, OnAbilityButtonClickedToDo);
		EventDelegate.Set(skillInfoButton.onClick, OnSkillInfoButtonClickedToDo);
		EventDelegate.Set(buffInfoButton.onClick, OnBuffInfoButtonClickedToDo);
	}

	public void OpenByScene(Partner partner_) {
		// Keys 1 to 12 map one-to-one onto the twelve stat labels in the Ability Show block. Each
		// starts at zero, so a stat that no unlocked talent touches shows 0.
		var abilityDict = new Dictionary< int, float >();
		abilityDict.Add(1, 0);	//物攻
		abilityDict.Add(2, 0);	//魔攻
		abilityDict.Add(3, 0);	//物防
		abilityDict.Add(4, 0);	//魔防
		abilityDict.Add(5, 0);	//暴擊
		abilityDict.Add(6, 0);	//攻速
		abilityDict.Add(7, 0);	//命中
		abilityDict.Add(8, 0);	//閃避
		abilityDict.Add(9, 0);	//生命
		abilityDict.Add(10, 0);	//靈力
		abilityDict.Add(11, 0);	//移速
		abilityDict.Add(12, 0);	//狀態抵抗

		// Skill and buff talents map to whether their tree is unlocked (lv > 0), so locked entries
		// are still listed and later drawn gray. skillTalentTreeDict keeps each skill talent's
		// tree so that its star rank can pick the skill level.
		var activeSkillTalentDataDict = new Dictionary< TalentData, bool >();
		var buffTalentDataDict = new Dictionary< TalentData, bool >();
		var skillTalentTreeDict = new Dictionary< TalentData, TalentTree >();

		TalentTree talent_ = null;
		TalentData talentData = null;

		#region get info
		// Trees are visited in ascending sequence order, which is also the order their skill and
		// buff entries are added.
		var talentTrees = partner_.talentTrees.OrderBy(x => x.sequence).ToList();

		for (int i = 0; i < talentTrees.Count; i++) {
			talent_ = talentTrees[i];

			// Get 天賦資料
			talentData = TeldatiaModuleManager.dataModule.partnerService.GetTalentDataByPartnerIDAndSequence(partner_.id, talent_.sequence, talent_.lv, talent_.starRank);
			// When there is no row for the tree's current level and star rank, the level 1, star 1
			// row is used so that the talent can still be classified.
			if (talentData == null) {
				talentData = TeldatiaModuleManager.dataModule.partnerService.GetTalentDataByPartnerIDAndSequence(partner_.id, talent_.sequence, 1, 1);
			}

			// 加技能天賦資料
			if (talentData.skillGroupOn > 0 && talentData.buffId != null) {
				// A talent with both a skill group and a buff matches neither branch below and is
				// left out of all three tabs.
				continue;
			}

			if (talentData.skillGroupOn > 0) {
				activeSkillTalentDataDict.Add(talentData, (talent_.lv > 0));
				skillTalentTreeDict.Add(talentData, talent_);
			}
			// 加Buff天賦資料
			else if (talentData.buffId != null) {
				buffTalentDataDict.Add(talentData, (talent_.lv > 0));
			}
			// 加數值
			else if (talent_.lv > 0) {
				if (talentData.physicalAtk > 0) {
					abilityDict[1] = abilityDict[1] + talentData.physicalAtk;
				}
				if (talentData.magicAtk > 0) {
					abilityDict[2] = abilityDict[2] + talentData.magicAtk;
				}
				if (talentData.physicalDef > 0) {
					abilityDict[3] = abilityDict[3] + talentData.physicalDef;
				}
				if (talentData.magicDef > 0) {
					abilityDict[4] = abilityDict[4] + talentData.magicDef;
				}
				if (talentData.cri > 0) {
					abilityDict[5] = abilityDict[5] + talentData.cri;
				}
				if (talentData.atkSpeed > 0) {
					abilityDict[6] = abilityDict[6] + talentData.atkSpeed;
				}
				if (talentData.hit > 0) {
					abilityDict[7] = abilityDict[7] + talentData.hit;
				}
				if (talentData.dodge > 0) {
					abilityDict[8] = abilityDict[8] + talentData.dodge;
				}
				if (talentData.hp > 0) {
					abilityDict[9] = abilityDict[9] + talentData.hp;
				}
				if (talentData.sp > 0) {
					abilityDict[10] = abilityDict[10] + talentData.sp;
				}
				if (talentData.moveSpeed > 0) {
					abilityDict[11] = abilityDict[11] + talentData.moveSpeed;
				}
				if (talentData.resistant > 0) {
					abilityDict[12] = abilityDict[12] + talentData.resistant;
				}
			}
		}
		#endregion


		#region Ability Show
		// The values are floats, so a fractional bonus such as 2.5 prints with its decimals.
		this.physicalAtk.text = abilityDict[1].ToString();
		this.magicAtk.text = abilityDict[2].ToString();
		this.physicalDef.text = abilityDict[3].ToString();
		this.magicDef.text = abilityDict[4].ToString();
		this.cri.text = abilityDict[5].ToString();
		this.atkSpeed.text = abilityDict[6].ToString();
		this.hit.text = abilityDict[7].ToString();
		this.dodge.text = abilityDict[8].ToString();
		this.hp.text = abilityDict[9].ToString();
		this.spMax.text = abilityDict[10].ToString();
		this.moveSpeed.text = abilityDict[11].ToString();
		this.resistant.text = abilityDict[12].ToString();
		#endregion

		#region Skill Show
		int index = 0;
		// Row n gets the nth skill talent, and rows beyond that count are not touched.
		foreach (var i in activeSkillTalentDataDict.Keys) {
			SkillData skillData_ = null;
			// skillGroupOn picks which of the partner's three active skill groups to search. The
			// entry whose level equals the tree's star rank is shown, so group 2 at star rank 3
			// takes the level-3 skill of activeSkillGroup2.
			switch (i.skillGroupOn) {
				case 1:
					skillData_ = partner_.detail.activeSkillGroup1.FirstOrDefault(x => x.level == skillTalentTreeDict[i].starRank);
					break;

				case 2:
					skillData_ = partner_.detail.activeSkillGroup2.FirstOrDefault(x => x.level == skillTalentTreeDict[i].starRank);
					break;

				case 3:
					skillData_ = partner_.detail.activeSkillGroup3.FirstOrDefault(x => x.level == skillTalentTreeDict[i].starRank);
					break;
			}

			int sp = skillData_.spCost;
			// The shown SP cost is the skill's base cost plus the talent's bonus. For example,
			// spCost 30 with skillSPPlus 5 gives 35, which OpenTalentSkillInfo formats into the
			// skill text.
			sp += Convert.ToInt32(i.skillSPPlus);

			talentSkillInfos[index].OpenTalentSkillInfo(skillData_, sp, i.skillGroupOn, activeSkillTalentDataDict[i]);
			index++;
		}
		#endregion

		#region Buff show
		int buffIndex = 0;
		foreach (var i in buffTalentDataDict.Keys) {
			talentBuffInfos[buffIndex].OpenTalentBuffInfo(i, buffTalentDataDict[i]);
			buffIndex++;
		}
		#endregion

		// The window opens only after every label and row is filled, and is then forced to the
		// stat tab, so it always starts there whatever tab was last chosen.
		Open(null, Vector3.zero);

		OnAbilityButtonClickedToDo();
	}

	/// <summary>
	/// Each tab handler activates one of the three containers and hides the other two.
	/// </summary>
	private void OnAbilityButtonClickedToDo() {
		abilityObject.SetActive(true);
		talentSkillObject.SetActive(false);
		talentBuffObject.SetActive(false);

		// Resetting both the panel clip offset and the scroll view position returns the content to
		// its top, so a newly chosen tab does not inherit the previous tab's scroll.
		scrollView.panel.clipOffset = Vector2.zero;
		scrollView.transform.localPosition = Vector3.zero;
	}

	private void OnSkillInfoButtonClickedToDo() {
		abilityObject.SetActive(false);
		talentSkillObject.SetActive(true);
		talentBuffObject.SetActive(false);

		scrollView.panel.clipOffset = Vector2.zero;
		scrollView.transform.localPosition = Vector3.zero;
	}

	private void OnBuffInfoButtonClickedToDo() {
		abilityObject.SetActive(false);
		talentSkillObject.SetActive(false);
		talentBuffObject.SetActive(true);

		scrollView.panel.clipOffset = Vector2.zero;
		scrollView.transform.localPosition = Vector3.zero;
	}

	private void OnCloseButtonClickedToDo() {
		OnClose();
	}
	#endregion
}
