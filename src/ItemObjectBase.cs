/*
 * A base slot that draws one reward icon for an item, equipment, treasure, holy treasure or
 * partner. Each public setter except the ItemData equipment overload first calls Init. Init clears
 * stored data, hides sprites and labels, drops long-press callbacks and reactivates the object, so
 * a reused slot can be refilled without leftovers. Each setter then stores looked-up data and sets
 * the amount, texture and rarity frame. It also attaches the long-press handler that opens the
 * matching detail window. Subclasses hook in through the virtual Init, SetItem, amount text and
 * long-press methods.
 */
using UnityEngine;

/// <summary>
/// 道具物件
/// </summary>
public class ItemObjectBase : MonoBehaviour
{
    /// 道具資訊
    public ItemData ItemData = null;

    /// 秘寶資訊
    protected TreasureData treasureData = null;

    /// 聖物資訊
    protected HallowsData hallowsData = null;

    /// 道具數量
    protected int itemAmount = 0;

    /// 是否已經識別
    protected bool isIdentify = false;

    /// 道具圖
    [SerializeField]
    private UITexture item = null;

    /// 聖物的圖片
    [SerializeField]
    private UISprite sliceImg = null;

    /// 未識別的圖片
    [SerializeField]
    private UISprite unidentifiedImg = null;

    /// 道具數量文字
    [SerializeField]
    protected UILabel itemAmountText = null;

    /// 道具框
    [SerializeField]
    private UISprite backgroundImg = null;

    /// <summary>
    /// This is an optional bag-full marker. Init hides it, and subclasses decide when to show it.
    /// </summary>
    [SerializeField]
    protected GameObject itemAmountFull = null;

    /// 長壓監聽器
    [SerializeField]
    private LongPressListener longPressListener = null;

    /// 道具背景名稱
    private string[] backgroundImgName = new string[] {
		"ImgFrame", "ImgFrame_001", "ImgFrame_002", "ImgFrame_003", "ImgFrame_004", "ImgFrame_005", "ImgFrame_006"
	};

    /// <summary>
    /// 初始化顯示
    /// </summary>
    protected virtual void Init()
    {
        this.ItemData = null;
        this.treasureData = null;
        this.itemAmount = 0;
        this.isIdentify = false;

        this.item.mainTexture = null;
        this.item.enabled = false;
        this.sliceImg.enabled = false;
        this.unidentifiedImg.enabled = false;
        this.itemAmountText.enabled = false;
        if (this.itemAmountFull != null)
        {
            this.itemAmountFull.SetActive(false);
        }

        if (this.longPressListener != null)
        {
            // Assigning null removes every callback added by earlier setters, which lets the
            // setters below use += without stacking handlers.
            this.longPressListener.onLongPress = null;
            this.longPressListener.onClick = null;
        }

        // The slot is reactivated here because Close deactivates the whole GameObject.
        this.gameObject.SetActive(true);

        if (this.backgroundImg != null)
        {
            this.backgroundImg.spriteName = this.backgroundImgName[0];
        }
    }

    /// <summary>
    /// 讀取道具資訊
    /// </summary>
    /// <param name="_itemData">ItemData</param>
    /// <param name="_itemAmount">道具數量</param>
    public virtual void SetItem(ItemData _itemData, int _itemAmount)
    {
        // Init runs before the null check, so a null argument leaves an empty but active slot.
        this.Init();
        if (_itemData == null)
        {
            return;
        }
        this.ItemData = _itemData;

        // 若為裝備時
        if (this.ItemData.IsEquipment())
        {
            // Items that are equipment go through the equipment path. That path ignores
            // _itemAmount and shows the item as identified.
            this.SetEquipment(this.ItemData, true);
        }
        else
        {
            this.itemAmount = _itemAmount;

            // 長壓顯示
            if (this.longPressListener != null)
            {
                this.longPressListener.onLongPress += OnItemLongPress;
            }

            // 顯示道具
            this.item.enabled = true;
            GUIModule.SetTexture(this.item, _itemData.spriteName);

            // 顯示碎片提示
            if (_itemData.IsSlice())
            {
                this.sliceImg.enabled = true;
                this.sliceImg.spriteName = "ImgFragmentIcon";
            }

            // 顯示天賦水晶提示
            if (_itemData.IsTalentCrystal())
            {
                // If an item is both a fragment and a talent crystal, the talent crystal sprite
                // wins because it is set last.
                this.sliceImg.enabled = true;
                this.sliceImg.spriteName = "ImgTalentStoneIcon";
            }

            // 顯示道具數量
            this.itemAmountText.enabled = (_itemAmount > 1);
            // The count label is visible only for amounts above one; for example, 1 hides it and 3
            // shows "3". The text is set either way.
            SetItemAmountText();

            // 設定框的顏色
            if (this.backgroundImg != null)
            {
                // The rare value is used directly as the frame index, so 0 gives the plain frame.
                this.backgroundImg.spriteName = this.backgroundImgName[_itemData.rare];
            }
        }
    }

    /// <summary>
    /// 讀取英傑資訊
    /// </summary>
    public void SetPartner(Packet.Partner _partner)
    {
        // A null packet clears the slot. Otherwise its detail goes to the overload below, which
        // runs Init itself.
        if (_partner == null)
        {
            this.Init();
            return;
        }
        this.SetPartner(_partner.detail);
    }

    /// <summary>
    /// 讀取英傑資訊
    /// </summary>
    public virtual void SetPartner(PartnerData _partnerData)
    {
        this.Init();
        if (_partnerData == null)
        {
            return;
        }
        // A partner always counts as one and gets no long-press handler and no rarity frame.
        this.itemAmount = 1;

        // 顯示道具
        this.item.enabled = true;
        GUIModule.SetTexture(this.item, _partnerData.icon);
    }

    /// <summary>
    /// 讀取裝備資訊
    /// </summary>
    /// <param name="_equipment">Packet.Equipment</param>
    public void SetEquipment(Packet.Equipment _equipment)
    {
        this.Init();
        if (_equipment == null)
        {
            return;
        }
        // The packet carries only an id, so display data comes from the equipment service. A
        // missing entry logs a warning and leaves the slot cleared.
        this.ItemData = TeldatiaModuleManager.dataModule.equipService.GetEquipData(_equipment.equipId);

        if (this.ItemData == null)
        {
            TeldatiaDebug.LogWarning("ItemObject.SetEquipment()：找不到對應的 ItemData！！");
            return;
        }
        // Here the identified state comes from the packet, while SetItem always passes true.
        this.SetEquipment(this.ItemData, _equipment.IsIdentify());

        // 設定框的顏色
        if (this.backgroundImg != null)
        {
            this.backgroundImg.spriteName = this.backgroundImgName[this.ItemData.rare];
        }
    }

    /// <summary>
    /// 讀取裝備資訊
    /// </summary>
    /// <param name="_itemData">ItemData</param>
    /// <param name="_isIdentify">是否已經識別</param>
    public void SetEquipment(ItemData _itemData, bool _isIdentify)
    {
        // This overload does not call Init, and it reads this.ItemData instead of the argument.
        // Callers must clear the slot and set ItemData first, as both callers in this class do.
        this.itemAmount = 1;

        // 長壓顯示
        if (this.longPressListener != null)
        {
            // Plain assignment replaces any attached handler, including ones added through
            // AddLongPressListener before this call.
            this.longPressListener.onLongPress = OnEquipLongPress;
        }

        // 顯示道具
        this.item.enabled = true;
        GUIModule.SetTexture(this.item, this.ItemData.spriteName);

        // 顯示未識別
        this.unidentifiedImg.enabled = !_isIdentify;
        // The unidentified overlay is shown exactly when the equipment is not identified.
        this.isIdentify = _isIdentify;

        // 設定框的顏色
        if (this.backgroundImg != null)
        {
            this.backgroundImg.spriteName = this.backgroundImgName[this.ItemData.rare];
        }
    }

    /// <summary>
    /// 讀取秘寶資訊
    /// </summary>
    /// <param name="_treasure">Packet.Treasure</param>
    public void SetTreasure(Packet.Treasure _treasure)
    {
        this.Init();
        if (_treasure == null)
        {
            return;
        }
        // ItemData stays null from Init, so the item and equipment long-press handlers would
        // return early; the treasure handler is attached instead.
        this.treasureData = TeldatiaModuleManager.dataModule.treasureService.GetTreasureData(_treasure.treasureId);

        if (this.treasureData == null)
        {
            TeldatiaDebug.LogWarning("ItemObject.SetEquipment()：找不到對應的 TreasureData！！");
            return;
        }
        this.itemAmount = 1;

        // 長壓顯示
        if (this.longPressListener != null)
        {
            this.longPressListener.onLongPress += OnTreasureLongPress;
        }

        // 顯示道具
        this.item.enabled = true;
        GUIModule.SetTexture(this.item, this.treasureData.spriteName);

        // 設定框的顏色(設定為無顏色)
        if (this.backgroundImg != null)
        {
            this.backgroundImg.spriteName = this.backgroundImgName[0];
        }

        // 設定框的顏色
        if (this.backgroundImg != null)
        {
            // The frame rarity comes from the item data linked to the treasure.
            this.backgroundImg.spriteName = this.backgroundImgName[this.treasureData.itemId.rare];
        }
    }

    /// <summary>
    /// 聖物資訊
    /// </summary>
    /// <param name="_holyTreasure"></param>
    public void SetHolyTreasure(Packet.HolyTreasure _holyTreasure)
    {
        this.Init();
        if (_holyTreasure == null)
        {
            return;
        }
        this.hallowsData = TeldatiaModuleManager.dataModule.holyTreasureService.GetHolyTreasureData(_holyTreasure.holyTreasureId);
        if (this.hallowsData == null)
        {
            TeldatiaDebug.LogWarning("ItemObject.SetEquipment()：找不到對應的 TreasureData！！");
            return;
        }
        // ItemData points at the holy treasure's linked item, so the generic item long-press
        // handler can open an item detail window for it.
        ItemData = hallowsData.itemId;
        this.itemAmount = 1;

        // 長壓顯示
        if (this.longPressListener != null)
        {
            this.longPressListener.onLongPress += OnItemLongPress;
        }

        // 顯示道具
        this.item.enabled = true;
        GUIModule.SetTexture(this.item, this.hallowsData.spriteName);

        // 設定框的顏色
        if (this.backgroundImg != null)
        {
            this.backgroundImg.spriteName = this.backgroundImgName[this.hallowsData.itemId.rare];
        }
    }

    /// <summary>
    /// 設定數量文字
    /// </summary>
    protected virtual void SetItemAmountText()
    {
        // This writes the raw count; subclasses can override it to format the number differently.
        this.itemAmountText.text = this.itemAmount.ToString();
    }

    /// <summary>
    /// 道具長按時執行
    /// </summary>
    protected virtual void OnItemLongPress(GameObject button, bool isPress)
    {
        if (this.ItemData == null)
        {
            return;
        }
        // 顯示道具資訊
        if (isPress)
        {
            // The detail window opens in the parent's local space, 10 units above this slot. The
            // equipment and treasure handlers use 100.
            Vector3 position = this.transform.localPosition;
            position.y += 10f;

            ItemDetailWindow.OpenByResources(this.ItemData, this.transform.parent, position);
        }
        // 關閉道具資訊
        else
        {
            // Releasing the press closes the window, so it stays open only while the slot is held.
            ItemDetailWindow.Close();
        }
    }

    /// <summary>
    /// 裝備長按時執行
    /// </summary>
    protected virtual void OnEquipLongPress(GameObject button, bool isPress)
    {
        if (this.ItemData == null)
        {
            return;
        }
        // 顯示道具資訊
        if (isPress)
        {
            Vector3 position = this.transform.localPosition;
            position.y += 100f;

            EquipmentDetailWindow.OpenByResources(this.ItemData, this.transform.parent, position, null);
        }
        // 關閉道具資訊
        else
        {
            EquipmentDetailWindow.Close();
        }
    }

    /// <summary>
    /// 秘寶長按時執行
    /// </summary>
    protected virtual void OnTreasureLongPress(GameObject button, bool isPress)
    {
        // Treasure slots keep their data in treasureData, not ItemData, so that field is what gets
        // checked here.
        if (this.treasureData == null)
        {
            return;
        }
        // 顯示道具資訊
        if (isPress)
        {
            Vector3 position = this.transform.localPosition;
            position.y += 100f;

            TreasureDetailWindow.OpenByResources(this.treasureData, this.transform.parent, position, null);
        }
        // 關閉道具資訊
        else
        {
            TreasureDetailWindow.Close();
        }
    }

    /// <summary>
    /// 關閉
    /// </summary>
    public void Close()
    {
        // This only hides the slot; the next setter's Init turns it back on.
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 新增長壓監聽
    /// </summary>
    public void AddLongPressListener(LongPressListener.OnLongPress _longPressListener)
    {
        // The handler joins whatever is attached now. A later setter's Init removes it, and
        // SetEquipment replaces it, so call this after the setter.
        this.longPressListener.onLongPress += _longPressListener;
    }
}
