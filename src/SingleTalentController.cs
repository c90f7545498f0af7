/*
 * Drives one node of the talent tree UI. A node receives its partner and tree through
 * SetTalentTree, and CheckTalent then chooses the sprite, label, tint and effect objects and wires
 * the click. Start runs CheckTalent once, so a node whose tree is still unset at that point is
 * drawn gray with no effects. A click passes the tree and its current unlock eligibility to
 * TalentTreeSystem. Upgrades call back into TalentTreeSystem.CheckPoint while the effect plays.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using Packet;

public class SingleTalentController : MonoBehaviour
{
	#region UI
	[SerializeField]
	private UILabel talentLv;
	[SerializeField]
	private UISprite talentPoint;
	[SerializeField]
	private UIButton talentButton;

	[SerializeField]
	private GameObject upLvEffect;
	[SerializeField]
	private GameObject upStarRankEffect;
	[SerializeField]
	private GameObject openedEffect;
	[SerializeField]
	private GameObject fullyUpgradeEffect;
	#endregion

	#region external ref obj
	[SerializeField]
	private TalentTreeSystem talentTreeSystem;
	#endregion

	#region data
	/// <summary>
	/// Stays -1 unless set in the Inspector, and is exposed read-only through SEQUENCE.
	/// </summary>
	[SerializeField]
	private int sequence = -1;
	public int SEQUENCE {
		get { return sequence; }
	}

	private Partner partner;

	private TalentTree talentTree;
	public TalentTree TALENT_TREE {
		get { return this.talentTree; }
	}
	#endregion

	#region function
	private void Start() {
		CheckTalent();
	}

	public void SetTalentTree(Partner partner_, TalentTree talentTree_) {
		partner = partner_;
		talentTree = talentTree_;
	}

	public void CheckTalent() {
		// A node without a tree is grayed with its effects off, and it returns before the click
		// handler is assigned.
		if (talentTree == null) {
			talentPoint.color = Color.gray;

			openedEffect.SetActive(false);
			fullyUpgradeEffect.SetActive(false);
			return;
		}

		var talentData = TeldatiaModuleManager.dataModule.partnerService.GetTalentDataByPartnerIDAndSequence(partner.id, talentTree.sequence, talentTree.lv, talentTree.starRank);
		// Falls back to the level 1, star 1 row. If that is missing too, the label shows the
		// no-data text and the method returns before the click handler is assigned.
		if (talentData == null) {
			talentData = TeldatiaModuleManager.dataModule.partnerService.GetTalentDataByPartnerIDAndSequence(partner.id, talentTree.sequence, 1, 1);
			if (talentData == null) {
				talentLv.text = "沒有資料";
				return;
			}

			TeldatiaModuleManager.guiModule.ChangeSprite(talentPoint, talentData.atlasName, talentData.spriteName);

			openedEffect.SetActive(false);
			fullyUpgradeEffect.SetActive(false);
		}

		TeldatiaModuleManager.guiModule.ChangeSprite(talentPoint, talentData.atlasName, talentData.spriteName);

		// lv 大於等於1 才開啟的天賦
		if (talentTree.lv >= 1) {
			talentLv.text = talentData.name;

			talentPoint.color = Color.white;
			talentLv.color = Color.white;

			bool isFullyUpgradeEffect = true;

			// The full-upgrade effect needs both conditions: star rank at or above MAX_STAR_RANK,
			// and no row for the next level at that star rank. With a maximum of 5, star rank 5
			// and no lv+1 row shows the full effect; every other unlocked case shows the opened
			// effect instead.
			if (talentTree.starRank >= ParameterData.Find(ParameterEnum.MAX_STAR_RANK)) {
				var nextTalentData = TeldatiaModuleManager.dataModule.partnerService.GetTalentDataByPartnerIDAndSequence(partner.id, talentTree.sequence, (talentTree.lv + 1), talentTree.starRank);
				if (nextTalentData != null) {
					isFullyUpgradeEffect = false;
				}
			}
			else {
				isFullyUpgradeEffect = false;
			}

			fullyUpgradeEffect.SetActive(isFullyUpgradeEffect);
			openedEffect.SetActive(!(isFullyUpgradeEffect));
		}
		else {
			talentLv.text = talentData.name;

			// A locked node is drawn bright when its next level could be unlocked now, and gray
			// with both effects off otherwise.
			if (CheckTalentPreConditionStatus()) {
				talentPoint.color = Color.white;
				talentLv.color = Color.white;
			}
			else {
				talentPoint.color = Color.gray;
				talentLv.color = Color.gray;

				fullyUpgradeEffect.SetActive(false);
				openedEffect.SetActive(false);
			}
		}

		// Set replaces the previous handler, so repeated CheckTalent calls leave just one click
		// handler.
		EventDelegate.Set(talentButton.onClick, OnTalentButtonClickedToDo);
	}

	public void SwitchTalentShow(TalentTreeSystem.TalentShowTypeEnum showType_) {
		// A node with no tree data keeps its label, as in CheckTalent.
		if (talentTree == null) {
			return;
		}

		switch (showType_) {
			case TalentTreeSystem.TalentShowTypeEnum.name:
				var talentData = TeldatiaModuleManager.dataModule.partnerService.GetTalentDataByPartnerIDAndSequence(partner.id, talentTree.sequence, talentTree.lv, talentTree.starRank);
				if (talentData == null) {
					talentData = TeldatiaModuleManager.dataModule.partnerService.GetTalentDataByPartnerIDAndSequence(partner.id, talentTree.sequence, 1, 1);
				}
				talentLv.text = talentData != null ? talentData.name : "沒有資料";
				break;

			case TalentTreeSystem.TalentShowTypeEnum.lvAndStarRank:
				talentLv.text = "等級" + talentTree.lv + "/星等" + talentTree.starRank;
				break;
		}
	}

	public void SwitchPoint(bool isOpen_) {
		talentButton.enabled = isOpen_;
	}

	/// <summary>
	/// A level-up plays the opening sound only when the tree's level is exactly 1 at call time.
	/// Star-rank upgrades play no sound.
	/// </summary>
	public void PlayUpgradeEffect(bool isUpLv_) {
		if (isUpLv_) {
			if (talentTree.lv == 1) {
				TeldatiaModuleManager.audioMoule.PlaySE("se_gifted_open");
			}

			upLvEffect.SetActive(true);
		}
		else {
			upStarRankEffect.SetActive(true);
		}

		StartCoroutine(this.WaitUpgradeEffect(isUpLv_));
	}

	/// <summary>
	/// CheckPoint runs as soon as the coroutine starts. The effect object then stays active for 1.5
	/// seconds before being hidden.
	/// </summary>
	private IEnumerator WaitUpgradeEffect(bool isUpLv_) {
		talentTreeSystem.CheckPoint();

		yield return new WaitForSeconds(1.5f);

		if (isUpLv_) {
			upLvEffect.SetActive(false);
		}
		else {
			upStarRankEffect.SetActive(false);
		}
	}

	/// <summary>
	/// 天賦點會閃耀的效果
	/// </summary>
	private void PlayShiningPointAnimation() {
		talentPoint.alpha = 1;
	}

	/// <summary>
	/// Eligibility is judged against the next level at the current star rank. That row must exist,
	/// the partner's level must reach its requirementLevel, and each prerequisite tree named by
	/// preLocation1 and preLocation2 must be above level 0. A prerequisite sequence with no
	/// matching tree in the partner's list counts as satisfied.
	/// </summary>
	private bool CheckTalentPreConditionStatus() {
		int nextLv = talentTree.lv;
		nextLv += 1;
		var talentData_ = TeldatiaModuleManager.dataModule.partnerService.GetTalentDataByPartnerIDAndSequence(partner.id, talentTree.sequence, nextLv, talentTree.starRank);
		if (talentData_ == null) {
			return false;
		}

		// 判斷伙伴等級
		if (partner.lv < talentData_.requirementLevel) {
			return false;
		}

		// 判斷前置條件
		var preTalentTrees_ = partner.talentTrees.FirstOrDefault(x => x.sequence == talentData_.preLocation1);
		if (preTalentTrees_ != null && preTalentTrees_.lv <= 0) {
			return false;
		}

		var preTalentTrees_2 = partner.talentTrees.FirstOrDefault(x => x.sequence == talentData_.preLocation2);
		if (preTalentTrees_2 != null && preTalentTrees_2.lv <= 0) {
			return false;
		}

		return true;
	}

	/// <summary>
	/// Eligibility is recomputed on each click, so it reflects the partner's level and
	/// prerequisites at that moment.
	/// </summary>
	public void OnTalentButtonClickedToDo() {
		talentTreeSystem.OpenTalentInfoWindow(talentTree, CheckTalentPreConditionStatus());
	}
	#endregion
}
