/*
 * Shows the details of one talent tree node and hosts the windows for raising its level or star
 * rank. OpenByScene stores the partner and tree and calls UpdateContent. UpdateContent reads the
 * current talent row, fills the type, name, level, star rank and description, decides which
 * upgrade buttons are enabled, and shows money and the partner's crystal count. Opening an upgrade
 * sub-window disables this window's buttons and plays the tween forward, and the matching Close
 * method reverses the tween and recomputes the buttons. Closing notifies TalentTreeSystem before
 * the stored partner and tree are cleared.
 */
using System;
using UnityEngine;
using System.Linq;
using Packet;

public class TalentInfoWindow : FrontView
{
	#region UI
	[SerializeField]
	private UIButton closeButton;

	[SerializeField]
	private UISprite talentTypeBG;
	[SerializeField]
	private UILabel typeName;
	[SerializeField]
	private UILabel talentName;
	[SerializeField]
	private UILabel talentLevel;
	[SerializeField]
	private UILabel talentStarRank;
	[SerializeField]
	private UILabel talentIntro;
	[SerializeField]
	private TweenPosition tp;

	[SerializeField]
	private UIButton openUpTalentLvWindowButton;
	[SerializeField]
	private UIButton openUpTalentStarRankWindowButton;

	// 資金
	[SerializeField]
	private UILabel currentMoney;
	// 專屬水晶
	[SerializeField]
	private UILabel exclusivePartnerCrystalName;
	[SerializeField]
	private UILabel exclusiveCrystalCount;
	#endregion

	#region 外部ref
	[SerializeField]
	private TalentTreeSystem talentTreeSystem;
	#endregion

	[SerializeField]
	private UpTalentLvWindow upTalentLvWindow;
	[SerializeField]
	private UpTalentStarRankWindow upTalentStarRankWindow;

	/// <summary>
	/// Set by OpenByScene and set to null by ClearContent. UpdateContent, SwitchButtons and both
	/// sub-window openers read them.
	/// </summary>
	private Partner partner;
	private TalentTree talentTree;

	#region function
	private void Start() {
		EventDelegate.Add(closeButton.onClick, OnCloseButtonClickedToDo);
		EventDelegate.Add(openUpTalentLvWindowButton.onClick, OnOpenUpTalentLvWindowButtonClickedToDo);
		EventDelegate.Add(openUpTalentStarRankWindowButton.onClick, OnOpenUpTalentStarRankWindowButtonClickedToDo);
	}

	public void OpenByScene(Transform parent_, Vector3 pos_, Partner partner_, TalentTree talentTree_) {
		// Open runs before the fields are stored, and UpdateContent runs after because it reads
		// partner and talentTree.
		Open(parent_, pos_);
		partner = partner_;
		talentTree = talentTree_;

		UpdateContent();
	}

	public void UpdateContent() {
		// There is no level 1, star 1 fallback here. A missing row clears the window and nulls
		// partner and talentTree, while the button states keep their previous values.
		var talentData = TeldatiaModuleManager.dataModule.partnerService.GetTalentDataByPartnerIDAndSequence(partner.id, talentTree.sequence, talentTree.lv, talentTree.starRank);
		if (talentData == null) {
			ClearContent();
			return;
		}

		talentTypeBG.spriteName = TeldatiaModuleManager.dataModule.partnerService.GetTalentTypeBGSpriteName(partner.id, talentTree.sequence);
		// The background is white only for an unlocked tree (lv > 0) and gray otherwise.
		talentTypeBG.color = (talentTree != null && talentTree.lv > 0) ? Color.white : Color.gray;

		typeName.text = TeldatiaModuleManager.dataModule.partnerService.GetTalentTypeName(partner.id, talentTree.sequence);
		talentName.text = talentData.name;
		talentLevel.text = talentData.talentClass.ToString();
		talentStarRank.text = talentData.rank.ToString();

		if (talentData.skillGroupOn > 0) {
			SkillData[] skillDatas = null;
			switch (talentData.skillGroupOn) {
				case 1:
					skillDatas = partner.detail.activeSkillGroup1;
					break;

				case 2:
					skillDatas = partner.detail.activeSkillGroup2;
					break;

				case 3:
					skillDatas = partner.detail.activeSkillGroup3;
					break;
			}

			// A missing, empty or unmatched skill group leaves the description blank. Otherwise
			// the skill at the tree's star rank is shown, with its spCost plus the talent's
			// skillSPPlus (30 + 5 gives 35) formatted into effectIntro.
			var skillData = (skillDatas == null || skillDatas.Length <= 0) ? null : skillDatas.FirstOrDefault(x => x.level == talentTree.starRank);
			if (skillData == null) {
				talentIntro.text = string.Empty;
			}
			else {
				int sp = skillData.spCost;
				sp += Convert.ToInt32(talentData.skillSPPlus);

				talentIntro.text = "[280000]" + string.Format(skillData.effectIntro, sp);
			}
		}
		else if (talentData.buffId != null) {
			talentIntro.text = talentData.description + talentData.buffId.description;
		}
		else {
			// Only one stat is shown: each positive field overwrites val, so the last positive one
			// wins (physicalAtk 5 with hp 100 gives 100). That value fills the description's
			// format placeholder. Convert.ToInt32 rounds a fractional value to the nearest integer
			// instead of truncating it.
			int val = 0;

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
				val = Convert.ToInt32(talentData.atkSpeed);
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
				val = Convert.ToInt32(talentData.moveSpeed);
			}
			if (talentData.resistant > 0) {
				val = talentData.resistant;
			}

			talentIntro.text = string.Format(talentData.description, val);
		}

		int nextLv = talentTree.lv;
		nextLv += 1;
		var nextLvTalentData = TeldatiaModuleManager.dataModule.partnerService.GetTalentDataByPartnerIDAndSequence(partner.id, talentTree.sequence, nextLv, talentTree.starRank);
		// The level button is enabled exactly when a row exists for the next level at the current
		// star rank.
		openUpTalentLvWindowButton.isEnabled = (nextLvTalentData == null) ? false : true;

		// The star button needs the star rank to be below MAX_STAR_RANK and a row to exist for
		// star rank + 1 at the current level. With a maximum of 5, rank 4 looks up rank 5, while
		// rank 5 disables the button without any lookup.
		if (talentTree.starRank < ParameterData.Find(ParameterEnum.MAX_STAR_RANK)) {
			int nextStar = talentTree.starRank;
			nextStar += 1;
			var nextStarTalentData = TeldatiaModuleManager.dataModule.partnerService.GetTalentDataByPartnerIDAndSequence(partner.id, talentTree.sequence, talentTree.lv, nextStar);

			openUpTalentStarRankWindowButton.isEnabled = (nextStarTalentData == null) ? false : true;
		}
		else {
			openUpTalentStarRankWindowButton.isEnabled = false;
		}

		// 資金
		currentMoney.text = TeldatiaModuleManager.dataModule.playerService.Money.ToString();
		exclusivePartnerCrystalName.text = partner.detail.partnerCrystal.name;

		// The crystal count comes from the bag entry that holds the partner's exclusive crystal
		// item.
		Pack pack = TeldatiaModuleManager.dataModule.bagService.FindByItemId(partner.detail.partnerCrystal.id);
		exclusiveCrystalCount.text = pack.amount.ToString();
	}

	/// <summary>
	/// Only the text labels and the stored references are cleared. The background sprite, the
	/// buttons and the money and crystal labels keep their last values.
	/// </summary>
	private void ClearContent() {
		partner = null;
		talentTree = null;
		typeName.text = string.Empty;
		talentName.text = string.Empty;
		talentLevel.text = string.Empty;
		talentStarRank.text = string.Empty;
		talentIntro.text = string.Empty;
	}

	public void CloseUpTalentLvWindow() {
		upTalentLvWindow.CloseUpTalentLvWindow();

		// Reverses the slide played when the sub-window opened, then re-enables the buttons using
		// the same rules as UpdateContent.
		tp.PlayReverse();

		SwitchButtons(true);
	}

	public void CloseUpTalentStarRankWindow() {
		upTalentStarRankWindow.CloseUpTalentStarRankWindow();

		tp.PlayReverse();

		SwitchButtons(true);
	}

	private void OnCloseButtonClickedToDo() {
		// TalentTreeSystem gets the tree's sequence before ClearContent nulls talentTree. The null
		// check covers a window that UpdateContent has already cleared.
		talentTreeSystem.SetGesture();
		if (talentTree != null) {
			talentTreeSystem.CheckTalentPointPlayAnimAfterCloseWindow(talentTree.sequence);
		}
		talentTreeSystem.UpdateCrystalCount();

		ClearContent();

		OnClose();
	}

	private void OnOpenUpTalentLvWindowButtonClickedToDo() {
		// All three buttons, close included, stay disabled while the sub-window is open, and only
		// CloseUpTalentLvWindow or CloseUpTalentStarRankWindow turns them back on.
		SwitchButtons(false);

		tp.PlayForward();

		upTalentLvWindow.OpenUpTalentLvWindow(partner, talentTree);
	}

	private void OnOpenUpTalentStarRankWindowButtonClickedToDo() {
		SwitchButtons(false);

		tp.PlayForward();

		upTalentStarRankWindow.OpenUpTalentStarRankWindow(partner, talentTree);
	}

	/// <summary>
	/// Passing true re-enables close and recomputes the upgrade buttons from the stored tree with
	/// UpdateContent's rules. Passing false disables all three buttons.
	/// </summary>
	private void SwitchButtons(bool isOpen_) {
		closeButton.isEnabled = isOpen_;

		if (isOpen_) {
			int nextLv = talentTree.lv;
			nextLv += 1;
			var nextLvTalentData = TeldatiaModuleManager.dataModule.partnerService.GetTalentDataByPartnerIDAndSequence(partner.id, talentTree.sequence, nextLv, talentTree.starRank);
			openUpTalentLvWindowButton.isEnabled = (nextLvTalentData == null) ? false : true;

			if (talentTree.starRank < ParameterData.Find(ParameterEnum.MAX_STAR_RANK)) {
				int nextStar = talentTree.starRank;
				nextStar += 1;
				var nextStarTalentData = TeldatiaModuleManager.dataModule.partnerService.GetTalentDataByPartnerIDAndSequence(partner.id, talentTree.sequence, talentTree.lv, nextStar);

				openUpTalentStarRankWindowButton.isEnabled = (nextStarTalentData == null) ? false : true;
			}
			else {
				openUpTalentStarRankWindowButton.isEnabled = false;
			}
		}
		else {
			openUpTalentLvWindowButton.isEnabled = isOpen_;
			openUpTalentStarRankWindowButton.isEnabled = isOpen_;
		}
	}
	#endregion
}
