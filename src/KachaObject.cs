/*
 * Drives one gacha entry in a list. SetItem binds a KachaDetail and shows either the friend-point
 * or the shop-coin sub-view, and the click handlers carry a draw from confirmation to the server
 * request. A single or ten-pull click opens a confirm window whose callback starts CheckKacha on
 * KachaSystem.Inst. CheckKacha checks the open period, the cost, the bag and, through a server
 * round trip, the mailbox. It then either shows a warning window or calls Kacha, which picks the
 * cost item and amount and hands off to KachaSystem.Inst.StartKacha. A static flag, shared by all
 * entries, blocks new clicks until kachaClickWait releases it.
 */
using Packet;
using System;
using System.Collections;
using System.Collections.Generic;
using Stargazer.Gacha;
using UnityEngine;

public class KachaObject : TeldatiaWrapItem
{
    /// <summary>
    /// Draw type codes passed through CheckKacha, CheckCostEnough and Kacha. The switches in the
    /// latter two handle SINGLE, TEN, TICKET and FREE; any other value, FIRST included, reaches
    /// their default case and throws.
    /// </summary>
    private const int KACHA_TYPE_SINGLE = 0;
    private const int KACHA_TYPE_TEN = 1;
    private const int KACHA_TYPE_TICKET = 2;
    private const int KACHA_TYPE_FIRST = 3;
    private const int KACHA_TYPE_FREE = 4;

    /// <summary>
    /// Bound by SetItem and read by every other method, so SetItem must run before any of them.
    /// </summary>
    private KachaDetail kachaDetail;

    [SerializeField]
    private KachaObjectShopCoinType kachaObjectShopCoinType;
    [SerializeField]
    private KachaObjectFriendType kachaObjectFriendType;

    protected override void SetItem(object data)
    {
        if (!(data is KachaDetail))
        {
            TeldatiaDebug.LogWarning("KachaObject.Show()：傳入的資料型態非KachaDetail！");
            return;
        }

        // Rebinding this entry to a different detail clears the camera state kept for the previous
        // kachaType. Rebinding the same instance, as the draw error callback does, keeps that
        // state.
        if (kachaDetail != null && !ReferenceEquals(kachaDetail, (KachaDetail)data))
        {
            KachaSystem.KachaCameraManager.Clear(kachaDetail.kachaType);
        }

        kachaDetail = (KachaDetail)data;

        // Exactly one of the two sub-views is active, and it receives the detail and this object
        // as its owner.
        if (Constants.KachaPlayerPrefs.IsFriendKacha(kachaDetail.kachaType))
        {
            kachaObjectShopCoinType.gameObject.SetActive(false);
            kachaObjectFriendType.gameObject.SetActive(true);
            kachaObjectFriendType.SetKachaObject(kachaDetail, this);
        }
        else
        {
            kachaObjectShopCoinType.gameObject.SetActive(true);
            kachaObjectFriendType.gameObject.SetActive(false);
            kachaObjectShopCoinType.SetKachaObject(kachaDetail, this);
        }
    }

    public void UpdateModel()
    {
        // Forwards to whichever sub-view SetItem activated, using the same friend-draw test.
        if (Constants.KachaPlayerPrefs.IsFriendKacha(kachaDetail.kachaType))
        {
            kachaObjectFriendType.ShowModel();
        }
        else
        {
            kachaObjectShopCoinType.ShowModel();
        }
    }

    /// <summary>
    /// Static, so a pending click on any entry blocks clicks on all entries until kachaClickWait
    /// resets it.
    /// </summary>
    private static bool IsKachaClickWait = false;

    public void OnNormalKachaClick(GameObject clickButton)
    {
        if (IsKachaClickWait)
        {
            return;
        }

        IsKachaClickWait = true;
        // The flag is set before the release watcher starts, so a second click arriving meanwhile
        // returns early above.
        TeldatiaThread.Start(kachaClickWait(clickButton));

        //檢查是否可以進行轉蛋。特殊免費轉蛋 > 使用轉蛋卷 > 使用扣除道具
        var dataModule = TeldatiaModuleManager.dataModule;
        if (IsFreeKachaTime())
        {
            NewMessageWindow.Basic(
                dataModule.GetGameText(GameTextEnum.KACHA_TITLE_FREE),
                dataModule.GetGameText(GameTextEnum.KACHA_CHECK_FREE_MESSAGE),
                true,

                delegate
                {
                    LoadingAnimation.Open(LoadingAnimationType.NoMask);
                    // The coroutine runs on KachaSystem.Inst, so its lifetime follows that object
                    // rather than this entry. CheckKacha closes the loading mask on each of its
                    // early exits.
                    KachaSystem.Inst.StartCoroutine(CheckKacha(KACHA_TYPE_FREE));
                },

                "確  定"
            );
        }
        else if (HasKachaTicket())
        {
            NewMessageWindow.Basic(
                dataModule.GetGameText(GameTextEnum.KACHA_TITLE_FREE),
                dataModule.GetGameText(GameTextEnum.KACHA_CHECK_SINGLE_MESSAGE, KachaTicketToString(), "1", KachaTypeToString()),
                true,

                delegate
                {
                    LoadingAnimation.Open(LoadingAnimationType.NoMask);
                    KachaSystem.Inst.StartCoroutine(CheckKacha(KACHA_TYPE_TICKET));
                },
                "確  定"
            );
        }
        else if (GetCostTypeItemID() == Constants.ItemId.SHOP_COIN || GetCostTypeItemID() == Constants.ItemId.FRIEND_POINT)
        {
            // Coin and friend-point costs use the cost window, which shows the held stock of the
            // cost item and the sale-adjusted single cost. Any other cost item falls to the plain
            // message below, which shows the base singleCost instead.
            var consumeIcon = GetkConsumeIconType();
            var costItem = TeldatiaModuleManager.dataModule.bagService.FindByItemId(GetCostTypeItemID()).detail;
            CostWindow.OpenConsumeWinByResources(
                TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.SUMMON_PRAYER),
                TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.SUMMON_PRAYER_MESSAGE),
                consumeIcon,
                costItem,
                GetSingleCost(),
                delegate
                {
                    LoadingAnimation.Open(LoadingAnimationType.NoMask);
                    KachaSystem.Inst.StartCoroutine(CheckKacha(KACHA_TYPE_SINGLE));
                }
            );
        }
        else
        {
            NewMessageWindow.Basic(
                dataModule.GetGameText(GameTextEnum.KACHA_TITLE_FREE),
                dataModule.GetGameText(GameTextEnum.KACHA_CHECK_SINGLE_MESSAGE, CostTypeToString(), kachaDetail.singleCost.ToString(), KachaTypeToString()),
                true,

                delegate
                {
                    LoadingAnimation.Open(LoadingAnimationType.NoMask);
                    KachaSystem.Inst.StartCoroutine(CheckKacha(KACHA_TYPE_SINGLE));
                },

                "確  定"
            );
        }
    }

    /// <summary>
    /// 點擊十連轉蛋按鈕之後，會開啟確認消費視窗，用戶可以選擇確認消費或關閉確認消費視窗
    /// </summary>
    /// <param name="clickButton"></param>
    public void OnTenKachaClick(GameObject clickButton)
    {
        if (IsKachaClickWait)
        {
            return;
        }
        IsKachaClickWait = true;
        TeldatiaThread.Start(kachaClickWait(clickButton));

        var consumeIcon = GetkConsumeIconType();
        // Unlike the single pull, the ten pull always uses the cost window, whatever the cost
        // item.
        var costItem = TeldatiaModuleManager.dataModule.bagService.FindByItemId(GetCostTypeItemID()).detail;
        string consumeMessage;
        // The shop-coin message is used only for SHOP_COIN; every other cost item gets the
        // friendship message.
        if (kachaDetail.costItemId == Constants.ItemId.SHOP_COIN)
        {
            consumeMessage = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.TEN_TIMES_SUMMON_PRAYER_MESSAGE);
        }
        else
        {
            consumeMessage = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.TEN_TIMES_FRIENDSHIP_SUMMON_MESSAGE);
        }

        CostWindow.OpenConsumeWinByResources(
            TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.SUMMON_PRAYER),
            consumeMessage,
            consumeIcon,
            costItem,
            GetTenCost(),
            // 確認消費之後，會開始進行轉蛋
            delegate
            {
                KachaSystem.Inst.StartCoroutine(CheckKacha(KACHA_TYPE_TEN));
            }
        );
    }

    /// <summary>
    /// 檢查是否不滿足轉蛋條件。
    /// </summary>
    /// <param name="kachaType"></param>
    /// <returns></returns>
    private IEnumerator CheckKacha(int kachaType)
    {
        // The local checks (time window and cost) run first, and only after them is the server
        // asked for the mail count.
        if (CheckKachaPeriodIsValid() == false)
        {
            LoadingAnimation.Close();
            yield break;
        }

        bool isCostEnough = CheckCostEnough(kachaType);
        if (isCostEnough == false)
        {
            LoadingAnimation.Close();
            yield break;
        }

        bool isBagFull = IsBagFull();

        bool isMailFull = false;
        Action<bool> mailFullStatusResponse = (_isMailFull) =>
        {
            isMailFull = _isMailFull;
        };
        // Iterators cannot return values, so the mail result comes back through the callback,
        // which sets isMailFull before this yield finishes.
        yield return KachaSystem.Inst.StartCoroutine(CheckMailIsCritical(mailFullStatusResponse));

        // When both are full, the mail warning wins. When only the bag is full, the bag warning
        // shows. A full mailbox with room in the bag shows no window, and the draw goes ahead.
        // Each warning can still continue into Kacha from its callback.
        if (isBagFull && isMailFull)
        {
            PopupMailFullWindow(kachaType);
            LoadingAnimation.Close();
            yield break;
        }

        if (isBagFull)
        {
            PopupBagFullWindow(kachaType);
            LoadingAnimation.Close();
            yield break;
        }

        Kacha(kachaType);
    }

    /// <summary>
    /// 判定是否還行當前的轉蛋區間裡。若是的話就正常轉蛋，否則跳開WinMessage通知使用者。
    /// </summary>
    /// <returns></returns>
    private bool CheckKachaPeriodIsValid()
    {
        // Both ends are inclusive, so a Now equal to openTime or closeTime still passes. Outside
        // the window the player gets a message window and the caller stops.
        var openTime = TeldatiaModuleManager.timeModule.ConvertToLocalTime(kachaDetail.openTime);
        var closeTime = TeldatiaModuleManager.timeModule.ConvertToLocalTime(kachaDetail.closeTime);

        if (TeldatiaModuleManager.timeModule.Now < openTime || TeldatiaModuleManager.timeModule.Now > closeTime)
        {
            MessageWindow.OpenByResources(MessageWindowTypeEnum.X, string.Empty,
                                          TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.KACHA_SYSTEM_NEED_UPDATE_MESSAGE),
                                          null, "確  定", null, false,
                                          "取  消", " ", -1, true, FrontView.Priority.Depth500);
            
            return false;
        }
        return true;
    }

    /// <summary>
    /// 判定轉蛋消耗是否足夠。不足夠的話會跳開DiamondWindow或MessageWindow，否則回傳true。
    /// </summary>
    /// <param name="kachaType"></param>
    /// <returns></returns>
    private bool CheckCostEnough(int kachaType)
    {
        // Stock of the cost item. It is read for every type but only compared for single and ten
        // pulls.
        int cur = GetRequireInventory();
        switch (kachaType)
        {
            case KACHA_TYPE_SINGLE:
                {
                    int needSingle = GetSingleCost();
                    if (cur < needSingle)
                    {
                        if (Constants.ItemId.SHOP_COIN == kachaDetail.costItemId)
                        {
                            // Being short on shop coin opens the diamond purchase window with the
                            // required amount; e.g. needing 300 opens it with 300. Any other cost
                            // item opens the guide window instead.
                            BuyDiamondWindow.OpenByResources(needSingle, null, null, null);
                        }
                        else
                        {
                            PopupGuideWindow();
                        }

                        return false;
                    }
                    return true;
                }
            case KACHA_TYPE_TEN:
                {
                    int needTen = GetTenCost();
                    if (cur < needTen)
                    {
                        if (Constants.ItemId.SHOP_COIN == kachaDetail.costItemId)
                        {
                            BuyDiamondWindow.OpenByResources(needTen, null, null, null);
                        }
                        else
                        {
                            PopupGuideWindow();
                        }

                        return false;
                    }
                    return true;
                }
            case KACHA_TYPE_TICKET:
                {
                    // Ticket and free draws are re-checked at this point, since the confirm window
                    // may have stayed open for a while.
                    return HasKachaTicket();
                }
            case KACHA_TYPE_FREE:
                {
                    return IsFreeKachaTime();
                }
            default:
                {
                    throw new NotSupportedException("未知的轉蛋類型：" + kachaType + " (轉蛋類型：0=單抽；1=10抽 ; 2=轉蛋卷)");
                }
        }
    }

    /// <summary>
    /// 判定郵箱的消息是否已經滿出。
    /// </summary>
    /// <param name="mailFullStatusResponse"></param>
    /// <returns></returns>
    private IEnumerator CheckMailIsCritical(Action<bool> mailFullStatusResponse)
    {
        bool isSendToServer = true;
        bool isMailFull = false;
        Action<Packet.GetMailAmountPacketRes> getMailAmountResponse = (Packet.GetMailAmountPacketRes getMailAmountPacketRes) =>
        {
            // The mailbox counts as full at 45 mails or more, e.g. 44 is not full and 45 is.
            isMailFull = getMailAmountPacketRes.mailAmount >= 45;
            isSendToServer = false;
        };

        // The handler clears isSendToServer, and the loop below yields one frame at a time until
        // it runs.
        View.SendPacketToServer(new Packet.GetMailAmountPacket(), getMailAmountResponse, true);

        while (isSendToServer)
        {
            yield return null;
        }

        if (mailFullStatusResponse != null)
        {
            mailFullStatusResponse(isMailFull);
        }
    }

    /// <summary>
    /// 判定是否有特定道具類型道具滿限量。
    /// </summary>
    /// <returns></returns>
    private bool IsBagFull()
    {
        var checkFullItemList = GetCheckFullItemList();
        foreach (var item in checkFullItemList)
        {
            // Full means the amount has reached the item's limit, e.g. 99 of a limit of 99. One
            // such item is enough.
            if (item.amount >= item.detail.limit)
            {
                return true;
            }
        }
        return false;
    }

    private string GetFullItemString()
    {
        var fullItemList = string.Empty;
        var checkItemList = GetCheckFullItemList();
        foreach (var item in checkItemList)
        {
            if (item.amount < item.detail.limit)
            {
                continue;
            }

            // Names of full items are joined with the separator only between entries, e.g. two
            // full items A and B give "A、B".
            string deliver = fullItemList.Equals(string.Empty) ? string.Empty : "、";
            fullItemList += deliver + item.detail.name;
        }
        return fullItemList;
    }

    private List<Pack> GetCheckFullItemList()
    {
        var allItemList = TeldatiaModuleManager.dataModule.bagService.items;
        var checkItemList = new List<Pack>();

        foreach (Pack item in allItemList)
        {
            //預防伺服器發生偏移。我們只檢查有在客戶端存在條目的道具。
            if (item.detail == null)
            {
                TeldatiaDebug.LogWarning("KachaObject.GetCheckFullItemList()：背包內有不存在表格的ID，ID =" + item.itemId);
            }
            else
            {
                // Coin, point, ticket, exp and effect items never count toward a full bag. Every
                // other item with a known detail does.
                if (item.detail.type == Constants.ItemType.COIN || item.detail.type == Constants.ItemType.POINT || item.detail.type == Constants.ItemType.TICKET || item.detail.type == Constants.ItemType.EXP || item.detail.type == Constants.ItemType.EFFECT)
                {
                    continue;
                }
                else
                {
                    checkItemList.Add(item);
                }
            }
        }
        return checkItemList;
    }

    /// <summary>
    /// 開始轉蛋。
    /// </summary>
    /// <param name="kachaType"></param>
    private void Kacha(int kachaType)
    {
        // Each type maps to the item and amount sent to the server. Single and ten pulls use the
        // cost item with the sale-adjusted price, a ticket draw costs one ticket, and a free draw
        // sends item -1 with cost 0.
        long costItemId = 0;
        int cost = 0;
        switch (kachaType)
        {
            case KACHA_TYPE_SINGLE:
                {
                    costItemId = GetCostTypeItemID();
                    cost = GetSingleCost();
                    break;
                }
            case KACHA_TYPE_TEN:
                {
                    costItemId = GetCostTypeItemID();
                    cost = GetTenCost();
                    break;
                }
            case KACHA_TYPE_TICKET:
                {
                    costItemId = GetCostTicketItemID();
                    cost = 1;
                    break;
                }
            case KACHA_TYPE_FREE:
                {
                    costItemId = -1;
                    cost = 0;
                    break;
                }
            default:
                {
                    // The loading mask is closed before throwing so that it does not stay on
                    // screen.
                    LoadingAnimation.Close();
                    throw new NotSupportedException("未知的轉蛋類型：" + kachaType + " (轉蛋類型：0=單抽；1=10抽; 2=轉蛋卷; 3=免費抽)");
                }
        }

        // On success, the active sub-view's buttons are refreshed (the shop-coin view also
        // refreshes its activity image), then the shared rank and button images.
        Action kachaStartResponse =
            delegate
            {
                if (Constants.KachaPlayerPrefs.IsFriendKacha(kachaDetail.kachaType))
                {
                    kachaObjectFriendType.RefreshKachaButton();
                }
                else
                {
                    kachaObjectShopCoinType.RefreshKachaButton();
                    kachaObjectShopCoinType.UpdateActivityImg();
                }
                KachaSystem.Inst.UpdateRankAfterKacha();
                KachaSystem.Inst.UpdateButtonActivityImg();
            };

        Action<int> kachaErrorResponse = delegate (int errorCode)
        {
            // On any error code the entry is rebound to the same detail, which resets its
            // sub-view. Because it is the same reference, the camera clear in SetItem is skipped.
            SetItem(kachaDetail);
        };

        KachaSystem.Inst.StartKacha(kachaDetail, kachaType, costItemId, cost, kachaStartResponse, kachaErrorResponse);
    }

    /// <summary>
    /// 郵箱訊息爆滿的警告提升。
    /// </summary>
    /// <param name="kachaType"></param>
    private void PopupMailFullWindow(int kachaType)
    {
        // Continuing calls Kacha directly and skips the earlier checks. The other action switches
        // to the mail view.
        Action sendMessage = delegate { Kacha(kachaType); };

        var dataModule = TeldatiaModuleManager.dataModule;

        NewMessageWindow.Subtitle(
                    dataModule.GetGameText(GameTextEnum.KACHA_TITLE_MAIL_MAX),
                    dataModule.GetGameText(GameTextEnum.KACHA_MAIL_MAX_MESSAGE),
                    "信箱超量，系統會刪除舊信件",
                    true,
                    sendMessage,
                    delegate { TeldatiaModuleManager.guiModule.ChangeViewToMail(); },
                    dataModule.GetGameText(GameTextEnum.KACHA_KEEP_KACHA),
                    dataModule.GetGameText(GameTextEnum.KACHA_CLEAR_MAIL),
                    false);
    }

    /// <summary>
    /// 包包道具滿限量的警告提示
    /// </summary>
    /// <param name="kachaType"></param>
    private void PopupBagFullWindow(int kachaType)
    {
        // The first action continues into Kacha without repeating the checks, and no action is
        // attached to the second choice.
        Action sendMessage = delegate { Kacha(kachaType); };

        var dataModule = TeldatiaModuleManager.dataModule;
        NewMessageWindow.Subtitle(
                dataModule.GetGameText(GameTextEnum.KACHA_TITLE_MESSAGE),
                dataModule.GetGameText(GameTextEnum.KACHA_BAG_MAX_CONTINUE),
                dataModule.GetGameText(GameTextEnum.KACHA_BAG_MAX_SEND_MAIL),
                false,
                sendMessage,
                null,
                dataModule.GetGameText(GameTextEnum.COMMON_SURE),
                dataModule.GetGameText(GameTextEnum.KACHA_WAITING),
                false);
    }

    private void PopupGuideWindow()
    {
        // The cost item's name fills both placeholders of the guide text, and the guide opens for
        // that cost item.
        var message = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.GUIDE_MESSAGE, CostTypeToString(), CostTypeToString());
        GuideWindow.OpenByResources(null, message, kachaDetail.costItemId);
    }

    public string GetKachaTitleImage()
    {
        // Checks run in this order, so a type matching several predicates takes the first image.
        // An unmatched type throws; KachaTypeToString follows the same order and rule.
        if (Constants.KachaPlayerPrefs.IsSpecialKacha(kachaDetail.kachaType))
        {
            return "ImgKachaTitle_000_01";
        }
        else if (Constants.KachaPlayerPrefs.IsActivityKacha(kachaDetail.kachaType))
        {
            return "ImgTitle_001";
        }
        else if (Constants.KachaPlayerPrefs.IsShopCoinKacha(kachaDetail.kachaType))
        {
            return "ImgTitle_002";
        }
        else if (Constants.KachaPlayerPrefs.IsFriendKacha(kachaDetail.kachaType))
        {
            return "ImgTitle_003";
        }
        else if (Constants.KachaPlayerPrefs.IsMoneyKacha(kachaDetail.kachaType))
        {
            return "ImgKachaTitle_004_01";
        }
        else
        {
            throw new NotSupportedException("未知的kachaType：" + kachaDetail.kachaType);
        }
    }

    private int GetRequireInventory()
    {
        // Quantity of the draw's cost item held, as reported by the bag service.
        return TeldatiaModuleManager.dataModule.bagService.FindByItemId(GetCostTypeItemID()).amount;
    }

    public int GetTicketInventory()
    {
        return TeldatiaModuleManager.dataModule.bagService.FindByItemId(GetCostTicketItemID()).amount;
    }

    private string KachaTypeToString()
    {
        if (Constants.KachaPlayerPrefs.IsSpecialKacha(kachaDetail.kachaType))
        {
            return TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.KACHA_TYPE_SPECIAL_TOSTRING);
        }
        else if (Constants.KachaPlayerPrefs.IsActivityKacha(kachaDetail.kachaType))
        {
            return TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.KACHA_TYPE_ACTIVITY_TOSTRING);
        }
        else if (Constants.KachaPlayerPrefs.IsShopCoinKacha(kachaDetail.kachaType))
        {
            return TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.KACHA_TYPE_NORMAL_TOSTRING);
        }
        else if (Constants.KachaPlayerPrefs.IsFriendKacha(kachaDetail.kachaType))
        {
            return TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.KACHA_TYPE_FRIEND_TOSTRING);
        }
        else if (Constants.KachaPlayerPrefs.IsMoneyKacha(kachaDetail.kachaType))
        {
            return TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.KACHA_TYPE_MONEY_TOSTRING);
        }

        throw new NotSupportedException("未知的kachaType：" + kachaDetail.kachaType);
    }

    private string CostTypeToString()
    {
        return TeldatiaModuleManager.dataModule.bagService.GetItemDataById(GetCostTypeItemID()).name;
    }

    private string KachaTicketToString()
    {
        Pack pack = TeldatiaModuleManager.dataModule.bagService.FindByItemId(GetCostTicketItemID());
        // A pack id of -1 is treated as no such ticket. It is logged and replaced by a placeholder
        // name.
        if (pack.id == -1)
        {
            TeldatiaDebug.LogWarning("KachaObject.KachaTicketToString()：錯誤！不應該取得友情抽的轉蛋卷名稱！");
            return "？";
        }
        return pack.detail.name;
    }

    public bool HasKachaTicket()
    {
        return GetTicketInventory() > 0;
    }

    public bool IsFreeKachaTime()
    {
        // 當 kachaDetail 的時間是空值，就代表這個轉蛋不是限時轉蛋
        // 因此沒有免費轉蛋的機會
        if (kachaDetail.NextFreeTime == DateTime.MinValue)
            return false;

        // Otherwise the free draw opens once Now reaches NextFreeTime, inclusive.
        return TeldatiaModuleManager.timeModule.Now >= kachaDetail.NextFreeTime;
    }

    public long GetCostTypeItemID()
    {
        return kachaDetail.costItemId;
    }

    private long GetCostTicketItemID()
    {
        // Special and activity draws both use the activity ticket, shop-coin draws the normal
        // ticket, friend draws -1, and money draws a fixed item id. An unmatched type throws.
        if (Constants.KachaPlayerPrefs.IsSpecialKacha(kachaDetail.kachaType))
        {
            TeldatiaDebug.LogWarning("KachaObject.GetCostTicketItemID()：特殊召換暫定回傳活動用轉蛋卷的道具ID");
            return Constants.ItemId.ACTIVITY_KACHA_TICKET;
        }
        else if (Constants.KachaPlayerPrefs.IsActivityKacha(kachaDetail.kachaType))
        {
            return Constants.ItemId.ACTIVITY_KACHA_TICKET;
        }
        else if (Constants.KachaPlayerPrefs.IsShopCoinKacha(kachaDetail.kachaType))
        {
            return Constants.ItemId.NORMAL_KACHA_TICKET;
        }
        else if (Constants.KachaPlayerPrefs.IsFriendKacha(kachaDetail.kachaType))
        {
            return -1;
        }
        else if (Constants.KachaPlayerPrefs.IsMoneyKacha(kachaDetail.kachaType))
        {
            return 1703000027L;
        }
        else
        {
            throw new NotSupportedException("未知的kachaType：" + kachaDetail.kachaType);
        }
    }

    protected int GetSingleCost()
    {
        IKachaService kachaService = TeldatiaModuleManager.dataModule.kachaService;
        // During a sale with discount type 1 or 2, the price comes from the sale's cost list,
        // indexed by how many sale draws were made. Once that count reaches the list length, or
        // for other discount types, the base singleCost applies. Example: cost [50, 100] gives 50
        // at SaleCount 0, 100 at 1, and singleCost from 2 on.
        if (kachaService.IsSaleActiveTime(kachaDetail.kachaType))
        {
            KachaSaleActivity saleActive = kachaService.GetSaleActive(kachaDetail.kachaType);
            if ((saleActive.discount_type == 1) || (saleActive.discount_type == 2))
            {
                if (kachaService.SaleCount < saleActive.cost.Count)
                {
                    return saleActive.cost[kachaService.SaleCount];
                }
            }
            return kachaDetail.singleCost;
        }
        return kachaDetail.singleCost;
    }

    protected int GetTenCost()
    {
        IKachaService kachaService = TeldatiaModuleManager.dataModule.kachaService;
        // Mirrors GetSingleCost using discount types 1 or 3 and SaleTenCount, with the per-draw
        // sale price multiplied by 10. For example, cost [50, 100] at SaleTenCount 1 gives 1000.
        if (kachaService.IsSaleActiveTime(kachaDetail.kachaType))
        {
            KachaSaleActivity saleActive = kachaService.GetSaleActive(kachaDetail.kachaType);
            if ((saleActive.discount_type == 1) || (saleActive.discount_type == 3))
            {
                if (kachaService.SaleTenCount < saleActive.cost.Count)
                {
                    return saleActive.cost[kachaService.SaleTenCount] * 10;
                }
            }
            return kachaDetail.tenCost;
        }
        return kachaDetail.tenCost;
    }

    private ConsumeIconType GetkConsumeIconType()
    {
        // Unlike the other type lookups, an unmatched type falls back to NormalSummon instead of
        // throwing.
        if (Constants.KachaPlayerPrefs.IsSpecialKacha(kachaDetail.kachaType))
        {
            return ConsumeIconType.NormalSummon;
        }
        else if (Constants.KachaPlayerPrefs.IsActivityKacha(kachaDetail.kachaType))
        {
            return ConsumeIconType.ActivitiesSummon;
        }
        else if (Constants.KachaPlayerPrefs.IsShopCoinKacha(kachaDetail.kachaType))
        {
            return ConsumeIconType.NormalSummon;
        }
        else if (Constants.KachaPlayerPrefs.IsFriendKacha(kachaDetail.kachaType))
        {
            return ConsumeIconType.FriendshipSummon;
        }
        else if (Constants.KachaPlayerPrefs.IsMoneyKacha(kachaDetail.kachaType))
        {
            return ConsumeIconType.NormalSummon;
        }
        return ConsumeIconType.NormalSummon;
    }

    public void UpdateRankData()
    {
        // Only the shop-coin sub-view receives rank updates, whatever the draw type.
        kachaObjectShopCoinType.UpdateRankData();
    }

    private static IEnumerator kachaClickWait(GameObject gameObject)
    {
        bool isWaitMask = true;
        // The button's world position is projected once with the back camera, then raycast each
        // frame to see whether the pointer still hovers that button.
        Camera useCamera = CameraBack.Inst.GetComponent<Camera>();
        Vector3 buttonPos = useCamera.WorldToScreenPoint(gameObject.transform.position);
        var waitTimeMax = 0;
        // Loops while the button stays hovered, capped at 900 frames. For example, if the pointer
        // leaves on the third frame, the loop ends after three passes, and half a second then
        // passes before clicks are allowed again.
        while (isWaitMask && waitTimeMax < 900)
        {
            UICamera.Raycast(buttonPos);
            if (UICamera.hoveredObject != null && UICamera.hoveredObject.gameObject == gameObject)
            {
                isWaitMask = true;
            }
            else
            {
                isWaitMask = false;
            }
            waitTimeMax++;
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(0.5f);
        IsKachaClickWait = false;

    }
}
