/*
 * Shows one guide popup with a title, a message and buttons that jump to game systems. Callers use
 * a static OpenByResources overload, passing either an item id that GetSystemIdEnums maps to a
 * list of systems or the list itself. If no instance exists yet, one is fetched through
 * GetFrontView and opened in its callback; otherwise the live instance set by Awake is reused.
 * OpenByScene then shows only the guide objects whose system is in the list, activates the window,
 * resizes the background to the number of grid rows and opens it.
 */
using System.Collections.Generic;
using Packet;
using UnityEngine;

/// <summary>
/// 引導視窗
/// </summary>
public class GuideWindow : FrontView
{
    /// <summary>
    /// 預設引導Window高度
    /// </summary>
    private const int DEFAULT_HEIGHT = 362;

    /// <summary>
    /// 靜態實例
    /// </summary>
    private static GuideWindow inst;

    /// <summary>
    /// 標題內文
    /// </summary>
    [SerializeField]
    private UILabel titleText;

    /// <summary>
    /// 內容內文
    /// </summary>
    [SerializeField]
    private UILabel messageText;

    /// <summary>
    /// 內容底襯
    /// </summary>
    [SerializeField]
    private UISprite bg;

    /// <summary>
    /// 引導Grid物件
    /// </summary>
    [SerializeField]
    private UIGrid guideGrid;

    /// <summary>
    /// 引導物件
    /// </summary>
    [SerializeField]
    private List<GuideObject> guideObjects;

    /// <summary>
    /// Runs once at script initialize.
    /// </summary>
    void Awake()
    {
        // The static instance lets the static openers reuse this window, and OnDestroy clears it
        // so a destroyed window is fetched anew.
        inst = this;
    }

    /// <summary>
    /// 從Resources讀取Asset並開啟引導視窗
    /// </summary>
    /// <param name="_title">引導視窗標題</param>
    /// <param name="_message">引導視窗內容</param>
    /// <param name="itemId">物品id</param>
    public static void OpenByResources(string _title, string _message, long itemId)
    {
        List<SystemIdEnum> _systemIdEnums = GetSystemIdEnums(itemId);
        // Item ids with no guide mapping open nothing.
        if (_systemIdEnums == null)
            return;

        if (inst == null)
        {
            GetFrontView<GuideWindow>(delegate (GuideWindow guideWin) {
                guideWin.OpenByScene(_title, _message, _systemIdEnums);
            });
        }
        else
        {
            inst.OpenByScene(_title, _message, _systemIdEnums);
        }
    }

    /// <summary>
    /// 從Resources讀取Asset並開啟引導視窗
    /// </summary>
    /// <param name="_title">引導視窗標題</param>
    /// <param name="_message">引導視窗內容</param>
    /// <param name="_systemIdEnums">引導事件</param>
    public static void OpenByResources(string _title, string _message, List<SystemIdEnum> _systemIdEnums)
    {
        if (_systemIdEnums == null)
            return;

        if (inst == null)
        {
            GetFrontView<GuideWindow>(delegate (GuideWindow guideWin) {
                guideWin.OpenByScene(_title, _message, _systemIdEnums);
            });
        }
        else
        {
            inst.OpenByScene(_title, _message, _systemIdEnums);
        }
    }

    /// <summary>
    /// 從場景中或自己創立的GameObject開啟引導視窗
    /// </summary>
    /// <param name="_title">引導視窗標題</param>
    /// <param name="_message">引導視窗內容</param>
    /// <param name="_systemIdEnums">引導事件</param>
    public void OpenByScene(string _title, string _message, List<SystemIdEnum> _systemIdEnums)
    {
        // A null or empty title keeps the label's current text, so OpenShopCoinGuideWindow, which
        // passes null, shows whatever title the label already has.
        if (!string.IsNullOrEmpty(_title))
            titleText.text = _title;
        messageText.text = _message;
        SetGuideObject(_systemIdEnums);

        // Sizing runs after the guide objects are toggled, so Reposition lays out the current
        // selection.
        gameObject.SetActive(true);
        SetWindowSize(_systemIdEnums.Count);
        Open();
    }

    /// <summary>
    /// 設定引導物件
    /// </summary>
    /// <param name="_systemIdEnums">引導系統類型</param>
    private void SetGuideObject(List<SystemIdEnum> _systemIdEnums)
    {
        // Every preset guide object is toggled, and a system in the list with no matching object
        // is simply not shown.
        for (int i = 0; i < guideObjects.Count; i++)
        {
            bool isShow = _systemIdEnums.Contains(guideObjects[i].systemIdEnum);
            guideObjects[i].gameObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// 設定引導視窗底襯大小
    /// </summary>
    /// <param name="guideCount">引導物件數量</param>
    private void SetWindowSize(int guideCount)
    {
        guideGrid.Reposition();
        // The background grows by one cell height for each grid row past the first. With 3 guides,
        // 2 per line and a cell height of 100, CeilToInt(1.5) gives 2 rows, so the height is 362 +
        // 1 * 100 = 462; a single row stays at 362. The count comes from the requested list, not
        // from how many objects were actually shown.
        bg.SetDimensions(bg.width, DEFAULT_HEIGHT + (Mathf.CeilToInt((float)guideCount / guideGrid.maxPerLine) - 1) * (int)guideGrid.cellHeight);
    }

    /// <summary>
    /// Runs once when destroy.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        inst = null;
    }

    /// <summary>
    /// 開啟戰鬥失敗時的說明視窗
    /// </summary>
    public static void OpenBattleFailGuideWindow()
    {
        // The window opens only when the tutorial service flag allows it; otherwise the call does
        // nothing.
        if (!TeldatiaModuleManager.dataModule.tutorialService.isOpenBattleFailGuideWindow)
            return;

        OpenByResources(
            TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.FIGHTING_FAIL),
            TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.MESSAGE_TEACH_UPGRADE_STRENGTH),
            new List<SystemIdEnum>() {
                SystemIdEnum.CHARACTER,
                SystemIdEnum.EQUIPMENT,
                SystemIdEnum.KACHA
            });
    }

    /// <summary>
    /// 開啟元寶不足時的說明視窗
    /// </summary>
    public static void OpenShopCoinGuideWindow()
    {
        string message;
        List<SystemIdEnum> systemIdEnums;

        message = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.MESSAGE_NOT_ENOUGH_ECOIN);
        systemIdEnums = new List<SystemIdEnum>();
        systemIdEnums.Add(SystemIdEnum.IAP_STORE);

        OpenByResources(null, message, systemIdEnums);
    }

    /// <summary>
    /// 取得要開啟的系統ID
    /// </summary>
    /// <param name="itemId">物品Id</param>
    private static List<SystemIdEnum> GetSystemIdEnums(long itemId)
    {
        // 取得需要開啟的系統ID清單
        if (itemId.Equals(Constants.ItemId.SHOP_COIN))          // 元寶
            return new List<SystemIdEnum>() { SystemIdEnum.IAP_STORE };
        else if (itemId.Equals(Constants.ItemId.MONEY))  // 銅錢
            return new List<SystemIdEnum>() { SystemIdEnum.ANGEL_EYE, SystemIdEnum.MONEY_WINDOW, SystemIdEnum.DAILY_MISSION };
        else if (itemId.Equals(Constants.ItemId.PURIFY))     // 氣
            return new List<SystemIdEnum>() { SystemIdEnum.INFINITE_BATTLE };
        else if (itemId.Equals(Constants.ItemId.HONOR_COIN)) // 名譽錢
            return new List<SystemIdEnum>() { SystemIdEnum.PVP };
        else if (itemId.Equals(Constants.ItemId.TRIAL_COIN)) // 試練點
            return new List<SystemIdEnum>() { SystemIdEnum.TRIAL_TOWER };
        else if (itemId.Equals(Constants.ItemId.FRIEND_POINT)) // 友情點
            return new List<SystemIdEnum>() { SystemIdEnum.FRIEND, SystemIdEnum.MISSION };
        else if (itemId.Equals(Constants.ItemId.LEAGUE)) // 競技點
            return new List<SystemIdEnum>() { SystemIdEnum.LEAGUE };
        else
        {
            // Unmapped ids log a warning and return null, which makes the item-id opener return
            // without showing anything.
            TeldatiaDebug.LogWarning("GuideWindow.GetSystemIdEnums()：尚未設定的跳轉類型");
            return null;
        }
    }
}
