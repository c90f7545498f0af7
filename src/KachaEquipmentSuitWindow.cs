/*
 * Shows the suit of an equipment item. OpenByResources accepts only equipment that has at least
 * one suit entry, then reuses the live instance or requests one through GetFrontView. OpenByScene
 * stores the close callback, opens the view and fills it from the first suit entry's group and
 * from the job found by the item's lockType. UpdateSuitInfo clears the effect rows, sets the job
 * icon and fills one row per bonus tier of 3 to 6 pieces, while a coroutine on ViewManager loads
 * the piece icons one at a time. A group with no equipment goes to ClearSuitInfo instead.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;


/// <summary>
/// 卡查服裝套裝介面
/// </summary>
public class KachaEquipmentSuitWindow : FrontView
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy; OpenByResources checks it to choose between reusing
	/// this window and requesting a new one.
	/// </summary>
	private static KachaEquipmentSuitWindow inst;

	/// <summary>
	/// Replaced on every open and invoked by OnClick_CloseButton just before OnClose.
	/// </summary>
	private Action closeEndFunc;

	[Tooltip("套裝名稱")]
	public UILabel suitName;
	[Tooltip("職業圖示")]
	public UISprite jobIcon;


	/// <summary>
	/// Piece icon slots, filled in ascending equipPart order by LoadAndSetSuitTexture; slots with
	/// no matching piece get a null texture.
	/// </summary>
	[SerializeField]
	private List<UITexture> equipIcons;
	
	/// <summary>
	/// Activated at the end of UpdateSuitInfo and deactivated by ClearSuitInfo.
	/// </summary>
	[SerializeField]
	private GameObject abilityObject;
	/// <summary>
	/// Each piece count from 3 to 6 has one title and one value label, written by SetSuitEffect.
	/// </summary>
	[SerializeField]
	private UILabel suitEffectTitle_3parts;
	[SerializeField]
	private UILabel suitEffectTitle_4parts;
	[SerializeField]
	private UILabel suitEffectTitle_5parts;
	[SerializeField]
	private UILabel suitEffectTitle_6parts;
	[SerializeField]
	private UILabel suitEffect_3parts;
	[SerializeField]
	private UILabel suitEffect_4parts;
	[SerializeField]
	private UILabel suitEffect_5parts;
	[SerializeField]
	private UILabel suitEffect_6parts;


	#region 【Methods】


	private void Awake()
	{
		inst = this;
	}


	public override void OnDestroy()
	{
		base.OnDestroy();
		inst = null;
	}


	/// <summary>
	/// 從【Resources】開啟【卡查服裝套裝介面】。
	/// </summary>
	public static void OpenByResources(ItemData itemData, System.Action _closeEndFunc = null)
	{
		if (itemData == null)
		{
			return;
		}
		if (itemData.type != Constants.ItemType.EQUIPMENT)
		{
			TeldatiaDebug.LogWarning("KachaEquipmentSuitWindow.OpenByResources()：傳入的道具 itemData 非裝備！");
			return;
		}
		if (itemData.suit == null || itemData.suit.Length <= 0)
		{
			TeldatiaDebug.LogWarning("KachaEquipmentSuitWindow.OpenByResources()：傳入的道具 itemData 套裝 = null！");
			return;
		}

		// With no live instance, the window fills itself only inside the callback GetFrontView
		// hands it.
		if (inst == null)
		{
			GetFrontView<KachaEquipmentSuitWindow>(kachaEquipmentSuitWin =>
			{
				kachaEquipmentSuitWin.OpenByScene(itemData, _closeEndFunc);
			});
		}
		else
		{
			inst.OpenByScene(itemData, _closeEndFunc);
		}
	}

	private void OpenByScene(ItemData itemData, System.Action _closeEndFunc = null)
	{
		closeEndFunc = _closeEndFunc;
		Open();
		// lockType is used as a job ID; a null job is treated as equipment for any job and hides
		// the job icon.
		var suitJob = TeldatiaModuleManager.dataModule.equipService.GetJobDataByID(itemData.lockType);
		// Only the group of the first suit entry is displayed.
		UpdateSuitInfo(itemData.suit[0].group, suitJob);
	}

	private void UpdateSuitInfo(int suitGroup_, JobData suitJob)
	{
		var equips = TeldatiaModuleManager.dataModule.equipService.GetSuitEquipDatas(suitGroup_);
		if (equips == null || equips.Length <= 0)
		{
			ClearSuitInfo(true);
			return;
		}
		// The icons load asynchronously, so the texts set below can appear before any texture
		// arrives.
		ViewManager.Inst.StartCoroutine(LoadAndSetSuitTexture(equips));
		// Clears every row first, so a piece count with no suit entry in this group shows nothing
		// left over from an earlier open.
		suitEffectTitle_3parts.text = string.Empty;
		suitEffectTitle_4parts.text = string.Empty;
		suitEffectTitle_5parts.text = string.Empty;
		suitEffectTitle_6parts.text = string.Empty;
		suitEffect_3parts.text = string.Empty;
		suitEffect_4parts.text = string.Empty;
		suitEffect_5parts.text = string.Empty;
		suitEffect_6parts.text = string.Empty;
		GUIModule.SetupText(suitName, string.Empty);
		if (suitJob == null)
		{ // 沒指定職業給了就是一般類型的裝備
			jobIcon.gameObject.SetActive(false);
		}
		else
		{
			jobIcon.gameObject.SetActive(true);
			GUIModule.SetSprite(jobIcon, suitJob.iconAtlas, suitJob.icon);
		}


		// Each SuitData is one bonus tier; its equipCount picks the row, and counts outside 3 to 6
		// are ignored. The suit name comes from the first entry.
		var suits = TeldatiaModuleManager.dataModule.equipService.GetSuitDatasByGroupID(suitGroup_);
		if (suits != null && suits.Length > 0)
		{
			GUIModule.SetupText(suitName, suits[0].name);
			for (int i = 0; i < suits.Length; i++)
			{
				switch (suits[i].equipCount)
				{
					case 3:
						SetSuitEffect(suitEffectTitle_3parts, suitEffect_3parts, suits[i]);
						break;
					case 4:
						SetSuitEffect(suitEffectTitle_4parts, suitEffect_4parts, suits[i]);
						break;
					case 5:
						SetSuitEffect(suitEffectTitle_5parts, suitEffect_5parts, suits[i]);
						break;
					case 6:
						SetSuitEffect(suitEffectTitle_6parts, suitEffect_6parts, suits[i]);
						break;
				}
			}
		}
		abilityObject.SetActive(true);
	}

	/// <summary>
	/// 依序逐張載入套裝裝備圖示
	/// </summary>
	private IEnumerator LoadAndSetSuitTexture(ItemData[] itemDatas_)
	{
		// Takes the first item for each equipPart from 0 to 19 in turn, so pieces come out sorted
		// by part with at most one per part. Example: parts {5, 2, 5} give the part 2 item, then
		// the first part 5 item.
		int idx_ = 0;
		List<ItemData> suits = new List<ItemData>();
		int equitpId = 0;
		while (equitpId < 20)
		{
			var equip = itemDatas_.FirstOrDefault(x => { return x.equipPart == equitpId; });
			if (equip != null)
			{
				suits.Add(equip);
			}
			equitpId++;
		}

		while (idx_ < equipIcons.Count)
		{
			if (idx_ < suits.Count)
			{
				// Each load is awaited before the next one starts. The callback indexes with the
				// captured counter, which advances only after the awaited load returns.
				yield return ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<Texture2D>(suits[idx_].spriteName, tex_ =>
				{
					equipIcons[idx_].mainTexture = tex_;
				}));
			}
			else
			{
				equipIcons[idx_].mainTexture = null;
			}
			++idx_;
		}

	}

	/// <summary>
	/// Each positive stat is checked in a fixed order and overwrites the same two labels, so the
	/// last positive stat in that order is the one shown. The IDs 1 to 12 follow the same order.
	/// Example: physicalAtk 10 and hp 50 show the name for ID 9 with " +50".
	/// </summary>
	private void SetSuitEffect(UILabel title_, UILabel value_, SuitData suitData_)
	{
		if (suitData_.physicalAtk > 0)
		{
			title_.text = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(1);
			value_.text = " +" + suitData_.physicalAtk;
		}
		if (suitData_.magicAtk > 0)
		{
			title_.text = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(2);
			value_.text = " +" + suitData_.magicAtk;
		}
		if (suitData_.physicalDef > 0)
		{
			title_.text = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(3);
			value_.text = " +" + suitData_.physicalDef;
		}
		if (suitData_.magicDef > 0)
		{
			title_.text = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(4);
			value_.text = " +" + suitData_.magicDef;
		}
		if (suitData_.cri > 0)
		{
			title_.text = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(5);
			value_.text = " +" + suitData_.cri;
		}
		if (suitData_.atkSpeed > 0)
		{
			title_.text = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(6);
			value_.text = " +" + suitData_.atkSpeed;
		}
		if (suitData_.hit > 0)
		{
			title_.text = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(7);
			value_.text = " +" + suitData_.hit;
		}
		if (suitData_.dodge > 0)
		{
			title_.text = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(8);
			value_.text = " +" + suitData_.dodge;
		}
		if (suitData_.hp > 0)
		{
			title_.text = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(9);
			value_.text = " +" + suitData_.hp;
		}
		if (suitData_.spMax > 0)
		{
			title_.text = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(10);
			value_.text = " +" + suitData_.spMax;
		}
		if (suitData_.moveSpeed > 0)
		{
			title_.text = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(11);
			value_.text = " +" + suitData_.moveSpeed;
		}
		if (suitData_.resistant > 0)
		{
			title_.text = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(12);
			value_.text = " +" + suitData_.resistant;
		}
	}

	/// <summary>
	/// 沒有相符合的套裝資料 清除卻更資訊
	/// </summary>
	public void ClearSuitInfo(bool isOpenNoSuitBuffHint_)
	{
		// Leaves the suit name and job icon as they were.
		for (int i = 0; i < equipIcons.Count; i++)
		{
			equipIcons[i].mainTexture = null;
		}
		suitEffectTitle_3parts.text = string.Empty;
		suitEffectTitle_4parts.text = string.Empty;
		suitEffectTitle_5parts.text = string.Empty;
		suitEffectTitle_6parts.text = string.Empty;
		suitEffect_3parts.text = string.Empty;
		suitEffect_4parts.text = string.Empty;
		suitEffect_5parts.text = string.Empty;
		suitEffect_6parts.text = string.Empty;
		abilityObject.SetActive(false);
	}


	public void OnClick_CloseButton()
	{
		// The callback runs before OnClose.
		if (closeEndFunc != null)
		{
			closeEndFunc();
		}
		OnClose();
	}


	#endregion
}
