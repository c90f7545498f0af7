/*
 * Shows an item's icon, name and amount, or blanks all three.
 */
using UnityEngine;

/// <summary>
/// 道具的UI呈現
/// </summary>
public class UIItemInfo : MonoBehaviour
{
    [Tooltip("圖示")]
    public UITexture ItemIcon;
    [Tooltip("名稱")]
    public UILabel ItemName;
    [Tooltip("數量")]
    public UILabel ItemAmount;

    /// <summary>
    /// 設定道具
    /// </summary>
    /// <param name="textureName"></param>
    /// <param name="name"></param>
    /// <param name="amount"></param>
    public void SetupItem(string textureName, string name, int amount)
    {
        // Clears only when all three inputs are empty or zero. An empty texture and name with
        // amount 5 still shows 5, and a null name does not match string.Empty.
        if(textureName == string.Empty && name == string.Empty && amount == 0)
        {
            ClearData();
            return;
        }
        GUIModule.SetTexture(ItemIcon, textureName);
        GUIModule.SetupText(ItemName, name);
        GUIModule.SetupText(ItemAmount, amount.ToString());
    }
    /// <summary>
    /// 清空道具
    /// </summary>
    public void ClearData()
    {
        GUIModule.SetTexture(ItemIcon, string.Empty);
        GUIModule.SetupText(ItemName, string.Empty);
        GUIModule.SetupText(ItemAmount, string.Empty);
    }
}
