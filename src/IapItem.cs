/*
 * Fills one row of the in-app purchase list from the item data it is given and forwards buy
 * clicks. UpdateData reads an IapSdkModule.sellItemDetail and hides the row when there is none.
 * Otherwise it sets the icon, title, description and price, plus a second line showing either the
 * coin total or the days left. checkTag then picks the tag and frame sprites. OnBuyClick updates
 * the purchase module's activity flags for normal items before raising onBuyClickEvent with the
 * product ID.
 */
using Packet;
using System;
using UnityEngine;

public class IapItem : UIGetSaveData
{
    [Tooltip("購買標題")]
    public UILabel title;
    [Tooltip("說明第一段")]
    public UILabel firstLine;
    [Tooltip("說明第二段")]
    public UILabel secondLine;
    [Tooltip("小圖示")]
    public UITexture iconSprite;
    [Tooltip("標籤")]
    public UISprite tagSprite;
    [Tooltip("花費")]
    public UILabel needCost;
    [Tooltip("購買按鈕")]
    public UIButton buyButton;
    [Tooltip("限購文字")]
    public GameObject buyCountMsg;

    /// <summary>
    /// Text built by content for the first description line. It keeps its previous value when
    /// buyMessage matches no known key.
    /// </summary>
    string buyContent;
    [Tooltip("商品項目列表底圖")]
    /// <summary> 商品項目列表底圖 </summary>
    public UISprite bgListSprite;
    [Tooltip("幣別")]
    public UILabel currency;

    /// <summary>
    /// Receives the product ID when the buy button is pressed; with no listener, clicks do nothing.
    /// </summary>
    public System.Action<int> onBuyClickEvent;

    public override void ClearData()
    {
        gameObject.SetActive(false);
    }

    public override void UpdateData()
    {
        var item = GetData<IapSdkModule.sellItemDetail>();

        if (item == null)
        {
            ClearData();
            return;
        }
        GUIModule.SetTexture(iconSprite, item.iconSprite);
        GUIModule.SetupText(title, item.name);
        content(item.buyMessage, item.changeAmount, item.GetBonusAmount(item.itemType), item.anotherValue);
        GUIModule.SetupText(firstLine, buyContent);
        GUIModule.SetupText(needCost, item.costAmount.ToString());
        // The coin total is the base amount plus the bonus, so 100 plus 20 shows 120.
        var amount = item.changeAmount + item.GetBonusAmount(item.itemType);
        if (item.itemType == IapSdkModule.sellItemDetail.enumItemType.normal || item.itemType == IapSdkModule.sellItemDetail.enumItemType.normal_count)
            GUIModule.SetupText(secondLine, TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.IAP_STORE_GET_AMOUNT, amount.ToString(), TeldatiaModuleManager.dataModule.bagService.itemEcoin.detail.name));
        else
        {
            // Other item types show days left instead, and a timeLeft of DateTime.MinValue hides
            // the line. One day is added before subtracting Now and only whole days are shown, so
            // an end 3.5 days away displays 4.
            var datetime = item.timeLeft;
            if (datetime == DateTime.MinValue)
            {
                secondLine.gameObject.SetActive(false);
            }
            else
            {
                datetime = datetime.AddDays(1);
                GUIModule.SetupText(secondLine, TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.MONTH_CARD_LEFT_TIME, (datetime - TeldatiaModuleManager.timeModule.Now).Days.ToString()));
            }
        }
        checkTag(item);
        gameObject.SetActive(true);
        // The click list is cleared before the handler is added so repeated UpdateData calls do
        // not stack handlers.
        buyButton.onClick.Clear();
        if (buyCountMsg != null)
        {
            // The purchase-limit notice shows only for the month_count and normal_count types.
            buyCountMsg.SetActive(item.itemType == IapSdkModule.sellItemDetail.enumItemType.month_count || item.itemType == IapSdkModule.sellItemDetail.enumItemType.normal_count);
        }
        EventDelegate.Add(buyButton.onClick, OnBuyClick);
        if (currency != null)
        {
            currency.text = "TWD.";
        }
    }

    /// <summary>
    /// Each buyMessage key selects a text with its own argument order; keys 02 and 03 also use
    /// anotherValue.
    /// </summary>
    private void content(string str, int changeAmount, int bonusAmount, int anotherValue)
    {
        switch (str)
        {
            case "CASH_STORE_SELL_TEXT_01":
                buyContent = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.CASH_STORE_SELL_TEXT_01, changeAmount, bonusAmount);
                break;
            case "CASH_STORE_SELL_TEXT_02":
                buyContent = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.CASH_STORE_SELL_TEXT_02, anotherValue, bonusAmount);
                break;
            case "CASH_STORE_SELL_TEXT_03":
                buyContent = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.CASH_STORE_SELL_TEXT_03, changeAmount, anotherValue, bonusAmount);
                break;
            case "CASH_STORE_SELL_TEXT_04":
                buyContent = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.CASH_STORE_SELL_TEXT_04, changeAmount, bonusAmount);
                break;
            case "CASH_STORE_SELL_TEXT_05":
                buyContent = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.CASH_STORE_SELL_TEXT_05, changeAmount, bonusAmount);
                break;
        }

    }

    /// <summary>
    /// 設定背景框及Tag
    /// </summary>
    /// <param name="item">Item.</param>
    private void checkTag(IapSdkModule.sellItemDetail item)
    {
        string curIconSrpite = string.Empty;
        string curListFrame = string.Empty;
        // For normal items the first-action flag takes precedence over an active activity, which
        // takes precedence over the item's own tag. normal_count uses fixed sprites, and every
        // other type uses its own tag with the third frame.
        if (item.itemType == IapSdkModule.sellItemDetail.enumItemType.normal)
        {
            curListFrame = "ImgCoinListFrame02";
            if (TeldatiaModuleManager.iapSdkModule.IsFirstActionTime)
            {
                curIconSrpite = "ImgVIPFrame_001";
            }
            else if (item.IsActionTime() != null)
            {
                curIconSrpite = "ImgVIPFrame_003";
            }
            else
            {
                curIconSrpite = item.tagSprite;
            }
        }
        else if (item.itemType == IapSdkModule.sellItemDetail.enumItemType.normal_count)
        {
            curListFrame = "ImgCoinListFrame01";
            curIconSrpite = "ImgVIPFrame_002";
        }
        else
        {
            curListFrame = "ImgCoinListFrame03";
            curIconSrpite = item.tagSprite;
        }
        GUIModule.SetSprite(tagSprite, item.tagAtlas, curIconSrpite);
        GUIModule.SetSprite(bgListSprite, "IAPStoreSystem1Atlas", curListFrame);
    }

    private void OnBuyClick()
    {
        if (onBuyClickEvent == null)
            return;
        var item = GetData<IapSdkModule.sellItemDetail>();
        if (item.itemType == IapSdkModule.sellItemDetail.enumItemType.normal)
        {
            // During the first-action period a normal purchase clears IsCheckFirstActionTime.
            // Otherwise an active random-type activity sets IsRandomPage before the event fires.
            if (!TeldatiaModuleManager.iapSdkModule.IsFirstActionTime)
            {
                if (item.IsActionTime() != null && item.IsActionTime().activityType == IapSdkModule.sellItemDetail.enumActionType.randomType)
                    TeldatiaModuleManager.iapSdkModule.IsRandomPage = true;
            }
            else
                TeldatiaModuleManager.iapSdkModule.IsCheckFirstActionTime = false;
        }
        onBuyClickEvent(item.product_Id);
    }
}
