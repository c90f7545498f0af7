/*
 * Fills a bag cell for one pack item with its icon, amount, full-stack state, new tag and slice
 * icon. UpdateShowValue does a full refresh when item.id differs from nowId and otherwise
 * refreshes only the amount; ClearData hides the parts.
 */
using UnityEngine;

public class ShowBagItemIcon : UIGetSaveData
{
	public UISprite ItemIcon;
	[Tooltip("數量圖型字")]
	public ShowNumberBySprite NumberSprite;

	[Tooltip("數量文字")]
	public UILabel NumberLabel;

	[Tooltip("數量最大效果")]
	public GameObject AmountMaxEffect;
	[Tooltip("新道具標籤")]
	public GameObject NewIcon;
    [Tooltip("正常外框")]
    public GameObject DefaultBackground;

    [Tooltip("數量滿時外框")]
    public GameObject MaxBackground;
    [Tooltip("碎片的ICON")]
    public GameObject SliceIcon;
    [Tooltip("道具ICON")]
    public UITexture UITextureIcon;

	long nowId = -1;
	//更新ICON內容用。
    [ContextMenu("更新資料")]
	public override void UpdateData ()
	{
		Packet.Pack item = (Packet.Pack)saveObj;
		if (item == null)
		{
			ClearData ();
			return;
		}

		UpdateShowValue (item);

    }

    /// <summary>
    /// The full branch shows the icon, sets the slice icon, updates the amount, the max effect and
    /// the new tag; the other branch touches only the amount.
    /// </summary>
    void UpdateShowValue(Packet.Pack item)
    {
		if (nowId != item.id)
		{
			if (ItemIcon != null)
            ItemIcon.gameObject.SetActive(true);

            TeldatiaNGUITools.SetSliceIcon(SliceIcon, item.detail);
		
			UpdateAmount (item);
		
			if (AmountMaxEffect != null)
            AmountMaxEffect.SetActive(item.amount >= item.detail.limit);
		
			if (NewIcon != null)
			{
				// The new flag is looked up by itemId, not by the pack entry's id.
				bool isNew = BagManager.Instance.IsNewItem (item.itemId);
				if (isNew)
				{
					NewIcon.SetActive (true);
				} else
				{
					NewIcon.SetActive (false);
				}
			}
		} else
		{
			UpdateAmount (item);
		}
	}

    void UpdateAmount (Packet.Pack item)
    {
        if (NumberSprite != null)
        {
            NumberSprite.gameObject.SetActive(true);
            NumberSprite.SetupValue(item.amount, item.amount >= item.detail.limit);
        }

        if (NumberLabel != null)
        {
            NumberLabel.text = item.amount.ToString();
        }

		// MaxBackground is toggled only when both backgrounds are assigned; DefaultBackground
		// itself is never switched here.
		if (DefaultBackground != null && MaxBackground != null)
		{
			bool isAmountMax = item.amount >= item.detail.limit;
			MaxBackground.SetActive (isAmountMax);
		}
    }

	/// <summary>
	/// Hides only the tag on this cell and does not change BagManager's record.
	/// </summary>
	void OnClick ()
	{
		if (NewIcon != null && NewIcon.activeInHierarchy)
		{
			NewIcon.SetActive (false);
		}
	}

	/// <summary>
	/// Leaves the backgrounds untouched.
	/// </summary>
	public override void ClearData ()
	{
		if (ItemIcon != null)
		{
			ItemIcon.gameObject.SetActive (false);
		}

		if (NumberSprite != null)
		{
			NumberSprite.gameObject.SetActive (false);
		}
        
		if (NumberLabel != null)
		{
			NumberLabel.text = string.Empty;
		}
        
		if (AmountMaxEffect != null)
		{
			AmountMaxEffect.SetActive (false);
		}

		if (NewIcon != null)
		{
			NewIcon.SetActive (false);
		}

        if (SliceIcon != null)
        {
            SliceIcon.SetActive(false);
        }
	}
}
