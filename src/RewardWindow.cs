/*
 * Shows the rewards held in an Acquisition as a grid of pooled item objects that appear one at a
 * time. OpenByResources reuses the live instance, or fetches the window through GetFrontView and
 * fills it in the callback. OpenByScene resets state, flattens the rewards into itemPacks in
 * display order, anchors the grid and starts a coroutine that fills one item per delay step. The
 * confirm button stays disabled until that coroutine ends. Clicking the mask drops the delay to
 * zero so the remaining items appear at once. Confirming runs the stored callback once, then
 * OnConfirm.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Packet;

public class RewardWindow : FrontView
{
	/// <summary>
	/// Seconds waited between one reward appearing and the next.
	/// </summary>
	private const float SHOW_REWARD_DELAY_TIME = 0.1f;

	/// <summary>
	/// Set in Awake and cleared in OnDestroy; OpenByResources reuses it while it is set.
	/// </summary>
	private static RewardWindow inst;
	private Acquisition acquisition;

	/// <summary>
	/// Holds Pack, Equipment, Treasure, HolyTreasure or ActivityBonus objects; entry i is shown by
	/// itemList[i].
	/// </summary>
	protected List<object> itemPacks;
	protected int totalItemCount;

	[SerializeField]
	protected UIPanel rewardListPanel;
	public UIScrollBar scrollBar;
	[SerializeField]
	protected UIGrid rewardGrid;
	[SerializeField]
	protected GameObject originItemPrefab;
	[SerializeField]
	protected UIButton confirmButton;

	/// <summary>
	/// Pooled item objects, kept across openings; the pool only grows.
	/// </summary>
	protected List<RewardItemObject> itemList;

	[SerializeField]
	private UIEventListener maskEventListener;

	private Action confirmEndFunc;

	protected AudioClip ItemPrefabSound;
	/// <summary>
	/// Reset on every open; OnClick_Mask sets it to zero.
	/// </summary>
	protected float showRewardDelayTime = SHOW_REWARD_DELAY_TIME;

	protected virtual void Awake ()
	{
		inst = this;
	}

	public override void OnDestroy ()
	{
		base.OnDestroy ();
		inst = null;
	}

	/// <summary>
	/// 開啟「獎勵列表物件」視窗。
	/// </summary>
	/// <param name="_confirmEndFunc">請放入按下「確認」按鈕後，「獎勵列表物件」視窗結束時，要執行的行爲。</param>
	public static void OpenByResources (Packet.Pack pack, Action _confirmEndFunc = null)
	{
		// The collection initializer calls Add on the packs list that a new Acquisition already
		// holds.
		OpenByResources (new Acquisition { packs = { pack } }, _confirmEndFunc);
	}

	/// <summary>
	/// 開啟「獎勵列表物件」視窗。
	/// </summary>
	/// <param name="_confirmEndFunc">請放入按下「確認」按鈕後，「獎勵列表物件」視窗結束時，要執行的行爲。</param>
	public static void OpenByResources (Acquisition _acquisition, Action _confirmEndFunc = null)
	{
		// With a null acquisition nothing opens and the callback never runs.
		if (_acquisition == null)
			return;

		if (inst == null) {
			GetFrontView<RewardWindow> (delegate(RewardWindow rewardWin) {
				rewardWin.OpenByScene (_acquisition, _confirmEndFunc);
			});
		} else {
			inst.OpenByScene (_acquisition, _confirmEndFunc);
		}
	}

	private void OpenByScene (Acquisition _acquisition, Action _confirmEndFunc = null)
	{
		// Init must come first because it resets totalItemCount. SetRewardAnchor relies on the
		// count that GetAcquisitionData computes.
		Init ();
		GetAcquisitionData (_acquisition);
		Open ();
		SetRewardAnchor ();
		StartCoroutine (StartCreateAcquisition ());
		confirmEndFunc = _confirmEndFunc;
	}

	protected void Init ()
	{
		// The template stays hidden so it never shows up as a reward.
		originItemPrefab.SetActive (false);

		totalItemCount = 0;
		showRewardDelayTime = SHOW_REWARD_DELAY_TIME;

		rewardGrid.gameObject.SetActive (false);

		confirmButton.isEnabled = false;
		confirmButton.SetState (UIButtonColor.State.Disabled, true);

		maskEventListener.onClick = OnClick_Mask;

		// 重置rewardListPanel和scrollBar。
		scrollBar.value = 0;
		rewardListPanel.transform.localPosition = Vector3.zero;
		rewardListPanel.clipOffset = Vector2.zero;

		// The clip loads asynchronously, so until the callback runs ItemPrefabSound keeps its
		// earlier value, which may be null.
		ViewManager.Inst.StartCoroutine (TeldatiaModuleManager.assetModule.LoadAsset<AudioClip> ("se_clearing_star_2", delegate(AudioClip audio) {
			ItemPrefabSound = audio;
		}));
	}

	protected void GetAcquisitionData (Acquisition _acquisition)
	{
		acquisition = _acquisition;
		// Display order is packs whose detail type is 0, then equipments, treasures, holy
		// treasures, then all other packs. Packs with a null detail are dropped. For example, a
		// type-0 pack, one equipment and a type-3 pack give [pack0, equipment, pack3].
		itemPacks = acquisition.packs
						.Where (x => x.detail != null && x.detail.type.Equals (0))
						.Select (x => (object)x).ToList ();
		itemPacks.AddRange (acquisition.equipments.Select (x => (object)x).ToList ());
		itemPacks.AddRange (acquisition.treasures.Select (x => (object)x).ToList ());
		itemPacks.AddRange (acquisition.holyTreasures.Select (x => (object)x).ToList ());
		itemPacks.AddRange (acquisition.packs
						.Where (x => x.detail != null && !x.detail.type.Equals (0))
						.Select (x => (object)x).ToList ());
		
		// 全部獎勵項目數量。
		totalItemCount = itemPacks == null ? 0 : itemPacks.Count;
	}

	protected void GetAcquisitionData (Package _package)
	{
		acquisition = _package.acquisition;

		itemPacks = acquisition.packs
						.Where (x => x.detail != null && x.detail.type.Equals (0))
						.Select (x => (object)x).ToList ();
		itemPacks.AddRange (acquisition.equipments.Select (x => (object)x).ToList ());
		itemPacks.AddRange (acquisition.treasures.Select (x => (object)x).ToList ());
		itemPacks.AddRange (acquisition.holyTreasures.Select (x => (object)x).ToList ());
		itemPacks.AddRange (acquisition.packs
						.Where (x => x.detail != null && !x.detail.type.Equals (0))
						.Select (x => (object)x).ToList ());

		// 針對「活動福利」多加一條邏輯判斷。
		if (_package.activityBonus != null && _package.activityBonus.Count > 0) {
			foreach (var item in _package.activityBonus) {
				List<ActivityBonus> temp = new List<ActivityBonus> ();
				foreach (var pack in item.acquisition.packs) {
					Acquisition bonusAcquisition = new Acquisition ();
					bonusAcquisition.packs.Add (pack);
					temp.Add (new ActivityBonus { type = item.type, acquisition = bonusAcquisition });
				}
				foreach (var equipment in item.acquisition.equipments) {
					Acquisition bonusAcquisition = new Acquisition ();
					bonusAcquisition.equipments.Add (equipment);
					temp.Add (new ActivityBonus { type = item.type, acquisition = bonusAcquisition });
				}
				foreach (var treasure in item.acquisition.treasures) {
					Acquisition bonusAcquisition = new Acquisition ();
					bonusAcquisition.treasures.Add (treasure);
					temp.Add (new ActivityBonus { type = item.type, acquisition = bonusAcquisition });
				}
				foreach (var holyTreasure in item.acquisition.holyTreasures) {
					Acquisition bonusAcquisition = new Acquisition ();
					bonusAcquisition.holyTreasures.Add (holyTreasure);
					temp.Add (new ActivityBonus { type = item.type, acquisition = bonusAcquisition });
				}
				itemPacks.AddRange (temp.Select (x => (object)x).ToList ());
			}
		}

		// 全部獎勵項目數量。
		totalItemCount = itemPacks == null ? 0 : itemPacks.Count;
	}

	protected void SetRewardAnchor ()
	{
		// Up to one row is centered. Larger lists anchor top-left with an offset; for example,
		// maxPerLine 5, cellWidth 100 and cellHeight 120 give (-20, 24).
		if (totalItemCount <= rewardGrid.maxPerLine) {
			rewardGrid.pivot = UIWidget.Pivot.Center;
			rewardGrid.transform.localPosition = Vector3.zero;
		} else {
			rewardGrid.pivot = UIWidget.Pivot.TopLeft;
			rewardGrid.transform.localPosition = new Vector3 (-(rewardGrid.cellWidth / rewardGrid.maxPerLine), (rewardGrid.cellHeight / rewardGrid.maxPerLine), 0f);
		}
	}

	IEnumerator StartCreateAcquisition ()
	{
		yield return StartCoroutine (CreateRewards ());
		confirmButton.isEnabled = true;
		confirmButton.SetState (UIButtonColor.State.Normal, true);
	}

	protected virtual IEnumerator CreateRewards ()
	{
		if (itemList == null)
			itemList = new List<RewardItemObject> ();
		
		if (totalItemCount <= 0)
			yield break;
		
		// Only the shortfall is created, one item per frame.
		int addCount = totalItemCount - itemList.Count;
		if (addCount > 0) {
			while (addCount > 0) {
				itemList.Add (CreateUtils.CreateByPrefab<RewardItemObject> (originItemPrefab, rewardGrid.transform, true));
				addCount--;
				yield return null;
			}
		}
		
		// Every pooled item is closed first, so items beyond itemPacks.Count stay closed when this
		// reward is smaller than an earlier one.
		for( int i=0; i<itemList.Count; ++i )
			itemList[i].Close();
		
		rewardGrid.gameObject.SetActive (true);

		// 這裡修正「RewardWindow」視窗中，玩家道具獎勵物件內的UI，會被其他視窗中的UI遮住問題。
		rewardListPanel.depth = panel.depth + 1;

		for (int i = 0; i < itemPacks.Count; ++i) {
			if (itemPacks [i] is Packet.Pack) {
				Packet.Pack pack = (Packet.Pack)itemPacks [i];
				itemList [i].SetItem (pack.detail, pack.amount, false);
			} else if (itemPacks [i] is Packet.Equipment) {
				itemList [i].SetEquipment ((Packet.Equipment)itemPacks [i], false);
			} else if (itemPacks [i] is Packet.Treasure) {
				itemList [i].SetTreasure ((Packet.Treasure)itemPacks [i], false);
			} else if (itemPacks [i] is Packet.HolyTreasure) {
				itemList [i].SetHolyTreasure ((Packet.HolyTreasure)itemPacks [i], false);
			} else {
				TeldatiaDebug.LogWarning ("RewardWindow.CreateItem()：未知的獎勵類型！");
			}

			// Repositioning after each item lets the grid lay out as items appear.
			rewardGrid.Reposition ();

			TeldatiaModuleManager.audioMoule.PlaySE(ItemPrefabSound);

			if (showRewardDelayTime > 0) {
				// Each new row after the first tweens the scroll bar to its end; with maxPerLine 4
				// this happens at i = 4, 8 and so on. At zero delay the rest fill in within one
				// frame, with no tween.
				if (i >= rewardGrid.maxPerLine && i % rewardGrid.maxPerLine == 0) {
					Holoville.HOTween.HOTween.To (scrollBar, showRewardDelayTime, new Holoville.HOTween.TweenParms ().Prop ("value", 1).Ease (Holoville.HOTween.EaseType.EaseOutQuad));
				}
				yield return new WaitForSeconds (showRewardDelayTime);
			}
		}
	}

	private void OnClick_Mask (GameObject g)
	{
		showRewardDelayTime = 0f;
	}

	public virtual void OnConfirmClick ()
	{
		// The callback is cleared before OnConfirm so it runs at most once per opening.
		if (confirmEndFunc != null) {
			confirmEndFunc ();
			confirmEndFunc = null;
		}

		OnConfirm ();
	}
}
