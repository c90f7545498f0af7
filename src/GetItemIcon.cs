/*
 * Holds the name label, amount label and icon sprite of one item entry.
 */
using UnityEngine;

public class GetItemIcon : MonoBehaviour {
    [Tooltip("道具名稱")]
    public UILabel ItemName;
    [Tooltip("道具數量")]
    public UILabel ItemAmount;
    [Tooltip("道具數量")]
    public UISprite ItemIcon;
}
