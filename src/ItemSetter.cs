using UnityEngine;

/// <summary>
/// 一般道具的Setter
/// </summary>
public class ItemSetter : ItemDetailWinSetter
{
    [Tooltip("道具內容")]
    public UILabel ItemContent;

    /// <summary>
    /// 設置道具物件
    /// </summary>
    /// <param name="data">Item data.</param>
    public override void SetInfo(ItemData data)
    {
        base.SetInfo(data);
        // The body text is the item's pack description.
        ItemContent.text = data.packDescription;
    }

    /// <summary>
    /// 清除資料
    /// </summary>
    public override void CleanAllUI()
    {
        base.CleanAllUI();
        ItemContent.text = string.Empty;
    }

}
