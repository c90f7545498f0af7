/*
 * Keeps a single live window that states how many diamonds are missing and lists the packs to buy.
 * OpenByResources reuses the live instance or asks GetFrontView to create one. OpenByScene stores
 * the three callbacks and shows the message, then waits behind a loading mask for the IAP module's
 * GetVersion reply before asking it for the packs that cover the need. Each pack row calls
 * OnBuyClick. On result 0 it closes the window and calls the success callback; any other result
 * shows the error code and calls the failure callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Offered when diamonds run short: the IAP store's diamond packs that cover the need, each with
/// its buy button. A purchase goes through the IAP module and its store's billing.
/// </summary>
public class BuyDiamondWindow : FrontView
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so null means no window exists yet and one has to be
	/// loaded.
	/// </summary>
	private static BuyDiamondWindow inst;

	[SerializeField]
	private UILabel messageText;
	[SerializeField]
	private UIGrid itemGrid;
	[SerializeField]
	private GameObject originItemPrefab;

	private List<IapItem> items = new List<IapItem>();
	private Action closeEndFunc;
	private Action buySuccessFunc;
	private Action buyFailFunc;

	private void Awake()
	{
		inst = this;
	}

	public static void OpenByResources(int needECoin, Action _closeEndFunc = null, Action _buySuccessFunc = null, Action _buyFailFunc = null)
	{
		if (inst == null)
		{
			GetFrontView<BuyDiamondWindow>(win => win.OpenByScene(needECoin, _closeEndFunc, _buySuccessFunc, _buyFailFunc));
		}
		else
		{
			inst.OpenByScene(needECoin, _closeEndFunc, _buySuccessFunc, _buyFailFunc);
		}
	}

	private void OpenByScene(int needECoin, Action _closeEndFunc, Action _buySuccessFunc, Action _buyFailFunc)
	{
		closeEndFunc = _closeEndFunc;
		buySuccessFunc = _buySuccessFunc;
		buyFailFunc = _buyFailFunc;
		messageText.text = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.MESSAGE_NOT_ENOUGH_ECOIN, needECoin);
		originItemPrefab.SetActive(false);
		Open();

		LoadingAnimation.Open(LoadingAnimationType.NoMask);
		TeldatiaModuleManager.iapSdkModule.GetVersion(errorCode =>
		{
			LoadingAnimation.Close();
			ShowItems(TeldatiaModuleManager.iapSdkModule.GoodECoinList(needECoin));
		});
	}

	private void ShowItems(List<IapSdkModule.sellItemDetail> sellItems)
	{
		// Rows are only ever added here, never destroyed; rows left over from an earlier, longer
		// list get null data in the loop below.
		while (items.Count < sellItems.Count)
		{
			IapItem item = CreateUtils.CreateByPrefab<IapItem>(originItemPrefab, itemGrid.transform, true);
			item.name = "item" + items.Count;
			item.onBuyClickEvent = OnBuyClick;
			items.Add(item);
		}
		for (int i = 0; i < items.Count; i++)
		{
			items[i].GetComponent<UISaveData>().SetData(i < sellItems.Count ? sellItems[i] : null);
		}
		itemGrid.Reposition();
	}

	private void OnBuyClick(int productId)
	{
		LoadingAnimation.Open(LoadingAnimationType.NoMask);
		TeldatiaModuleManager.iapSdkModule.BuyOneProduct(productId, result =>
		{
			LoadingAnimation.Close();
			if (result == 0)
			{
				OnCloseClick();
				if (buySuccessFunc != null)
				{
					buySuccessFunc();
				}
				return;
			}
			NewMessageWindow.ErrorCode(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.ERROR_MESSAGE_TITLE), result);
			if (buyFailFunc != null)
			{
				buyFailFunc();
			}
		});
	}

	public void OnCloseClick()
	{
		OnClose();
		if (closeEndFunc != null)
		{
			closeEndFunc();
		}
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		inst = null;
	}
}
