/*
 * Shows a reward package in a single shared window and can offer to double the rewards for a cost.
 * The static open methods find or create the window instance and pass the package to OpenByScene.
 * OpenByScene resets state, stores the package, opens the window and starts a coroutine that
 * builds one item object per reward, one after another. Once the items are built, the doubling
 * toggle becomes clickable. OnToggle previews doubled amounts on the items that can be doubled,
 * and OnConfirmClick asks the server for the doubled package before closing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static Constants;
using Holoville.HOTween;
using Packet;
using UnityEngine;

public class PackageWindow : RewardWindow
{
    /// <summary>
    /// The single live window: Awake sets it and OnDestroy clears it, so the static openers either
    /// reuse it or ask FrontView for a new one.
    /// </summary>
    private static PackageWindow inst;

    private Package package;

    [SerializeField]
    private UIPanel luckyEffect;
    [SerializeField]
    private GameObject doubleGroup;
    [SerializeField]
    private UILabel costAmountText;
    [SerializeField]
    private UILabel doubleCountText;
    [SerializeField, TooltipAttribute("勾選加倍的元件")]
    private UIToggle checkToggle;

    /// <summary>
    /// Reset to null by Init and never assigned in the code shown, so the null check in
    /// CreateRewards always passes while this stays unset.
    /// </summary>
    private RewardItemObject luckyShopCoinItemObject;
    private RewardItemObject luckyItemObject;
    private bool isToggle;
    private bool hasToggleInit;
    /// <summary>
    /// Number of times this package may be doubled; 0 in no-double mode, which keeps the toggle
    /// collider off because doubleCount &lt; 0 fails.
    /// </summary>
    private int maxDoubleCount;
    /// <summary>
    /// Runs before OnConfirm once the player confirms, and only after a successful double request
    /// when doubling is ticked.
    /// </summary>
    private Action confirmEndFunc;

    protected override void Awake()
    {
        inst = this;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        inst = null;
    }

    public static void OpenNoDoubleByResources(Package _package, Action _confirmEndFunc = null)
    {
        OpenByResources(_package, 0, false, _confirmEndFunc);
    }

    public static void OpenDoubleByResources(Package _package, int _maxDoubleCount, Action _confirmEndFunc = null)
    {
        OpenByResources(_package, _maxDoubleCount, true, _confirmEndFunc);
    }

    /// <summary>
    /// A null package does nothing. With no live window, FrontView supplies one through its
    /// callback, so opening can finish after this method returns.
    /// </summary>
    private static void OpenByResources(Package _package, int _maxDoubleCount, bool _isDoubleMode, Action _confirmEndFunc = null)
    {
        if (_package == null)
        {
            return;
        }

        if (inst == null)
        {
            FrontView.GetFrontView<PackageWindow>(delegate(PackageWindow packageWin)
                {
                    packageWin.OpenByScene(_package, _maxDoubleCount, _isDoubleMode, _confirmEndFunc);
                });
        }
        else
        {
            inst.OpenByScene(_package, _maxDoubleCount, _isDoubleMode, _confirmEndFunc);
        }
    }

    private void OpenByScene(Package _package, int _maxDoubleCount, bool _isDoubleMode, Action _confirmEndFunc)
    {
        // Init must run before SetDoubleCountText, because the text uses the maxDoubleCount that
        // Init stores. GetPackageData must also run first, because it sets the package that is
        // read next.
        Init(_maxDoubleCount, _isDoubleMode, _confirmEndFunc);
        GetPackageData(_package);
        if (_isDoubleMode)
        {
            SetDoubleCountText(package.doubleCount);
        }
        Open();
        SetRewardAnchor();
        StartCoroutine(StartCreatePackage());
    }

    private void Init(int _maxDoubleCount, bool _isDoubleMode, Action _confirmEndFunc)
    {
        Init();
        maxDoubleCount = _maxDoubleCount;
        confirmEndFunc = _confirmEndFunc;
        isToggle = false;
        if (checkToggle.value)
        {
            // The reset call is swallowed by OnToggle, so no double preview runs on old items.
            hasToggleInit = false;
            checkToggle.value = false;
        }
        doubleGroup.SetActive(_isDoubleMode);
        costAmountText.text = ParameterData.Find(ParameterEnum.DOUBLE_COST).ToString();
        // Keeps the player from ticking the toggle while items are still being built.
        // StartCreatePackage turns the collider back on at the end.
        checkToggle.GetComponent<Collider>().enabled = false;
        luckyEffect.gameObject.SetActive(false);
        luckyShopCoinItemObject = null;
        luckyItemObject = null;
    }

    private void SetDoubleCountText(int doubleCount)
    {
        // Shows the remaining doubles: with max 3 and doubleCount 1 the text is "(2/3)". A preview
        // with the toggle ticked passes doubleCount + 1 and gives "(1/3)".
        doubleCountText.text = string.Format("({0}/{1})", maxDoubleCount - doubleCount, maxDoubleCount);
    }

    private void GetPackageData(Package _package)
    {
        package = _package;
        GetAcquisitionData(_package);
    }

    private IEnumerator StartCreatePackage()
    {
        if (package.IsLucky())
        {
            // Puts the lucky effect two layers above the window panel, one layer above the reward
            // list panel that CreateRewards sets to panel.depth + 1.
            luckyEffect.depth = panel.depth + 2;
            luckyEffect.gameObject.SetActive(true);
        }

        // 創建物品。
        yield return StartCoroutine(CreateRewards());

        confirmButton.isEnabled = true;
        confirmButton.SetState(UIButtonColor.State.Normal, true);
        // The toggle is enabled only while doubles remain. For example, with max 3 and doubleCount
        // 3 it stays disabled.
        checkToggle.GetComponent<Collider>().enabled = package.doubleCount < maxDoubleCount;
    }

    /// <summary>
    /// Reuses pooled item objects and creates only the ones still missing. Each item is filled by
    /// matching its index in itemPacks, which assumes itemList holds at least as many objects.
    /// </summary>
    protected override IEnumerator CreateRewards()
    {
        if (itemList == null)
        {
            itemList = new List<RewardItemObject>();
        }

        if (totalItemCount <= 0)
        {
            yield break;
        }

        // 抓出需要的物品數量。
        int addCount = totalItemCount - itemList.Count;

        // 創建不足的物品。
        if (addCount > 0)
        {
            while (addCount > 0)
            {
                // One object is created per frame, so a large package does not stall a single
                // frame.
                itemList.Add(CreateUtils.CreateByPrefab<RewardItemObject>(originItemPrefab, rewardGrid.transform, true));
                addCount--;
                yield return null;
            }
        }

        // 先關掉全部物品的動畫表現。
        for (int i = 0; i < itemList.Count; i++)
        {
            // Closes every pooled object, including leftovers from an earlier, larger package,
            // before this package's items are filled.
            itemList[i].Close();
        }

        // 顯示物品parent。
        rewardGrid.gameObject.SetActive(true);

        // 更正物品panel的depth。
        rewardListPanel.depth = panel.depth + 1;

        // 逐步檢查其每個物品的資料型態，並作出相對應操作。
        for (int i = 0; i < itemPacks.Count; i++)
        {
            Coroutine luckyCoroutine = null;
            if (itemPacks[i] is Pack)
            {
                Pack pack = (Pack)itemPacks[i];
                if (package.IsLucky())
                {
                    if (pack.itemId.Equals(ItemId.SHOP_COIN) && luckyShopCoinItemObject == null)
                    {
                        itemList[i].SetItem(pack.detail, pack.amount, true);
                    }
                    else if (package.luckyPack.Contains(pack) && pack.amount.Equals(package.luckyPack.FirstOrDefault(x => x.id == pack.id).amount))
                    {
                        luckyItemObject = itemList[i];
                        itemList[i].SetItem(pack.detail, pack.amount, true);
                        luckyCoroutine = StartCoroutine(luckyItemObject.StartDynamicDouble(true, true, true));
                    }
                    else
                    {
                        itemList[i].SetItem(pack.detail, pack.amount, false);
                    }
                }
                else
                {
                    itemList[i].SetItem(pack.detail, pack.amount, false);
                }
            }
            else if (itemPacks[i] is Equipment)
            {
                itemList[i].SetEquipment((Equipment)itemPacks[i], false);
            }
            else if (itemPacks[i] is Treasure)
            {
                itemList[i].SetTreasure((Treasure)itemPacks[i], false);
            }
            else if (itemPacks[i] is HolyTreasure)
            {
                itemList[i].SetHolyTreasure((HolyTreasure)itemPacks[i], false);
            }
            else if (itemPacks[i] is ActivityBonus)
            {
                itemList[i].SetActivityBonus((ActivityBonus)itemPacks[i]);
            }
            else
            {
                TeldatiaDebug.LogWarning("RewardWindow.CreateItem()：未知的獎勵類型！");
            }

            // 重排版面。
            rewardGrid.Reposition();

            // 播放單一物品音效。
            TeldatiaModuleManager.audioMoule.PlaySE(ItemPrefabSound);

            if (showRewardDelayTime > 0)
            {
                // 捲軸移至按鈕正上方。
                if (i >= rewardGrid.maxPerLine && (i % rewardGrid.maxPerLine) == 0)
                {
                    HOTween.To(scrollBar, showRewardDelayTime, new TweenParms().Prop("value", 1).Ease(EaseType.EaseOutQuad));
                }

                yield return new WaitForSeconds(showRewardDelayTime);
            }

            // Holds back the next item until the lucky animation ends, so the items appear
            // strictly one after another.
            if (luckyCoroutine != null)
            {
                // 等待幸運物品動畫撥放完成。
                yield return luckyCoroutine;
            }   
        }
    }

    public void OnToggle(bool _isToggle)
    {
        isToggle = _isToggle;
        // The first call is only swallowed to mark initialisation. Init resets hasToggleInit when
        // it unticks a reused toggle, so that call is swallowed too.
        if (!hasToggleInit)
        {
            hasToggleInit = true;
            return;
        }

        // Ticking without enough coins for DOUBLE_COST shows a warning and unticks the toggle
        // again, so isToggle stays false and no preview or count change runs.
        if (isToggle && ParameterData.Find(ParameterEnum.DOUBLE_COST) > TeldatiaModuleManager.dataModule.bagService.itemEcoin.amount)
        {
            DataModule dataModule = TeldatiaModuleManager.dataModule;
            NewMessageWindow.Basic(dataModule.GetGameText(GameTextEnum.TRIALTOWER_ADD_DOUBLE),
                dataModule.GetGameText(GameTextEnum.TRIALTOWER_COIN_NOT_ENOUGH), true, null, "確  定");
            isToggle = !isToggle;
            checkToggle.value = isToggle;
            return;
        }

        SetDoubleCountText(isToggle ? package.doubleCount + 1 : package.doubleCount);

        // Only Pack rewards that pass their own CanDoubleCheck are animated. Unticking passes
        // false to reverse the preview.
        for (int i = 0; i < itemPacks.Count; i++)
        {
            if (!CanDoubleCheck(itemPacks[i]))
            {
                continue;
            }
            StartCoroutine(itemList[i].StartDynamicDouble(isToggle));
        }
    }

    public override void OnConfirmClick()
    {
        Action endFunc = () =>
            {
                if (confirmEndFunc != null)
                {
                    confirmEndFunc();
                }
                OnConfirm();
            };

        // With doubling ticked, a confirmation dialog appears. Only its yes button sends the
        // one-package double request, and endFunc runs only on success, so a failed request leaves
        // the window open.
        if (isToggle)
        {
            Action<bool> getDoubleRewardRes = (isSuccess) =>
                {
                    if (isSuccess)
                    {
                        endFunc();
                    }
                };
            // 開啟確認視窗。
            Action yes = () =>
                {
                    TeldatiaModuleManager.dataModule.bagService.GetDoublePackage(new List<Package>() { package }, getDoubleRewardRes);
                };
            NewMessageWindow.BasicHaveDepth(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.GET_DOUBLE_REWARD_CHECK_WINDOW_TITLE),
                string.Format(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.GET_DOUBLE_REWARD_CHECK_WINDOW_MESSAGE),
                TeldatiaModuleManager.dataModule.bagService.GetItemDataById(ItemId.SHOP_COIN).name), FrontView.Priority.Depth2000, true, yes, "確  定");
        }
        else
        {
            endFunc();
        }
    }

    /// <summary>
    /// Equipment, treasures and other non-Pack rewards are never doubled.
    /// </summary>
    private bool CanDoubleCheck(object reward)
    {
        if (!(reward is Pack))
        {
            return false;
        }

        Pack pack = (Pack)reward;

        return pack.CanDoubleCheck();
    }
}
