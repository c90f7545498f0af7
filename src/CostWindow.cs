using UnityEngine;

/// <summary>
/// <para>消耗視窗</para>
/// <para>用法：</para>
/// <para>有子物件 Buy/Consume (可任意選擇或兩者使用)</para>
/// <para>    使用時為了不要物件一直Active，先設定為SetActive(false)，後續再使用SetActive(true)</para>
/// <para>    EX:此視窗下 Window/Buy/Active	=>用途：購買商城、買技能書	=>SetBuy(i)</para>
/// <para>    EX:此視窗下 Window/Consume/Active =>用途：刷新次數、軍團加速	=>SetConsume(i)</para>
/// </summary>
public class CostWindow : FrontView
{
    /// <summary>
    /// 消耗
    /// </summary>
    private const string COST = "消耗";

    /// <summary>
    /// 呼叫實體
    /// </summary>
    private static CostWindow inst;

    /// <summary>
    /// 購買串接
    /// </summary>
    [SerializeField]
    private CostDetailWindow buy;

    /// <summary>
    /// 道具商店購買串接
    /// </summary>
    [SerializeField]
    private CostDetailWindow buyItem;

    /// <summary>
    /// 裝備商店购买串接 
    /// </summary>
    [SerializeField]
    private CostDetailWindow buyEquipSlice;

    /// <summary>
    /// 寶物商店購買串接
    /// </summary>
    [SerializeField]
    private CostDetailWindow buyTreasureSlice;

    /// <summary>
    /// 消息串接
    /// </summary>
    [SerializeField]
    private CostDetailWindow consumeWindow;

    /// <summary>
    /// 神器商店購買串接
    /// </summary>
    [SerializeField]
    private CostDetailWindow buyHallows;

    /// <summary>
    /// 確認按鈕功能(csv讀取專用)
    /// </summary>
    private System.Action confirmFunc;

    /// <summary>
    /// 初始化實體
    /// </summary>
    private void Awake()
    {
        // Registers the instance that the static Open and Close methods use. The latest Awake
        // wins.
        inst = this;
    }

    /// <summary>
    /// 提供實體開啟購買消耗視窗(使用強制讀取)
    /// </summary>
    /// <param name="_message">要說的話</param>
    /// <param name="_itemData">購買假道具</param>
    /// <param name="_costAmount">購買花費</param>
    /// <param name="_confirmFunc">按下確定後功能(沒有為null)</param>
    public static void OpenByResources(string _message, ItemData _itemData, int _costAmount, System.Action _confirmFunc)
    {
        // With no live instance, the window is obtained through FrontView.GetFrontView and opened
        // in its callback. Otherwise the existing instance is reused.
        if (inst == null)
        {
            FrontView.GetFrontView<CostWindow>((costWin) =>
            {
                costWin.OpenByScene(_message, _itemData, _costAmount, _confirmFunc);
            });
        }
        else
        {
            inst.OpenByScene(_message, _itemData, _costAmount, _confirmFunc);
        }
    }

    /// <summary>
    ///  (不提供外部呼叫)開啟購買消耗視窗
    /// </summary>
    /// <param name="_message">要說的話</param>
    /// <param name="_itemData">購買假道具</param>
    /// <param name="_costAmount">購買花費</param>
    /// <param name="_confirmFunc">按下確定後功能(沒有為null)</param>
    public void OpenByScene(string _message, ItemData _itemData, int _costAmount, System.Action _confirmFunc)
    {
        // The order is: hide every panel, fill and activate the one needed, store the callback,
        // then Open. The callback is replaced on every open, so an earlier dialog's action never
        // runs for a new one. A null callback means confirm runs only OnConfirm.
        CloseAllWindow();
        SetCostDetailWindow(_message, _itemData, _costAmount);
        confirmFunc = _confirmFunc;
        Open();
    }

    /// <summary>
    /// 提供實體開啟道具購買(使用強制讀取)
    /// </summary>
    /// <param name="_itemData">購買道具</param>
    /// <param name="_itemAmount">購買道具數量</param>
    /// <param name="_costItemData">消耗道具</param>
    /// <param name="_costAmount">消耗道具數量</param>
    /// <param name="_confirmFunc">按下確定後功能(沒有為null)</param>
    public static void OpenStoreByResources(ItemData _itemData, int _itemAmount, ItemData _costItemData, int _costAmount, System.Action _confirmFunc)
    {
        if (inst == null)
        {
            FrontView.GetFrontView<CostWindow>((costWin) =>
            {
                costWin.OpenStoreByScene(_itemData, _itemAmount, _costItemData, _costAmount, _confirmFunc);
            });
        }
        else
        {
            inst.OpenStoreByScene(_itemData, _itemAmount, _costItemData, _costAmount, _confirmFunc);
        }
    }

    /// <summary>
    ///  (不提供外部呼叫)開啟道具購買
    /// </summary>
    /// <param name="_itemData">購買道具</param>
    /// <param name="_itemAmount">購買道具數量</param>
    /// <param name="_costItemData">消耗道具</param>
    /// <param name="_costAmount">消耗道具數量</param>
    /// <param name="_confirmFunc">按下確定後功能(沒有為null)</param>
    public void OpenStoreByScene(ItemData _itemData, int _itemAmount, ItemData _costItemData, int _costAmount, System.Action _confirmFunc)
    {
        // Same order as OpenByScene. The panel is chosen by item type.
        CloseAllWindow();
        SetStoreCostDetailWindow(_itemData, _itemAmount, _costItemData, _costAmount);
        confirmFunc = _confirmFunc;
        Open();
    }

    /// <summary>
    /// 提供實體開啟消息視窗(使用強制讀取)
    /// </summary>
    /// <param name="message">要說的話</param>
    /// <param name="icon">圖示 ItemData或ConsumeIconType </param>
    /// <param name="consumeItem">消耗道具</param>
    /// <param name="consumeCount">消耗數量</param>
    /// <param name="confirmAction">按下確定後功能(沒有為null)</param>
    public static void OpenConsumeWinByResources(string title, string message, object icon, ItemData consumeItem, int consumeCount, System.Action confirmAction = null)
    {
        if (inst == null)
        {
            FrontView.GetFrontView<CostWindow>((costWin) =>
            {
                costWin.OpenConsumeWinByScene(title, message, icon, consumeItem, consumeCount, confirmAction);
            });
        }
        else
        {
            inst.OpenConsumeWinByScene(title, message, icon, consumeItem, consumeCount, confirmAction);
        }
    }

    /// <summary>
    /// (不提供外部呼叫)開啟消息視窗
    /// </summary>
    /// <param name="message">要說的話</param>
    /// <param name="icon">圖示 ItemData或ConsumeIconType </param>
    /// <param name="consumeItem">消耗道具</param>
    /// <param name="consumeCount">消耗數量</param>
    /// <param name="confirmAction">按下確定後功能(沒有為null)</param>
    public void OpenConsumeWinByScene(string title, string message, object icon, ItemData consumeItem, int consumeCount, System.Action confirmAction)
    {
        // Same order as OpenByScene. The consume panel is filled while it is still inactive.
        CloseAllWindow();
        SetConsumeWindow(title, message, icon, consumeItem, consumeCount);
        confirmFunc = confirmAction;
        Open();
    }

    /// <summary>
    /// 關閉所有視窗
    /// </summary>
    public void CloseAllWindow()
    {
        buy.gameObject.SetActive(false);
        buyItem.gameObject.SetActive(false);
        buyEquipSlice.gameObject.SetActive(false);
        buyTreasureSlice.gameObject.SetActive(false);
        buyHallows.gameObject.SetActive(false);
        consumeWindow.gameObject.SetActive(false);
    }

    /// <summary>
    /// <para>設定 資料用途:讀取</para>
    /// </summary>
    /// <param name="_message">內容訊息</param>
    /// <param name="_itemData">消耗物品資料</param>
    /// <param name="_costAmount">消息數量</param>
    public void SetCostDetailWindow(string _message, ItemData _itemData, int _costAmount)
    {
        buy.SetBuy(_message, _itemData, _costAmount);
        buy.gameObject.SetActive(true);
    }

    /// <summary>
    /// <para>設定 資料用途:讀取</para>
    /// </summary>
    /// <param name="_itemData">道具資料</param>
    /// <param name="_itemAmount">購買道具數量</param>
    /// <param name="_costItemData">消耗道具資料</param>
    /// <param name="_costAmount">消耗道具數量</param>
    public void SetStoreCostDetailWindow(ItemData _itemData, int _itemAmount, ItemData _costItemData, int _costAmount)
    {
        // Types 8 and 9 share the equipment panel, 10 and 11 the treasure panel, and 12 uses the
        // hallows panel. Every other type uses the generic item panel. Each panel is filled before
        // it is activated.
        switch (_itemData.type)
        {
            case 8:
                buyEquipSlice.SetBuyItem(_itemData, _itemAmount, _costItemData, _costAmount);
                buyEquipSlice.gameObject.SetActive(true);
                break;
            case 9:
                buyEquipSlice.SetBuyItem(_itemData, _itemAmount, _costItemData, _costAmount);
                buyEquipSlice.gameObject.SetActive(true);
                break;
            case 10:
                buyTreasureSlice.SetBuyItem(_itemData, _itemAmount, _costItemData, _costAmount);
                buyTreasureSlice.gameObject.SetActive(true);
                break;
            case 11:
                buyTreasureSlice.SetBuyItem(_itemData, _itemAmount, _costItemData, _costAmount);
                buyTreasureSlice.gameObject.SetActive(true);
                break;
            case 12:
                this.buyHallows.SetBuyItem(_itemData, _itemAmount, _costItemData, _costAmount);
                this.buyHallows.gameObject.SetActive(true);
                break;
            default:
                buyItem.SetBuyItem(_itemData, _itemAmount, _costItemData, _costAmount);
                buyItem.gameObject.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// 設定 資料用途:讀取
    /// </summary>
    /// <param name="title"></param>
    /// <param name="message">內容訊息</param>
    /// <param name="icon">圖示 ItemData或ConsumeIconType </param>
    /// <param name="consumeItem">消耗道具</param>
    /// <param name="consumeCount">消耗數量</param>
    public void SetConsumeWindow(string title, string message, object icon, ItemData consumeItem, int consumeCount)
    {
        consumeWindow.SetConsume(title, message, icon, consumeItem, consumeCount);
        consumeWindow.gameObject.SetActive(true);
    }

    public void OnConfirmClick()
    {
        // The base OnConfirm runs before the caller's action.
        OnConfirm();
        if (confirmFunc != null)
        {
            confirmFunc();
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // Clears the static reference so later static calls fetch a new window instead of a
        // destroyed one.
        inst = null;
    }

    public static void Close()
    {
        // Does nothing when no window exists.
        if (inst == null) { return; }
        inst.OnClose();
    }
}
