/*
 * Shows a store window where the player browses VIP levels, reads each level's perks, and buys
 * that level's reward bundle with in-game coins. OpenByResources reuses the live instance or
 * creates one, and OpenByScene then loads the VIP tables and starts UpdateContentList.
 * UpdateContentList clears the grid and reward slots and hands off to CreateVipData, which
 * rebuilds the labels, prices and buy-button state. Up, Next and the all-perks toggle change the
 * shown level or view and rerun the same rebuild. Every click handler passes through
 * CanClickCheck, which blocks further clicks for half a second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using LitJson;
using Packet;
using UnityEngine;

public class IAPStoreVIPWindow : FrontView
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so OpenByResources creates a new window only when
    /// none is alive.
    /// </summary>
    private static IAPStoreVIPWindow inst;

    public GameObject vipPrefab;
    public UIGrid vipGrid;
    public UILabel vipContentLabel;
    public UILabel vipContentTitleBigLabel;
    public UILabel vipContentTitle1Label;
    public UILabel vipContentTitle2Label;

    public GameObject vipAllPrefab;
    public UIGrid vipAllGrid;
    public UILabel vipAllContentLabel;

    public UIButton Btn_Up;
    public UIButton Btn_Next;
    public GameObject soldout;
    public GameObject mask;

    public GameObject Btn_VipNotBuy;
    public UIButton Btn_VipBuy;

    public UILabel bonusTitleLabel;
    public UILabel originalCostLabel;
    public UILabel sellCostLabel;
    [SerializeField]
    List<GameObject> itemRewardObjectList;

    public UIButton Btn_vipAll;
    public GameObject vipContentView;
    public GameObject vipAllView;

    public UISprite Bar_exp;
    public UILabel vipExp;
    public UILabel vipExpUpNeedTip;

    public GameObject vipMessageWindow;
    public UILabel vipMessageWindowTitle;
    public UILabel vipMessageWindowPrice;
    public GameObject vipTopLabel;

    public UIPanel vipContentListPanel;
    public UIPanel vipAllContentListPanel;
    public UIPanel messagePanel;

    /// <summary>
    /// Level currently being browsed. The Up and Next handlers keep it between vipStart and vipTop,
    /// so level 0 is never shown.
    /// </summary>
    private int vipLevel = 1;
    private bool vipAllViewOn;

    private int playerVipLevel;
    private int playerVipExp;
    private VipData[] vipData;
    private VipRewardData[] VipRewardData;
    private IVipService vipService;
    private int playerECoin;
    private int vipSellPrice;
    private int vipNeedECoin;
    private int vipStart = 1;
    /// <summary>
    /// These are defaults only. OpenByScene resets vipTop and vipLength from the loaded table, so a
    /// 16-entry table gives vipLength 16 and vipTop 15.
    /// </summary>
    private int vipTop = 15;
    private int vipLength = 16;
    /// <summary>
    /// Click gate shared by all handlers; see CanClickCheck.
    /// </summary>
    private bool canClick = true;
    private System.Action closeFunc;

    private void Awake()
    {
        inst = this;
    }

    public static void OpenByResources(System.Action _closeFunc = null)
    {
        if (inst == null)
        {
            FrontView.GetFrontView<IAPStoreVIPWindow>(delegate(IAPStoreVIPWindow vip)
            {
                vip.OpenByScene(_closeFunc);
            });
        }
        else
        {
            inst.OpenByScene(_closeFunc);
        }
    }

    private void OpenByScene(System.Action _closeFunc = null)
    {
        closeFunc = _closeFunc;
        vipService = TeldatiaModuleManager.dataModule.vipService;
        vipData = vipService.GetVipData();
        vipLength = vipData.Length;
        vipTop = vipLength - 1;
        VipRewardData = vipService.GetVipRewardData();
        init();
        Open();
        // The content, all-perks and message panels are drawn one depth above the window's panel
        // so they sit on top of it.
        vipContentListPanel.depth = panel.depth + 1;
        vipAllContentListPanel.depth = panel.depth + 1;
        messagePanel.depth = panel.depth + 1;
        StartCoroutine(UpdateContentList(vipGrid, vipPrefab, vipData[vipLevel].vipContent, vipContentLabel));
    }

    private void init()
    {
        playerVipLevel = TeldatiaModuleManager.dataModule.playerService.vipLevel;
        playerVipExp = TeldatiaModuleManager.dataModule.playerService.vipExp;
        playerECoin = TeldatiaModuleManager.dataModule.playerService.ECoin;
        // A level-0 player starts browsing at level 1, since browsing runs from vipStart upward.
        if (playerVipLevel == 0)
        {
            vipLevel = 1;
        }
        else
        {
            vipLevel = playerVipLevel;
        }
    }

    private IEnumerator UpdateContentList(UIGrid _grid, GameObject _prefab, string _str, UILabel _label)
    {

        // Old reward slots are cleared and the service's reward list is rebuilt for vipLevel
        // before CreateVipData reads vipRewardInfoList.
        for (int i = 0; i < itemRewardObjectList.Count; i++)
        {
            itemRewardObjectList[i].GetComponent<IAPStoreVIPRewardController>().ClearSetupData();
        }
        vipService.setVipRewardInfoList(vipLevel);
        for (int i = 0; i < _grid.transform.childCount; i++)
        {
            var obj = _grid.transform.GetChild(i).gameObject;
            // Destroy takes effect only later in the frame. CreateVipData therefore waits for the
            // end of the frame before Reposition, which keeps the old rows out of the layout.
            UnityEngine.Object.Destroy(obj);
        }

        yield return StartCoroutine(CreateVipData(_grid, _prefab, _str, _label));
    }

    private IEnumerator CreateVipData(UIGrid _grid, GameObject _prefab, string _str, UILabel _label)
    {
        yield return new WaitForEndOfFrame();

        UpdatePlayerVipUI();

        // The all-perks button is shown only to players at level vipStart or above.
        Btn_vipAll.gameObject.SetActive(playerVipLevel >= vipStart ? true : false);
        // The title takes the browsed level's name and the exp stored on the previous entry,
        // because an entry's exp is the target for reaching the next level; viewing level 3 shows
        // vipData[2].exp. The formatted text must split into at least two lines.
        string titleStr = string.Format(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.VIP_CONTENT_TITLE), vipData[vipLevel].className, vipData[vipLevel - 1].exp);
        var titleStrText = Regex.Split(titleStr, "\n");
        vipContentTitle1Label.text = titleStrText[0];
        vipContentTitle2Label.text = titleStrText[1];

        var vipText = Regex.Split(_str, "\n");
        // Builds one row per line of _str: the line is written into _label, then the prefab is
        // cloned under the grid.
        for (int i = 0; i < vipText.Length; i++)
        {
            
            _label.text = vipText[i];
            GameObject _vipContentLabel = CreateUtils.CreateByPrefab(_prefab, _grid.transform, true);

            _vipContentLabel.SetActive(true);
        }

        _grid.Reposition();

        bonusTitleLabel.text = vipService.GetVipRewardData()[vipLevel].name;
        vipMessageWindowTitle.text = vipService.GetVipRewardData()[vipLevel].name;
        string oldPriceStr = string.Format("[s]{0}[/s]", vipService.GetVipRewardData()[vipLevel].originPrice);
        originalCostLabel.text = oldPriceStr;
        vipSellPrice = vipService.GetVipRewardData()[vipLevel].sellPrice;
        sellCostLabel.text = vipSellPrice.ToString();
        vipMessageWindowPrice.text = vipSellPrice.ToString();
        UpdateVipBuyBtnUI();

        // Fills one reward slot per reward entry, so itemRewardObjectList must hold at least as
        // many slots as vipRewardInfoList has entries.
        for (int i = 0; i < vipService.vipRewardInfoList.Count; i++)
        {
            itemRewardObjectList[i].GetComponent<IAPStoreVIPRewardController>().SetupData(i);
        }
        LoadingAnimation.Close();
    }
    private void UpdatePlayerVipUI()
    {
        vipContentTitleBigLabel.text = string.Format(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.VIP_TITLE), vipData[playerVipLevel].className);
        // Computes the exp still needed for the next level and the coins that cover it. The
        // quotient by the conversion parameter is truncated toward zero, so with 250 exp left and
        // a rate of 100 the tip shows 2.
        int vipNeedExp = vipData[playerVipLevel].exp - playerVipExp;
        vipNeedECoin = (int)(vipNeedExp / ParameterData.Find(ParameterEnum.VIP_EXP_DIAMOND_CONVERSION));
        string vipLevelUpNeedTip = string.Format(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.VIP_LEVELUP_CONTENT), vipNeedExp, vipNeedECoin);
        // At or above vipTop the bar is full, and the exp text shows the same value on both sides,
        // taken from the entry before vipTop.
        if (playerVipLevel >= vipTop)
        {
            Bar_exp.fillAmount = 1;
            vipExp.text = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.MAIL_MAX_DIVIDE, vipData[vipTop - 1].exp, vipData[vipTop - 1].exp);
            vipTopLabel.SetActive(true);
            vipExpUpNeedTip.text = string.Empty;
        }
        else
        {
            // Example: 300 exp against a 1000 target gives a fill of 0.3.
            Bar_exp.fillAmount = (float)playerVipExp / (float)vipData[playerVipLevel].exp;
            vipExp.text = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.MAIL_MAX_DIVIDE, playerVipExp, vipData[playerVipLevel].exp);
            vipExpUpNeedTip.text = vipLevelUpNeedTip;
        }
    }

    private void UpdateVipBuyBtnUI()
    {

        // The buy states need one purchase entry per level. With fewer entries, all buy controls
        // stay hidden.
        if (vipService.vipRewardBuyInfoList.Count >= vipLength)
        {
            // Levels above the player's own show the locked button, whose click only shows a
            // floating message.
            if (vipLevel > playerVipLevel)
            {
                Btn_VipNotBuy.SetActive(true);
                Btn_VipBuy.gameObject.SetActive(false);
                soldout.SetActive(false);
                mask.SetActive(false);
            }
            else if (vipService.vipRewardBuyInfoList[vipLevel] < 0)
            {
                Btn_VipNotBuy.SetActive(false);
                Btn_VipBuy.gameObject.SetActive(true);
                soldout.SetActive(true);
                mask.SetActive(true);

            }
            else
            {
                Btn_VipNotBuy.SetActive(false);
                Btn_VipBuy.gameObject.SetActive(true);
                soldout.SetActive(false);
                mask.SetActive(false);
            }
        }
        else
        {
            Btn_VipNotBuy.SetActive(false);
            Btn_VipBuy.gameObject.SetActive(false);
            soldout.SetActive(false);
            mask.SetActive(false);
        }


    }

    public void OnUpClick()
    {
        if (CanClickCheck())
        {
            // Up steps down one level and wraps from vipStart to vipTop; with vipTop 15, Up at
            // level 1 shows level 15.
            if (vipLevel >= (vipStart + 1))
            {
                vipLevel -= 1;
            }
            else    
            {
                vipLevel = vipTop;
            }
            StartCoroutine(UpdateContentList(vipGrid, vipPrefab, vipData[vipLevel].vipContent, vipContentLabel));
        }
    }

    public void OnNextClick()
    {
        if (CanClickCheck())
        {

            // Next steps up one level and wraps from vipTop back to vipStart; with vipTop 15, Next
            // at level 15 shows level 1.
            if (vipLevel >= vipStart && vipLevel < vipTop)
            {
                vipLevel += 1;
            }
            else         
            {
                vipLevel = vipStart;
            }
            StartCoroutine(UpdateContentList(vipGrid, vipPrefab, vipData[vipLevel].vipContent, vipContentLabel));
        }
    }

    public void OnVipAllClick()
    {
        if (CanClickCheck())
        {
            // The all-perks view always shows the player's own level, not the browsed one, and
            // hides Up and Next while it is open. Switching back rebuilds the browsed level.
            if (vipAllViewOn)
            {
                vipContentView.SetActive(true);
                vipAllView.SetActive(false);
                vipAllViewOn = false;
                Btn_Up.gameObject.SetActive(true);
                Btn_Next.gameObject.SetActive(true);
                StartCoroutine(UpdateContentList(vipGrid, vipPrefab, vipData[vipLevel].vipContent, vipContentLabel));
            }
            else
            {
                vipContentView.SetActive(false);
                vipAllView.SetActive(true);
                vipAllViewOn = true;
                Btn_Up.gameObject.SetActive(false);
                Btn_Next.gameObject.SetActive(false);
                StartCoroutine(UpdateContentList(vipAllGrid, vipAllPrefab, vipData[playerVipLevel].vipAllContent, vipAllContentLabel));
            }
        }
    }

    public void OnBuyVipBtnClick()
    {
        if (CanClickCheck())
        {
            vipMessageWindow.SetActive(true);
        }
    }

    public void OnBuyVipRewardClick()
    {
        if (CanClickCheck() == false)
        {
            return;
        }
        // This comparison uses the coin count cached by init, not a fresh read from the player
        // service.
        if (playerECoin >= vipSellPrice)
        {
            // A full bag opens a dialog whose buttons either buy anyway through BuyVipReward or
            // switch to the bag view.
            if (GetIsItemFullId() > 0)
            {
                var dataModule = TeldatiaModuleManager.dataModule;
                var item = dataModule.bagService.GetItemDataById(GetIsItemFullId());
                var str = string.Format(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.STORE_FULL_MAX_BUY), item.name);
                NewMessageWindow.Subtitle(dataModule.GetGameText(GameTextEnum.STORE_FULL_TITLE), str, dataModule.GetGameText(GameTextEnum.STORE_FULL_MAX_ITEM), true,
                        BuyVipReward,
                        TeldatiaModuleManager.guiModule.ChangeViewToBagSystem,
                        dataModule.GetGameText(GameTextEnum.STORE_FULL_KEEP_BUY), dataModule.GetGameText(GameTextEnum.STORE_FULL_CLEAR_BAG), false);
            }
            else
            {
                BuyVipReward();
            }
        }
        else
        {
            // With too few coins, the coin purchase window opens for the price. When it finishes,
            // BuyEndRefreshDataFunc rereads player data and rebuilds the current level.
            BuyDiamondWindow.OpenByResources(vipSellPrice, () => BuyEndRefreshDataFunc());
            vipMessageWindow.SetActive(false);
        }
    }
    private void BuyEndRefreshDataFunc()
    {
        init();
        StartCoroutine(UpdateContentList(vipGrid, vipPrefab, vipData[vipLevel].vipContent, vipContentLabel));
    }


    /// <summary>
    /// Returns the item ID of the first reward whose bag slot is full, or -1 when none is, so
    /// callers test for a value above zero.
    /// </summary>
    private long GetIsItemFullId()
    {
        long  maxItemId = -1;
        for (int i = 0; i < vipService.vipRewardInfoList.Count; i++)
        {
            if (TeldatiaModuleManager.dataModule.bagService.IsItemFull(vipService.vipRewardInfoList[i].itemID))
            {
                maxItemId = vipService.vipRewardInfoList[i].itemID;
                break;
            }
        }
        return maxItemId;
    }

    private void BuyVipReward()
    {
        // The service reads rewardVipLevel to know which level's bundle to buy, so it is set
        // before the request.
        TeldatiaModuleManager.dataModule.vipService.rewardVipLevel = vipLevel;
        LoadingAnimation.Open(LoadingAnimationType.NoMask);
        TeldatiaModuleManager.dataModule.vipService.GetBuyVipReward((errorCode, getReward) =>
            {
                LoadingAnimation.Close();
                if (errorCode == 0)
                {
                    // On success the level is marked bought, and coins are deducted both locally
                    // and in the player service. The rewards go to the bag, and the reward window
                    // refreshes the buy buttons when it closes.
                    vipService.vipRewardBuyInfoList[vipLevel] = -1;
                    playerECoin = playerECoin - vipSellPrice;
                    TeldatiaModuleManager.dataModule.playerService.ECoin = playerECoin;
                    TeldatiaModuleManager.dataModule.bagService.AddAcquisition(getReward);
                    vipMessageWindow.SetActive(false);
                    
                    RewardWindow.OpenByResources(getReward, () => UpdateVipBuyBtnUI());
                }
                else
                {
                    NewMessageWindow.ErrorCode(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.ERROR_MESSAGE_TITLE), errorCode);
                }
            });
    }

    public void OnNotBuyVipBtnClick()
    {
        if (CanClickCheck())
        {
            FloatingMessage.OpenByResources(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.VIP_LEVEL_NOT_ENOUGH));
        }
    }

    public void OnCloseClick()
    {
        if (CanClickCheck())
        {
            if (closeFunc != null)
            {
                closeFunc();
            }
            // closeFunc runs before the window is destroyed; OnDestroy then clears inst.
            Destroy(inst.gameObject);
        }
    }

    public void OnVipMessageWindowCloseClick()
    {
        if (CanClickCheck())
        {
            vipMessageWindow.SetActive(false);
        }
    }

    public void OnIAPClick()
    {
        if (CanClickCheck())
        {
            // Players at vipTop or above go to the IAP store. Everyone else gets the coin purchase
            // window with the total coins they would need to hold: their current balance plus
            // vipNeedECoin from UpdatePlayerVipUI.
            if (playerVipLevel >= vipTop)
            {
                TeldatiaModuleManager.guiModule.ChangeViewToIapStore();
            }
            else
            {
                int _vipNeedECoin = vipNeedECoin + playerECoin ;
                BuyDiamondWindow.OpenByResources(_vipNeedECoin,() => BuyEndRefreshDataFunc());
            }
        }
    }

    /// <summary>
    /// Returns true for the first click and false until DelayClick resets the flag 0.5 seconds
    /// later. The button that opens the full-bag dialog uses up the gate, so BuyVipReward called
    /// from that dialog is not gated.
    /// </summary>
    public bool CanClickCheck()
    {
        if (canClick)
        {
            canClick = false;
            StartCoroutine(DelayClick());
            return true;
        }
        return false;
    }

    IEnumerator DelayClick()
    {
        yield return new WaitForSeconds(0.5f);
        canClick = true;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        inst = null;
    }
}
