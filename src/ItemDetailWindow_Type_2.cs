/*
 * Simpler item detail window with a fixed layout of sprite, name, description and price.
 * OpenByScene writes each field straight from the item data and then opens the view. It has no
 * clearing step because all four fields are overwritten every time. Like the other detail windows,
 * it keeps one instance in inst, set in Awake and cleared in OnDestroy; the static openers reuse
 * it and the size, position and close helpers depend on it.
 */
using UnityEngine;
using System;

public class ItemDetailWindow_Type_2 : FrontView
{
    /// <summary>
    /// ItemWindow Singleton
    /// </summary>
    static ItemDetailWindow_Type_2 inst;

    [SerializeField]
    UISprite item;
    [SerializeField]
    UILabel itemName;
    [SerializeField]
    UILabel itemDesc;
    [SerializeField]
    UILabel itemPriceText;

    /// <summary>
    /// Awake
    /// </summary>
    void Awake()
    {
        inst = this;
    }

    static public void OpenByResources(ItemData itemData, Transform parent = null, Vector3? localPosition = null)
    {
        OpenByResources(itemData, null, parent, localPosition);
    }

    static public void OpenByResources(ItemData itemData, Action<ItemDetailWindow_Type_2> resFunc, Transform parent = null, Vector3? localPosition = null)
    {
        // Without a live window, the fill and callback run later, inside GetFrontView's callback.
        if (inst == null)
        {
            GetFrontView<ItemDetailWindow_Type_2>((itemDetailWin) =>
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

    public void OpenByScene(ItemData itemData, Transform parent = null, Vector3? localPosition = null)
    {
        item.spriteName = itemData.spriteName;
        itemName.text = itemData.name;
        itemDesc.text = itemData.packDescription;
        // Only gold money items show a price, built from the fixed label followed by the item's
        // value; for example, a value of 50 gives the label then 50. Other types get empty text.
        itemPriceText.text = itemData.type == ItemID.MONEY_GOLD ? "售價：" + itemData.value.ToString() : string.Empty;
        Open(parent, localPosition);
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

        // Reuses the current parent, so only the local position changes.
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
