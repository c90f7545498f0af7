/*
 * Fills one instance of a cost confirmation panel with what is being bought or consumed and what
 * it costs. CostWindow holds several of these panels and calls one entry point per showing. SetBuy
 * shows a plain price. SetConsume shows a consume prompt whose icon may be an ItemData,
 * TreasureData, PartnerData, Pack or ConsumeIconType. SetBuyItem shows a store purchase: it clears
 * the panel with Init, then runs the private setters in a fixed order, each looking up equipment,
 * treasure, partner or job data through TeldatiaModuleManager.dataModule. Most item textures load
 * in assetModule coroutines started on ViewManager.Inst, and each callback applies its texture
 * after the call has returned.
 */
using UnityEngine;
using System.Collections.Generic;
using Packet;
using System.Linq;

/// <summary>
/// <para>消耗細節視窗</para>
/// <para>用法：</para>
/// <para>使用時需要設定資源，不可丟在Init下，使用SetBuy()傳入變數後設定「子物件結構」和「Active」</para>
/// <para>EX:此視窗下 Window/Buy/Active	=>用途：購買商城、買技能書	=>SetBuy(i)</para>
/// <para>EX:此視窗下 Window/Consume/Active =>用途：刷新次數、軍團加速	=>SetConsume(i)</para>
/// </summary>
public class CostDetailWindow : MonoBehaviour
{
    /// <summary>
    /// 消耗
    /// </summary>
    private const string COST = "消耗";
    /// <summary>
    /// 碎片貼圖名稱
    /// </summary>
    private const string IMG_SLICE = "ImgFragmentIcon";

    /// <summary>
    /// Sprite shown in sliceImg for TALENT_CRYSTAL items, in place of the shared fragment marker
    /// IMG_SLICE.
    /// </summary>
    private const string IMG_TALEN_STONE_SLICE = "ImgTalentStoneIcon";

    [SerializeField]
    private UILabel message;                   //內容敘述
    [SerializeField]
    private UILabel costTitle;                  //消耗(題目)

    [SerializeField]
    private UISprite costImg;                   //消耗圖片
    [SerializeField]
    private UILabel costAmount;                 //消耗數量

    [SerializeField]
    private UITexture item;                     //道具圖片
    [SerializeField]
    private UILabel itemCount;                  //道具數量
    [SerializeField]
    private UISprite sliceImg;                  //是否為碎片圖片
    [SerializeField]
    private UILabel itemName;                   //道具名字
    [SerializeField]
    private UILabel itemDesc;                   //描述
    [SerializeField]
    private UISprite jobIcon;                   //道具職業
    [SerializeField]
    private UILabel itemNumber;                 //編號

    [SerializeField]
    private UILabel[] equipAbilityName;         //屬性名
    [SerializeField]
    private UILabel[] equipAbilityValue;        //屬性數值

    [SerializeField]
    private UILabel exclusiveBuffEffectText;    //限定buff效果文字

    [SerializeField]
    private UILabel itemAmount;                 //購買數量

    [SerializeField]
    private GameObject itemTypeEquip;           //裝備類型標題
    [SerializeField]
    private GameObject itemTypeWholeEquip;      //裝備類型標題(整套)

    [SerializeField]
    private GameObject itemTypeTreasures;       //寶物類型標題
    [SerializeField]
    private GameObject itemTypeWholeTreasures;  //寶物類型標題(整套)

    [SerializeField]
    private UITexture exclusivePartnerIcon;     //專屬夥伴Icon

    /// <summary>
    /// Placeholder object that SetItem shows when a holy treasure has no buff description to put in
    /// itemDesc, and hides when it has one.
    /// </summary>
    [SerializeField]
    private GameObject itemDescNull;



    /// <summary>
    /// <para>設定 資料用途:讀取</para>
    /// </summary>
    /// <param name="_message">內容訊息</param>
    /// <param name="_itemData">消耗物品資料</param>
    /// <param name="_costAmount">消息數量</param>
    //------------------------------------------------------<單筆購買設定>
    public void SetBuy(string _message, ItemData _itemData, int _costAmount)
    {
        // The title is always the fixed COST text here, whereas SetConsume takes its title from
        // the caller.
        costTitle.text = COST;
        message.text = _message;
        // The cost sprite comes from the item being paid with, not from an item being bought; this
        // mode has no item preview.
        costImg.spriteName = _itemData.spriteName;
        string temCostAmount = _costAmount.ToString();
        // The label is resized to fit the number: half the encoded byte count times the font size.
        // For "120" with one byte per digit and fontSize 20, the width is 3 / 2.0 * 20 = 30.
        costAmount.text = temCostAmount;
        //計算文字寬(byte/2*字體大小)
        costAmount.width = (int)((System.Text.Encoding.Default.GetBytes(temCostAmount).Length / 2.0f) * costAmount.fontSize);
    }
    /// <summary>
    /// <para>設定 資料用途:讀取</para>
    /// </summary>
    /// <param name="_message">內容訊息</param>
    /// <param name="icon">圖示 ItemData或ConsumeIconType </param>
    /// <param name="consumeItem">消耗道具</param>
    /// <param name="consumeCount">消耗數量</param>
    //------------------------------------------------------<單筆消耗設定>
    public void SetConsume(string title, string _message, object icon, ItemData consumeItem, int consumeCount)
    {
        // The cost row (title, sprite, amount) is filled the same way for every icon kind; only
        // the item preview below depends on the runtime type of icon.
        costTitle.text = title;
        message.text = _message;
        costImg.spriteName = consumeItem.spriteName;
        costAmount.text = consumeCount.ToString();
        // The icon is matched by runtime type in a fixed order. A null icon matches none of the
        // checks and falls through to the final else, which hides the extra sprites and logs an
        // error.
        if (icon is ItemData)
        {
            ItemData _icon = (ItemData)icon;
            // A single ItemData has no stack count to show, so the count label is hidden; only the
            // Pack branch shows it.
            itemCount.gameObject.SetActive(false);
            // Equipment, treasure and partner fragments share the IMG_SLICE marker, talent
            // crystals get their own sprite, and any other item type hides the marker.
            if (_icon.type.Equals(Constants.ItemType.SLICE_EQUIPMENT))
            {
                //裝備碎片
                sliceImg.gameObject.SetActive(true);
                sliceImg.spriteName = IMG_SLICE;
            }
            else if (_icon.type.Equals(Constants.ItemType.SLICE_TREASURE))
            {
                //寶箱碎片
                sliceImg.gameObject.SetActive(true);
                sliceImg.spriteName = IMG_SLICE;
            }
            else if (_icon.type.Equals(Constants.ItemType.SLICE_PARTNER))
            {
                //角色碎片
                sliceImg.gameObject.SetActive(true);
                sliceImg.spriteName = IMG_SLICE;
            }
            else if (_icon.type.Equals(Constants.ItemType.TALENT_CRYSTAL))
            {
                //英靈石
                sliceImg.gameObject.SetActive(true);
                sliceImg.spriteName = IMG_TALEN_STONE_SLICE;
            }
            else
            {
                sliceImg.gameObject.SetActive(false);
            }
            // The texture is applied in the load callback, so the preview stays as it was until
            // loading finishes. The coroutine runs on ViewManager.Inst, not on this component:
            // CostWindow hides this panel before filling it, and Unity will not start a coroutine
            // on an inactive object. Setting uvRect to (0,0)-(1,1) shows the whole texture.
            ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<Texture2D>(_icon.spriteName, (tex) =>
            {
                item.mainTexture = tex;
                item.uvRect = new Rect(Vector2.zero, Vector2.one);
            }));
        }
        else if (icon is TreasureData)
        {
            // Whole treasures show only their texture, with no fragment marker and no count.
            TreasureData _icon = (TreasureData)icon;
            sliceImg.gameObject.SetActive(false);
            itemCount.gameObject.SetActive(false);
            ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<Texture2D>(_icon.spriteName, (tex) =>
            {
                item.mainTexture = tex;
                item.uvRect = new Rect(Vector2.zero, Vector2.one);
            }));
        }
        else if (icon is PartnerData)
        {
            PartnerData _icon = (PartnerData)icon;
            sliceImg.gameObject.SetActive(false);
            itemCount.gameObject.SetActive(false);
            // Partners take their preview from the icon field, not from spriteName as the other
            // data kinds do.
            ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<Texture2D>(_icon.icon, (tex) =>
            {
                item.mainTexture = tex;
                item.uvRect = new Rect(Vector2.zero, Vector2.one);
            }));
        }
        else if (icon is Pack)
        {
            Pack _icon = (Pack)icon;
            // A Pack is a stack of an item, so its amount is shown, and the marker and texture
            // come from its detail item.
            itemCount.gameObject.SetActive(true);
            itemCount.text = _icon.amount.ToString();
            ItemData _detail = _icon.detail;
            // Same marker rules as the ItemData branch, applied to the packed item's type.
            if (_detail.type.Equals(Constants.ItemType.SLICE_EQUIPMENT))
            {
                //裝備碎片
                sliceImg.gameObject.SetActive(true);
                sliceImg.spriteName = IMG_SLICE;
            }
            else if (_detail.type.Equals(Constants.ItemType.SLICE_TREASURE))
            {
                //寶箱碎片
                sliceImg.gameObject.SetActive(true);
                sliceImg.spriteName = IMG_SLICE;
            }
            else if (_detail.type.Equals(Constants.ItemType.SLICE_PARTNER))
            {
                //角色碎片
                sliceImg.gameObject.SetActive(true);
                sliceImg.spriteName = IMG_SLICE;
            }
            else if (_detail.type.Equals(Constants.ItemType.TALENT_CRYSTAL))
            {
                //英靈石
                sliceImg.gameObject.SetActive(true);
                sliceImg.spriteName = IMG_TALEN_STONE_SLICE;
            }
            else
            {
                sliceImg.gameObject.SetActive(false);
            }
            ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<Texture2D>(_detail.spriteName, (tex) =>
            {
                item.mainTexture = tex;
                item.uvRect = new Rect(Vector2.zero, Vector2.one);
            }));
        }
        else if (icon is ConsumeIconType)
        {
            // A single space marks "no icon chosen". Only the listed enum values replace it, so
            // the load after the switch is skipped for unsupported values.
            string iconName = " ";
            ConsumeIconType _icon = (ConsumeIconType)icon;
            sliceImg.gameObject.SetActive(false);
            itemCount.gameObject.SetActive(false);
            switch (_icon)
            {
                case ConsumeIconType.Refresh:
                    iconName = "ImgRefreshIcon";
                    break;
                case ConsumeIconType.ActivitiesSummon:
                    iconName = "ImgActivityIcon";
                    break;
                case ConsumeIconType.NormalSummon:
                    iconName = "ImgNormalIcon";
                    break;
                case ConsumeIconType.FriendshipSummon:
                    iconName = "ImgFriendlyIcon";
                    break;
                case ConsumeIconType.AngelEye:
                    iconName = "ImgTreaChestIcon_03";
                    break;
                case ConsumeIconType.DifficultMission:
                    iconName = "ImgMissionIcon_006";
                    break;
                default:
                    // The marker was already hidden before the switch. The preview texture is left
                    // as it was, and only an error is logged.
                    sliceImg.gameObject.SetActive(false);
                    TeldatiaDebug.LogError("當前icon類別不支援!!");
                    break;
            }
            if (iconName != " ")
            {
                ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<Texture2D>(iconName, (tex) =>
                {
                    item.mainTexture = tex;
                    item.uvRect = new Rect(Vector2.zero, Vector2.one);
                }));
            }
        }
        else
        {
            sliceImg.gameObject.SetActive(false);
            itemCount.gameObject.SetActive(false);
            TeldatiaDebug.LogError("當前icon類別不支援!!");
        }
    }
    /// <summary>
    /// 設定 資料用途:讀取
    /// </summary>
    /// <param name="_itemData">道具資料</param>
    /// <param name="_itemAmount">道具數量</param>
    /// <param name="_costItemData">消耗道具資料</param>
    /// <param name="_costAmount">消耗道具數量</param>
    //------------------------------------------------------<單筆購買道具設定>
    public void SetBuyItem(ItemData _itemData, int _itemAmount, ItemData _costItemData, int _costAmount)
    {
        // Init must run first. It clears text, textures and ability rows left by an earlier
        // showing of this panel, and it empties costAmount, which SetCostItem then refills.
        // Running it later would wipe values set by the steps after it.
        this.Init();
        this.SetItem(_itemData, _itemAmount);
        this.SetSliceIcon(_itemData);
        // SetSliceIcon and SetJobIcon both use itemData, so each purchase recomputes the fragment
        // marker and job icon rather than keeping the previous item's.
        this.SetJobIcon(_itemData);
        this.SetCostItem(_itemAmount, _costItemData, _costAmount);
        this.SetTypeTitle(_itemData);
        this.SetExclusivePartnerIcon(_itemData);
    }

    /// <summary>
    /// 初始化內容
    /// </summary>
    private void Init()
    {
        // Resets the preview and hides the job icon, fragment marker and preview until the setters
        // decide which ones apply.
        item.mainTexture = null;
        jobIcon.enabled = sliceImg.enabled = item.enabled = false;
        itemName.text = itemNumber.text = itemDesc.text = string.Empty;
        itemDesc.gameObject.SetActive(false);
        // Each ability row pairs a name label with a value label at the same index, so
        // equipAbilityValue must be at least as long as equipAbilityName.
        for (int i = 0; i < equipAbilityName.Length; i++)
        {
            equipAbilityName[i].text = equipAbilityValue[i].text = string.Empty;
        }
        costAmount.text = exclusiveBuffEffectText.text = string.Empty;
    }
    /// <summary>
    /// 設定道具內容
    /// </summary>
    /// <param name="itemData">道具資料</param>
    /// <param name="_itemAmount">道具購買數量</param>
    private void SetItem(ItemData itemData, int _itemAmount)
    {
        // This texture is set through GUIModule rather than an assetModule coroutine; only the
        // exclusive partner icon in this path loads asynchronously.
        GUIModule.SetTexture(item, itemData.spriteName);
        item.enabled = true;
        itemName.text = itemData.name;
        // itemNumber shows the purchase amount as a game-text template filled with _itemAmount,
        // while SetCostItem also writes the bare number to itemAmount.
        itemNumber.text = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.MAIL_MULTIPLY, _itemAmount);
        bool isEquipSlice = itemData.type.Equals(Constants.ItemType.SLICE_EQUIPMENT);
        bool isTreasuresSlice = itemData.type.Equals(Constants.ItemType.SLICE_TREASURE);
        // Only one description branch runs per item: equipment fragments list stats, treasure
        // fragments fill the buff text, holy treasures fill itemDesc from their first buff group,
        // and everything else shows the pack description.
        if (isEquipSlice)
        {
            //裝備碎片
            ItemData equipItemData = TeldatiaModuleManager.dataModule.equipService.GetEquipDataBySliceID(itemData.id);
            // Only stats above zero get a row, keyed by the ability name from partnerService. The
            // ability type numbers 1 to 12 pass through in the same order as the stat fields
            // checked below. Dictionary.Add throws on a duplicate key, so each of these names must
            // be distinct.
            Dictionary<string, int> nameValueDic = new Dictionary<string, int>();
            if (equipItemData.physicalAtk > 0)
            {
                nameValueDic.Add(TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(1), equipItemData.physicalAtk);
            }
            if (equipItemData.magicAtk > 0)
            {
                nameValueDic.Add(TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(2), equipItemData.magicAtk);
            }
            if (equipItemData.physicalDef > 0)
            {
                nameValueDic.Add(TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(3), equipItemData.physicalDef);
            }
            if (equipItemData.magicDef > 0)
            {
                nameValueDic.Add(TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(4), equipItemData.magicDef);
            }
            if (equipItemData.cri > 0)
            {
                nameValueDic.Add(TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(5), equipItemData.cri);
            }
            if (equipItemData.atkSpeed > 0)
            {
                nameValueDic.Add(TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(6), equipItemData.atkSpeed);
            }
            if (equipItemData.hit > 0)
            {
                nameValueDic.Add(TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(7), equipItemData.hit);
            }
            if (equipItemData.dodge > 0)
            {
                nameValueDic.Add(TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(8), equipItemData.dodge);
            }
            if (equipItemData.hp > 0)
            {
                nameValueDic.Add(TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(9), equipItemData.hp);
            }
            if (equipItemData.spMax > 0)
            {
                nameValueDic.Add(TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(10), equipItemData.spMax);
            }
            if (equipItemData.moveSpeed > 0)
            {
                nameValueDic.Add(TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(11), equipItemData.moveSpeed);
            }
            if (equipItemData.resistant > 0)
            {
                nameValueDic.Add(TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(12), equipItemData.resistant);
            }
            int counter = 0;
            // Rows fill from index 0 with a leading plus sign, so a physical attack of 35 shows as
            // "+35". Rows left over stay empty from Init.
            foreach (KeyValuePair<string, int> nameValue in nameValueDic)
            {
                // The return leaves SetItem once the labels run out. With three positive stats and
                // two label pairs, only the first two stats are shown.
                if (counter >= equipAbilityName.Length) { return; }
                equipAbilityName[counter].text = nameValue.Key;
                equipAbilityValue[counter].text = "+" + nameValue.Value.ToString();
                counter++;
            }
        }
        else if (isTreasuresSlice)
        {

            TreasureData treasureData = TeldatiaModuleManager.dataModule.treasureService.GetTreasureDataBySliceID(itemData.id);

            string exclusivePartnerName = string.Empty;
            if (treasureData.exclusivePartner != null)
            {
                exclusivePartnerName = treasureData.exclusivePartner.name;
            }

            string exclusiveBuffEffect = string.Empty;

            // The description shown is the one from the buff group with rank 1. It is written only
            // when that group exists and has a buff; otherwise exclusiveBuffEffectText keeps the
            // empty text set by Init.
            if (treasureData.exclusiveBuffGroup != null)
            {
                if (treasureData.exclusivePartner != null) { exclusivePartnerName = treasureData.exclusivePartner.name; }
                TreasureBuffGroupData _exclusiveBuffGroup = treasureData.exclusiveBuffGroup.FirstOrDefault(x => x.rank == 1);

                if (_exclusiveBuffGroup != null && _exclusiveBuffGroup.buffId != null)
                {
                    exclusiveBuffEffect = _exclusiveBuffGroup.buffId.battleUI;
                    // The text is the group's own description followed directly by its buff's
                    // description, with nothing between them.
                    this.exclusiveBuffEffectText.text = _exclusiveBuffGroup.description + _exclusiveBuffGroup.buffId.description;
                }
            }
        }
        else if (itemData.type == Constants.ItemType.HOLY_TREASURE)
        {
            HallowsData hallowsData = TeldatiaModuleManager.dataModule.holyTreasureService.GetHolyTreasureData(itemData.value);
            // When the first buff group is present, its description and its buff's description
            // replace the placeholder. With no groups, or a null first entry, the placeholder is
            // shown instead.
            if (hallowsData.exclusiveBuffGroup.Length > 0 && hallowsData.exclusiveBuffGroup[0] != null)
            {
                this.itemDesc.text = hallowsData.exclusiveBuffGroup[0].description + hallowsData.exclusiveBuffGroup[0].buffId.description;
                this.itemDesc.gameObject.SetActive(true);
                this.itemDescNull.SetActive(false);
            }
            else
            {
                this.itemDesc.text = string.Empty;
                this.itemDesc.gameObject.SetActive(false);
                this.itemDescNull.SetActive(true);
            }
        }
        else
        {
            // Ordinary items show their pack description, and the description label is turned back
            // on after Init hid it.
            itemDesc.text = itemData.packDescription;
            itemDesc.gameObject.SetActive(true);
        }

    }
    /// <summary>
    /// 設定碎片專用貼圖
    /// </summary>
    /// <param name="itemData">道具資料</param>
    private void SetSliceIcon(ItemData itemData)
    {
        // Uses enabled rather than SetActive. The marker therefore depends on this flag as well as
        // on any active state left on its object by SetConsume.
        if (itemData.IsSlice())
        {
            sliceImg.spriteName = IMG_SLICE;
            sliceImg.enabled = true;
        }
        else
        {
            sliceImg.enabled = false;
        }
    }
    /// <summary>
    /// 設定職業圖示
    /// </summary>
    /// <param name="itemData">道具資料</param>
    private void SetJobIcon(ItemData itemData)
    {
        // Hidden first, so item types other than the three fragment kinds end with no job icon.
        // Each lookup that finds nothing also leaves it hidden.
        jobIcon.enabled = false;
        bool isPartnerSlice = itemData.type.Equals(Constants.ItemType.SLICE_PARTNER);
        if (isPartnerSlice)
        {
            SetPartnerJobIcon(itemData);
            return;
        }
        bool isEquipSlice = itemData.type.Equals(Constants.ItemType.SLICE_EQUIPMENT);
        if (isEquipSlice)
        {
            SetEquipJobIcon(itemData);
            return;
        }
        bool isTreasureSlice = itemData.type.Equals(Constants.ItemType.SLICE_TREASURE);
        if (isTreasureSlice)
        {
            SetTreasureJobIcon(itemData);
            return;
        }
    }
    /// <summary>
    /// 設定夥伴職業類型 Icon
    /// </summary>
    /// <param name="itemData">道具資料</param>
    private void SetPartnerJobIcon(ItemData itemData)
    {
        PartnerData[] partnerAllData = TeldatiaModuleManager.dataModule.LoadSourceData<PartnerData>();
        // Linear scan over all partner data for the partner whose fragment item has this id. The
        // first match wins, and partners without a fragment item are skipped.
        PartnerData findPartner = partnerAllData.FirstOrDefault(partner => partner.sliceItem != null && partner.sliceItem.id == itemData.id);
        if (findPartner == null)
        {
            TeldatiaDebug.LogWarning("ItemDetailWindow.SetPartnerJobIcon()：角色碎片「" + itemData.id + "」找不到對應的 PartnerData！");
            return;
        }
        jobIcon.spriteName = findPartner.jobIconSprite;
        jobIcon.enabled = true;
    }
    /// <summary>
    /// 設定裝備類型 Icon
    /// </summary>
    /// <param name="itemData">道具資料</param>
    private void SetEquipJobIcon(ItemData itemData)
    {
        ItemData equipItemData = TeldatiaModuleManager.dataModule.equipService.GetEquipDataBySliceID(itemData.id);
        if (equipItemData == null)
        {
            TeldatiaDebug.LogWarning("ItemDetailWindow.SetEquipJobIcon()：裝備碎片「" + itemData.id + "」找不到對應的裝備 ItemData！");
            return;
        }
        // A lockType of 0 means the equipment is not tied to a job, so no icon is shown. Any other
        // value is matched against JobData ids.
        bool isLimited = equipItemData.lockType != 0;
        if (isLimited)
        {
            //限定裝備
            JobData[] jobDatas = TeldatiaModuleManager.dataModule.LoadSourceData<JobData>();
            JobData foundJob = jobDatas.FirstOrDefault(job => job.id == equipItemData.lockType);
            if (foundJob == null)
            {
                TeldatiaDebug.LogWarning("ItemDetailWindow.SetEquipJobIcon()：裝備道具「" + equipItemData.id + "」找不到對應的JobData！");
                return;
            }
            jobIcon.spriteName = foundJob.icon;
            jobIcon.enabled = true;
        }
    }
    /// <summary>
    /// 設定寶物類型 Icon
    /// </summary>
    /// <param name="itemData">道具資料</param>
    private void SetTreasureJobIcon(ItemData itemData)
    {

        TreasureData treasureData = TeldatiaModuleManager.dataModule.treasureService.GetTreasureDataBySliceID(itemData.id);
        // Each missing link in the chain (treasure, its exclusive partner, that partner's job)
        // logs a warning and returns with the icon still hidden.
        if (treasureData == null)
        {
            TeldatiaDebug.LogWarning("ItemDetailWindow.SetTreasureJobIcon()：寶物碎片「" + itemData.id + "」找不到對應的 TreasureData！");
            return;
        }
        TreasureData _treasureData = treasureData;
        if (_treasureData.exclusivePartner == null)
        {
            TeldatiaDebug.LogWarning("ItemDetailWindow.SetTreasureJobIcon()：寶物「" + _treasureData.id + "」的 exclusivePartner = null！");
            return;
        }
        if (_treasureData.exclusivePartner.jobType == null)
        {
            TeldatiaDebug.LogWarning("ItemDetailWindow.SetTreasureJobIcon()：角色「" + _treasureData.exclusivePartner.id + "」的jobType = null！");
            return;
        }
        // A treasure fragment shows the job of the treasure's exclusive partner, not a job stored
        // on the treasure itself.
        JobData foundJob = _treasureData.exclusivePartner.jobType;
        jobIcon.spriteName = foundJob.icon;
        jobIcon.enabled = true;
    }
    /// <summary>
    /// 設定所需消耗道具數量
    /// </summary>
    /// <param name="_costItemData">所需消耗道具</param>
    /// <param name="_costAmount">所需消耗道具數量</param>
    private void SetCostItem(int _itemAmount, ItemData _costItemData, int _costAmount)
    {
        // itemAmount receives the bare purchase count, the cost sprite comes from the paying item,
        // and costAmount restores the value that Init cleared.
        itemAmount.text = _itemAmount.ToString();
        costImg.spriteName = _costItemData.spriteName;
        costAmount.text = _costAmount.ToString();
    }

    /// <summary>
    /// 設定類型標題
    /// </summary>
    /// <param name="_itemData">道具資料</param>
    private void SetTypeTitle(ItemData _itemData)
    {
        // Only the header that matches the item type is switched on here. Other item types change
        // no header.
        if (_itemData.type.Equals(Constants.ItemType.EQUIPMENT))
        {
            itemTypeWholeEquip.SetActive(true);
        }
        else if (_itemData.type.Equals(Constants.ItemType.SLICE_EQUIPMENT))
        {
            itemTypeEquip.SetActive(true);
        }
        else if (_itemData.type.Equals(Constants.ItemType.TREASURE))
        {
            itemTypeWholeTreasures.SetActive(true);
        }
        else if (_itemData.type.Equals(Constants.ItemType.SLICE_TREASURE))
        {
            itemTypeTreasures.SetActive(true);
        }
    }

    /// <summary>
    /// 設定專屬夥伴Icon
    /// </summary>
    private void SetExclusivePartnerIcon(ItemData _itemData)
    {
        // Whole treasures (10) and fragments (11) are both resolved through
        // GetTreasureDataBySliceID with the item id. The result must not be null; a treasure with
        // no exclusivePartner shows the default portrait. The load runs on ViewManager.Inst because
        // the panel is still inactive when this is called.
        if (_itemData.type.Equals(Constants.ItemType.TREASURE) || _itemData.type.Equals(Constants.ItemType.SLICE_TREASURE))
        {
            // The returned treasure is dereferenced without a check, so an id with no treasure
            // data would throw here.
            TreasureData foundTreasureData = TeldatiaModuleManager.dataModule.treasureService.GetTreasureDataBySliceID(_itemData.id);
            string partnerIconName = foundTreasureData.exclusivePartner != null ? foundTreasureData.exclusivePartner.icon : "ImgHeroIcon_000";
            ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<Texture2D>(partnerIconName, (tex) =>
            {
                exclusivePartnerIcon.mainTexture = tex;
                exclusivePartnerIcon.uvRect = new Rect(Vector2.zero, Vector2.one);
            }));
        }
    }
}
