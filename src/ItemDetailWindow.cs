/*
 * Generic item detail window that routes each item to one of several setter panels. The static
 * openers reuse the live instance in inst or request one through GetFrontView. OpenByScene clears
 * and hides every setter, enables and fills the one chosen by item type, and only then opens the
 * view. Awake and OnDestroy keep inst pointing at the live window, and the static size, position
 * and close helpers return zero or do nothing when there is none.
 */
using UnityEngine;
using System;

public class ItemDetailWindow : FrontView
{
    /// <summary>
    /// ItemWindow Singleton
    /// </summary>
    static ItemDetailWindow inst;
    /// <summary>
    /// 各種類型的道具類型的setter
    /// </summary>
    [Tooltip("各種類型的道具類型的setter")]
    public ItemDetailWinSetter[] windowSetters;
    /// <summary>
    /// Awake
    /// </summary>
    void Awake()
    {
        inst = this;
    }

    static public void OpenByResources(ItemData itemData, Transform parent = null, Vector3? localPosition = null)
    {
        if (itemData == null) { return; }
        // Delegates to the overload with no callback.
        OpenByResources(itemData, null, parent, localPosition);
    }

    static public void OpenByResources(ItemData itemData, Action<ItemDetailWindow> resFunc, Transform parent = null, Vector3? localPosition = null)
    {
        if (itemData == null) { return; }
        if (inst == null)
        {
            // When no window exists yet, the fill and the callback happen inside GetFrontView's
            // callback.
            GetFrontView<ItemDetailWindow>((itemDetailWin) =>
                {
                    itemDetailWin.OpenByScene(itemData, parent, localPosition);
                    if (resFunc != null)
                    {
                        resFunc(itemDetailWin);
                    }
                });
        }
        else
        {
            inst.OpenByScene(itemData, parent, localPosition);
            if (resFunc != null)
            {
                resFunc(inst);
            }
        }
    }

    void OpenByScene(ItemData itemData, Transform parent = null, Vector3? localPosition = null)
    {
        Init();
        SetItem(itemData);            
        // Opening last means the view appears already filled.
        Open(parent, localPosition);
    }

    void Init()
    {
        for (int i = 0; i < windowSetters.Length; ++i)
        {
             // Every setter is cleared and hidden so that only the panel chosen next is visible.
             windowSetters[i].CleanAllUI();
             windowSetters[i].gameObject.SetActive(false);
        }
    }

    void SetItem(ItemData itemData)
    {
        // Setter indices are fixed: 0 is the default, 1 equipment, 2 equipment fragment, 3
        // treasure and treasure fragment (which that setter tells apart itself), and 4 holy. The
        // windowSetters array therefore needs at least five entries in that order.
        switch (itemData.type)
        {
            case ItemID.EQUIPMENT:
                windowSetters[1].gameObject.SetActive(true);
                windowSetters[1].SetInfo(itemData);
                break;
            case ItemID.EQUIPMENT_SLICE:
                windowSetters[2].gameObject.SetActive(true);
                windowSetters[2].SetInfo(itemData);
                break;
            case ItemID.TREASURE:
                windowSetters[3].gameObject.SetActive(true);
                windowSetters[3].SetInfo(itemData);
                break;
            case ItemID.TREASURE_SLICE:
                windowSetters[3].gameObject.SetActive(true);
                windowSetters[3].SetInfo(itemData);
                break;
            case ItemID.HOLY:
                windowSetters[4].gameObject.SetActive(true);
                windowSetters[4].SetInfo(itemData);
                break;
            default:
                windowSetters[0].gameObject.SetActive(true);
                windowSetters[0].SetInfo(itemData);
                break;
        }
    }

    /// <summary>
    /// 當Destroy時，釋放inst
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        inst = null;
    }

    #region 非必要實作
    /// <summary>
    /// 給外部用的 取得尺吋，現階段的Layout需要知道自己本身Size
    /// </summary>
    public static Vector3 GetWindowSize()
    {
        // Returns zero when no window is open.
        if (inst == null) return Vector3.zero;
        return inst.GetSize();
    }

    /// <summary>
    /// 避免修改System的實作，因為不能Hook
    /// </summary>
    /// <param name="localPosition">Local position</param>
    public static void ResetPosition(Vector3 localPosition)
    {
        if (inst == null) { return; }

        // Keeps the current parent and only moves the window to the new local position.
        inst.SetParent(inst.transform.parent, localPosition);
    }
    #endregion

    /// <summary>
    /// 關閉視窗
    /// </summary>
    public static void Close()
    {
        if (inst == null) { return; }
        inst.OnClose();
    }
}
