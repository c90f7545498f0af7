/*
 * Shows one pack item in the bag UI: its name, its description, and the use button that matches
 * its item type. nowButtenType records which type's button is showing, with -1 meaning none after
 * CloseAllButton. ShowWindows reads that field and thisItem to open a use window, a material hint
 * or a gem window. UpdateData must therefore run before ShowWindows.
 */
using UnityEngine;
using Packet;

public class PackItemContent : UIGetSaveData
{
	[Tooltip("圖示")]
	public UISprite Icon;
	[Tooltip("名字")]
	public UILabel ItemName;
	[Tooltip("描述")]
	public UILabel Description;
	[Tooltip("使用按鈕")]
	public GameObject[] UsedButton;
	[Tooltip("跳窗")]
	public GameObject[] UsedWindow;
	[Tooltip("TextureIcon")]
	public UITexture TextureIcon;

	/// <summary>
	/// Holds 0 by default until CloseAllButton first sets it to -1.
	/// </summary>
	private int nowButtenType;
	
	public override void ClearData ()
	{
		SetupText (ItemName, string.Empty);
		SetupText (Description, string.Empty);

		if (UsedButton != null)
		{
			CloseAllButton ();
		}

		if (TextureIcon != null)
		{
			TextureIcon.gameObject.SetActive (false);
		}

		if (gameObject.activeSelf)
		{
			gameObject.SetActive (false);
		}
	}

	private Pack thisItem;
	public override void UpdateData ()
	{
		thisItem = (Pack)saveObj;
		if (thisItem == null)
		{
			ClearData ();
			return;
		}

		SetupText (ItemName, thisItem.detail.name);
		SetupText (Description, thisItem.detail.packDescription);

		// A type change hides every button first, so only the new type's button ends up visible;
		// for the same type, the buttons are left as they are.
		if (thisItem.detail.type != nowButtenType)
		{
			CloseAllButton ();
		}
		ShowButton (thisItem.detail.type);
	}

	void SetupText (UILabel iLabel, string iText)
	{
		if (iLabel != null)
		{
			iLabel.text = iText;
		}
	}

	/// <summary>
	/// True only for EFFECT items whose effect equals one of five parameter values; every other
	/// case returns false.
	/// </summary>
	private bool IsShowUseButton (Pack item)
	{
		if (item.detail.type == Constants.ItemType.EFFECT)
		{
			if (item.detail.effect == ParameterData.Find (ParameterEnum.ITEM_EFFECT_MISSION_MAIN_LINE) ||
			    item.detail.effect == ParameterData.Find (ParameterEnum.ITEM_EFFECT_MISSION_NORMAL) ||
			    item.detail.effect == ParameterData.Find (ParameterEnum.ITEM_EFFECT_KNIGHTS_EXP) ||
			    item.detail.effect == ParameterData.Find (ParameterEnum.ITEM_EFFECT_CHEST) ||
			    item.detail.effect == ParameterData.Find (ParameterEnum.ITEM_EFFEC_VIP_EXP_ADDITION))
			{
				return true;
			}
            
			return false;
		}
        
		return false;
	}

	/// <summary>
	/// Only EFFECT (slot 0) and MATERIAL (slot 1) have buttons. Other types are still recorded as
	/// the current type with no button shown, which lets ShowWindows reach its GEM case.
	/// </summary>
	void ShowButton (int type)
	{
		if (nowButtenType != type)
		{
			switch (type)
			{
			case Constants.ItemType.EFFECT:
				UsedButton [0].SetActive (true);
				break;
			
			case Constants.ItemType.MATERIAL:
				UsedButton [1].SetActive (true);
				break;
			}
			
			nowButtenType = type;
		} else
		{
			return;
		}
	}

	void CloseAllButton ()
	{
		for (int i = 0; i < UsedButton.Length; i++)
		{
			UsedButton [i].SetActive (false);
		}
        
		nowButtenType = -1;
	}

	/// <summary>
	/// Uses the type recorded by ShowButton rather than re-reading the item. EFFECT items open
	/// window 4 when effect is 18 and value2 is nonzero, otherwise window 0. A gem with no forging
	/// data shows a floating limit message instead of window 3.
	/// </summary>
	public void ShowWindows ()
	{
		switch (nowButtenType)
		{
		case Constants.ItemType.EFFECT:
			if (thisItem.detail.effect == 18 &&
			    thisItem.detail.value2 != 0)
			{
				UsedWindow [4].GetComponent<UseItemWindow> ().usedItem = thisItem;
				UsedWindow [4].SetActive (true);
			} else
			{
				UsedWindow [0].GetComponent<UseItemWindow> ().usedItem = thisItem;
				UsedWindow [0].SetActive (true);
			}
			break;

		case Constants.ItemType.MATERIAL:
            GetEquipMaterialHintWindow.OpenByResources (thisItem.detail);
			break;

		case Constants.ItemType.GEM:
			if (thisItem.detail.forgingId == null ||
			    thisItem.detail.forgingEquip == null)
			{
				FloatingMessage.OpenByResources (TeldatiaModuleManager.dataModule.GetGameText (GameTextEnum.GEM_SYNTHESIS_REACHED_THE_LIMIT));
			} else
			{
				UsedWindow [3].GetComponent<GemUpWindow> ().usedItem = thisItem;
				UsedWindow [3].SetActive (true);
			}
			break;
		}
	}
}
