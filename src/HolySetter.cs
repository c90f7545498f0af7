/*
 * Fills the holy treasure panel. After the base setter fills the name, icon and optional badges,
 * it looks up the holy treasure by the item's value and shows its first exclusive buff text, or a
 * tips object when there is none.
 */
using UnityEngine;
/// <summary>
/// 神聖寶物的Setter
/// </summary>
public class HolySetter:ItemDetailWinSetter {

    [Tooltip("道具內容")]
    public UILabel ItemContent;
    public GameObject ContentNullTips;

    /// <summary>
    /// 設置Holy的資訊
    /// </summary>
    /// <param name="data">Data.</param>
    public override void SetInfo(ItemData data)
    {
        base.SetInfo(data);
        // The item's value, not its id, is the key for this lookup.
        HallowsData _holyData = TeldatiaModuleManager.dataModule.holyTreasureService.GetHolyTreasureData(data.value);
        if (_holyData.exclusiveBuffGroup != null && _holyData.exclusiveBuffGroup.Length > 0)
        {
            // Only the first buff group is shown, as its own description followed by its buff's
            // description.
            ItemContent.text = _holyData.exclusiveBuffGroup[0].description + _holyData.exclusiveBuffGroup[0].buffId.description;
            ContentNullTips.SetActive(false);
        }
        else
        {
            ItemContent.text = string.Empty;
            ContentNullTips.SetActive(true);
        }
    }

    /// <summary>
    /// 清除資料
    /// </summary>
    public override void CleanAllUI()
    {
        base.CleanAllUI();
        ItemContent.text = string.Empty;
        ContentNullTips.SetActive(false);
    }

}
