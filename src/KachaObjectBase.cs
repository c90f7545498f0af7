/*
 * Drives the draw buttons of one gacha banner view. SetKachaObject takes a banner detail and its
 * object, and clears the old type's camera content when the detail changes. It then runs Init,
 * which hides the buttons and caches the partner and equipment display lists, and then
 * ShowKachaButton. ShowKachaButton chooses between the ticket and currency displays for the single
 * draw, fills the prices and cost icons, and switches between the countdown and the free-draw
 * layout. Subclasses extend Init, the two price setups and ShowModel, and RefreshKachaButton lets
 * outside callers redraw the buttons without reinitializing.
 */
using Packet;
using System;
using Stargazer.Gacha;
using UnityEngine;

public class KachaObjectBase : MonoBehaviour
{
    #region 成員

    /// <summary>
    /// Null until the first SetKachaObject call, where it is compared by reference with the new
    /// detail to decide whether old camera content must be cleared.
    /// </summary>
    protected KachaDetail kachaDetail;
    protected KachaObject kachaObject;
    /// <summary>
    /// Filled by Init from kachaDetail and read by subclasses for their model and equipment
    /// displays.
    /// </summary>
    protected System.Collections.Generic.List<PartnerData> showPartnerDatas;
    protected System.Collections.Generic.List<ItemData> showEquipmentDatas;

    [SerializeField]
    private UIGrid kachaButtonGrid;
    [Tooltip("單抽價格沒有折扣活動時")]
    public GameObject singleKachaNoSaleActivity;
    [Tooltip("單抽價格有折扣時花費道具圖示")]
	public UISprite singleKachaWithSaleRequireImg;
    [Tooltip("單抽價格有折扣活動時原本花費")]
	public UILabel singleKachaWithSaleActivityRequireAmount;
    [Tooltip("單抽價格有折扣活動時折扣後花費")]
	public UILabel singleKachaWithSaleActivitySaleRequireAmount;
	[Tooltip("單抽價格有折扣活動時")]
	public GameObject singleKachaWithSaleActivity;
	[SerializeField]
    private GameObject singleKachaButton;
    [SerializeField]
    private GameObject singleKachaButtonRequire;
    [SerializeField]
    private UISprite singleKachaRequireImg;
    [SerializeField]
    protected UILabel singleKachaRequireAmount;
    [SerializeField]
    private GameObject singleKachaButtonTicketInventory;
	[SerializeField]
	private UISprite singleKachaTicketInventoryImg;
    [SerializeField]
    private UILabel singleKachaTicketInventoryAmount;
    [SerializeField]
    private GameObject firstStatusButtonEffect;
    [Tooltip("十抽價格沒有折扣活動時")]
    public GameObject tenKachaNoSaleActivity;
	[Tooltip("單抽價格有折扣時花費道具圖示")]
    public UISprite tenKachaWithSaleRequireImg;
    [Tooltip("單抽價格有折扣活動時原本花費")]
	public UILabel tenKachaWithSaleActivityRequireAmount;
    [Tooltip("單抽價格有折扣活動時折扣後花費")]
	public UILabel tenKachaWithSaleActivitySaleRequireAmount;
	[Tooltip("單抽價格有折扣活動時")]
	public GameObject tenKachaWithSaleActivity;
	[SerializeField]
    private GameObject tenKachaButton;
    [SerializeField]
    private UISprite tenKachaRequireImg;
    [SerializeField]
    protected UILabel tenKachaRequireAmount;
    [SerializeField]
    private GameObject addOnceBonusImg;
    [SerializeField]
    protected UILabel nextFreeTime;
    [SerializeField]
    private GameObject nextFreeTimeObj;
    [SerializeField]
    private GameObject freeMessage;
    [SerializeField]
    private GameObject oneTimeMessage;

    /// <summary>
    /// Subclasses set this flag; the friend-type view pauses its automatic paging while it is true.
    /// </summary>
    protected bool isShowDetailWindow;
    
    #endregion

    #region 初始化

    public virtual void SetKachaObject(KachaDetail newKachaDetail, KachaObject _kachaObject)
    {
        // The clear uses the old detail's kachaType, so it must run before kachaDetail is
        // overwritten. The first call (null) and a repeat call with the same detail both skip it.
        if (kachaDetail != null && kachaDetail != newKachaDetail)
        {
            KachaSystem.KachaCameraManager.Clear(kachaDetail.kachaType);
        }

        kachaDetail = newKachaDetail;
        kachaObject = _kachaObject;
        
        // Init must come first: it hides both buttons and empties the countdown, and
        // ShowKachaButton then turns on only what the costs and free time call for.
        Init();
        ShowKachaButton();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    protected virtual void Init()
    {
        InitKachaButton();
        InitShowPartnerDatas();
        InitShowEquipmentItemDatas();
    }

    private void InitKachaButton()
    {
        singleKachaButton.SetActive(false);
        tenKachaButton.SetActive(false);
        GUIModule.SetupText(nextFreeTime, string.Empty);
    }

    private void InitShowPartnerDatas()
    {
        showPartnerDatas = kachaDetail.ShowPartnerDatas();
    }

    private void InitShowEquipmentItemDatas()
    {
        showEquipmentDatas = kachaDetail.ShowEquipmentItemDatas();
    }

    #endregion

    #region 刷新內容

    /// <summary>
    /// 刷新抽獎按鈕
    /// </summary>
    protected void ShowKachaButton()
    {
        // The first-top-up button effect is shown only for the shop-coin banner type, and only
        // while the service reports first-top-up status.
        var isFirstStatus = Constants.KachaPlayerPrefs.IsShopCoinKacha(kachaDetail.kachaType) && TeldatiaModuleManager.dataModule.kachaService.IsFirstTopupStatus();

        // A negative cost hides its button, while zero still shows it; for example, tenCost -1
        // removes the ten-draw button.
        singleKachaButton.SetActive(kachaDetail.singleCost >= 0);
        tenKachaButton.SetActive(kachaDetail.tenCost >= 0);
        // The bonus badge appears when a ten-draw gives more than 10 turns, for example tenTurnNum
        // 11.
        addOnceBonusImg.SetActive(kachaDetail.tenTurnNum > 10);
        firstStatusButtonEffect.SetActive(isFirstStatus);
        // The grid is repositioned after the toggles so that only the active buttons are laid out.
        kachaButtonGrid.Reposition();

        // Exactly one of the two single-draw sub-panels, ticket stock or currency price, is
        // active, together with its matching image.
        bool hasTicket = kachaObject.HasKachaTicket();

        singleKachaTicketInventoryImg.enabled = hasTicket;
        singleKachaButtonTicketInventory.SetActive(hasTicket);
        singleKachaRequireImg.enabled = !hasTicket;
        singleKachaButtonRequire.SetActive(!hasTicket);

        // This message is optional and shown by default; ShowFreeKacha hides it again when a free
        // draw is ready.
        if (oneTimeMessage != null)
        {
            oneTimeMessage.SetActive(true);
        }

        if (hasTicket)
        {
            SetSingleKachaTicketInventoryImg();
            singleKachaTicketInventoryAmount.text = kachaObject.GetTicketInventory().ToString();
        }
        else
        {
            // The single-draw price is written only when there is no ticket, but the ten-draw
            // price below is written in every case.
            SetupCostCount();
        }

        SetupTenCostCount();
        // The cost icon is applied to both require images even when the single one is hidden by
        // the ticket display.
        SetCostItemImg();

        DateTime nextFreeTimeValue = kachaDetail.NextFreeTime;
        // DateTime.MinValue marks a banner with no free draw, so both the countdown and the free
        // message are hidden.
        if (nextFreeTimeValue == DateTime.MinValue)
        {
            GUIModule.SetupText(nextFreeTime, string.Empty);

            if (nextFreeTimeObj != null)
            {
                nextFreeTimeObj.SetActive(false);
            }

            if (freeMessage != null)
            {
                freeMessage.SetActive(false);
            }
        }
        else
        {
            if (nextFreeTimeObj != null)
            {
                nextFreeTimeObj.SetActive(true);
            }

            // The remaining time is measured against the time module's clock. Zero or less means
            // the free draw is available now.
            TimeSpan freeTimeSpan = kachaDetail.NextFreeTime - TeldatiaModuleManager.timeModule.Now;
            if (freeTimeSpan.TotalMilliseconds <= 0)
            {
                ShowFreeKacha();
            }
            else
            {
                // Whole days are folded into the hour count so it does not wrap at 24. For
                // example, 1 day 2 h 5 m 9 s gives hour 26, minutes 5 and seconds 9.
                int hour = freeTimeSpan.Days * 24 + freeTimeSpan.Hours;
                var dataModule = TeldatiaModuleManager.dataModule;
                GUIModule.SetupText(nextFreeTime, dataModule.GetGameText(GameTextEnum.KACHA_HOUR_FORMAT, hour, freeTimeSpan.Minutes, freeTimeSpan.Seconds));

                if (freeMessage != null)
                {
                    freeMessage.SetActive(false);
                }

                if (oneTimeMessage != null)
                {
                    oneTimeMessage.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// 展示免費召喚版面
    /// </summary>
    private void ShowFreeKacha()
    {
        // This runs after the ticket and price setup in ShowKachaButton and overrides it. It hides
        // the ticket, price and both sale variants of the single draw so that only the free
        // message remains.
        GUIModule.SetupText(nextFreeTime, string.Empty);
        if (nextFreeTimeObj != null)
        {
            nextFreeTimeObj.SetActive(false);
        }

        singleKachaButtonTicketInventory.SetActive(false);
        singleKachaButtonRequire.SetActive(false);
        oneTimeMessage.SetActive(false);
        freeMessage.SetActive(true);
        singleKachaNoSaleActivity.SetActive(false);
        singleKachaWithSaleActivity.SetActive(false);
    }

    /// <summary>
    /// 設定消耗道具的圖示
    /// </summary>
    private void SetCostItemImg()
    {
        // The icon comes from the item matching kachaObject's cost type. MakePixelPerfect resizes
        // each widget to the sprite's native size.
        var costItemData = TeldatiaModuleManager.dataModule.bagService.GetItemDataById(kachaObject.GetCostTypeItemID());
        singleKachaRequireImg.spriteName = costItemData.spriteName;
        singleKachaRequireImg.MakePixelPerfect();

        tenKachaRequireImg.spriteName = costItemData.spriteName;
        tenKachaRequireImg.MakePixelPerfect();
    }

    /// <summary>
    /// 單抽轉蛋卷圖片
    /// </summary>
    private void SetSingleKachaTicketInventoryImg()
    {
        ItemData itemData = null;

        // The ticket item is chosen by kachaType. Special and activity banners both use the
        // activity ticket, the friend type leaves itemData null, and an unknown type throws
        // NotSupportedException, which aborts ShowKachaButton.
        if (Constants.KachaPlayerPrefs.IsSpecialKacha(kachaDetail.kachaType))
        {
            TeldatiaDebug.LogWarning("KachaObject.SetSingleKachaTicketInventoryImg()：特殊召換轉蛋卷暫定用活動的");
            itemData = TeldatiaModuleManager.dataModule.bagService.GetItemDataById(Constants.ItemId.ACTIVITY_KACHA_TICKET);
        }
        else if (Constants.KachaPlayerPrefs.IsActivityKacha(kachaDetail.kachaType))
        {
            itemData = TeldatiaModuleManager.dataModule.bagService.GetItemDataById(Constants.ItemId.ACTIVITY_KACHA_TICKET);
        }
        else if (Constants.KachaPlayerPrefs.IsShopCoinKacha(kachaDetail.kachaType))
        {
            itemData = TeldatiaModuleManager.dataModule.bagService.GetItemDataById(Constants.ItemId.NORMAL_KACHA_TICKET);
        }
        else if (Constants.KachaPlayerPrefs.IsFriendKacha(kachaDetail.kachaType))
        {
            //這個召喚不用道具抽獎
        }
        else if (Constants.KachaPlayerPrefs.IsMoneyKacha(kachaDetail.kachaType))
        {
            itemData = TeldatiaModuleManager.dataModule.bagService.GetItemDataById(1703000027L);
        }
        else
        {
            throw new NotSupportedException("未知的kachaType：" + kachaDetail.kachaType);
        }

        // When no item is found, the ticket image keeps whatever sprite it already had.
        if (itemData == null)
        {
            //找不到道具圖片則不予更換圖片
            return;
        }
        singleKachaTicketInventoryImg.spriteName = itemData.spriteName;
    }

    /// <summary>
    /// The base version shows the no-sale variant and hides the sale variant; overrides can show
    /// discounted prices instead. Every widget is null-checked, so each is optional. The price is
    /// wrapped in NGUI colour tags, so singleCost 300 becomes "[000000]300[-]" and is drawn in
    /// black.
    /// </summary>
    protected virtual void SetupCostCount()
    {
        if (singleKachaNoSaleActivity != null)
        {
            singleKachaNoSaleActivity.SetActive(true);
        }
        if (singleKachaWithSaleActivity != null)
        {
            singleKachaWithSaleActivity.SetActive(false);
        }
        if (singleKachaRequireAmount != null)
        {
            singleKachaRequireAmount.text = string.Format(
                "[000000]{0}[-]", kachaDetail.singleCost.ToString());
        }
    }

    /// <summary>
    /// This mirrors SetupCostCount for the ten-draw widgets and uses tenCost.
    /// </summary>
    protected virtual void SetupTenCostCount()
    {
        if (tenKachaNoSaleActivity != null)
        {
            tenKachaNoSaleActivity.SetActive(true);
        }
        if (tenKachaWithSaleActivity != null)
        {
            tenKachaWithSaleActivity.SetActive(false);
        }
        if (tenKachaRequireAmount != null)
        {
            tenKachaRequireAmount.text = string.Format(
                "[000000]{0}[-]", kachaDetail.tenCost.ToString());
        }
    }

    #endregion

    #region 按鈕
    
    /// <summary>
    /// Button callback that opens the detail window for the banner currently held.
    /// </summary>
    public void OnClick_KachaDetailButton()
    {
        KachaSystem.Inst.KachaDetailWindow.OpenByScene(kachaDetail);
    }

    #endregion

    #region PublicFunction

    /// <summary>
    /// Re-runs only the button display; the cached lists and any subclass state are left as they
    /// are.
    /// </summary>
    public void RefreshKachaButton()
    {
        ShowKachaButton();
    }

    #endregion

    #region virtual

    /// <summary>
    /// Empty by default; subclasses that show a model override it.
    /// </summary>
    public virtual void ShowModel()
    {

    }

    #endregion
}
