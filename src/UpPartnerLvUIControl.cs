using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Packet;

/// <summary>
/// Levels a partner with exp items: one tile for each exp item in the bag, tapped to pick how many
/// are used; the level and exp they lead to show before the upgrade is sent.
/// </summary>
public class UpPartnerLvUIControl : MonoBehaviour
{
    [SerializeField]
    private UIGrid itemGrid;
    [SerializeField]
    private UILabel partnerLv;
    [SerializeField]
    private UILabel partnerExp;
    [SerializeField]
    private UIButton upgradeButton;
    [SerializeField]
    private UIButton closeButton;

    /// <summary>
    /// While a message shows, holding an item tile stops adding.
    /// </summary>
    public bool isMessageShowing = false;

    private Partner partner;
    private PartnerInformationUIControl partnerInformationUI;
    private List<SingleExpItemUIControl> expItems = new List<SingleExpItemUIControl>();

    void Start()
    {
        EventDelegate.Set(upgradeButton.onClick, OnUpgradeButtonClickedToDo);
        EventDelegate.Set(closeButton.onClick, OnCloseButtonClickedToDo);
    }

    public void OpenUpPartnerLvUI(Partner partner_, PartnerInformationUIControl partnerInformationUI_)
    {
        partner = partner_;
        partnerInformationUI = partnerInformationUI_;
        gameObject.SetActive(true);
        StartCoroutine(CreateExpItems());
    }

    public void CloseUpPartnerLvUI()
    {
        ClearExpItems();
        gameObject.SetActive(false);
    }

    void ClearExpItems()
    {
        foreach (SingleExpItemUIControl item_ in expItems)
        {
            item_.Destroy();
        }
        expItems.Clear();
    }

    IEnumerator CreateExpItems()
    {
        ClearExpItems();
        Pack[] packs_ = TeldatiaModuleManager.dataModule.bagService.items.Where(x => x.detail != null && x.detail.type == Constants.ItemType.EXP).ToArray();
        foreach (Pack pack_ in packs_)
        {
            yield return StartCoroutine(TeldatiaModuleManager.guiModule.CreateGameObject(Constants.ResourceAssetID.SingleExpItem, itemGrid.transform, go_ =>
            {
                go_.name = "SingleExpItem_" + pack_.itemId;
                SingleExpItemUIControl item_ = go_.GetComponent<SingleExpItemUIControl>();
                item_.SetItemID(pack_.itemId, this, false);
                expItems.Add(item_);
            }));
        }
        itemGrid.Reposition();
        UpdatePreview();
    }

    /// <summary>
    /// One more of the item, while some are left and the items picked do not already reach the top
    /// level.
    /// </summary>
    public void UseItem(long itemID_)
    {
        SingleExpItemUIControl item_ = expItems.FirstOrDefault(x => x.ITEM.itemId == itemID_);
        if (item_ == null || item_.USED_AMOUNT >= item_.ITEM.amount)
            return;
        int lv_, exp_;
        GetPreview(out lv_, out exp_);
        if (lv_ >= ParameterData.Find(ParameterEnum.MAX_KNIGHT_LEVEL))
            return;
        item_.IncreaseUsedAmount();
        UpdatePreview();
    }

    public void UnuseItem(long itemID_)
    {
        SingleExpItemUIControl item_ = expItems.FirstOrDefault(x => x.ITEM.itemId == itemID_);
        if (item_ == null || item_.USED_AMOUNT <= 0)
            return;
        item_.DecreaseUsedItemAmount();
        UpdatePreview();
    }

    int GetUsedExp()
    {
        return expItems.Sum(x => x.USED_AMOUNT * x.ITEM.detail.value);
    }

    /// <summary>
    /// The level and exp the picked items lead to, by the level table's exp needs.
    /// </summary>
    void GetPreview(out int lv_, out int exp_)
    {
        IPartnerService partnerService_ = TeldatiaModuleManager.dataModule.partnerService;
        int maxLv_ = (int)ParameterData.Find(ParameterEnum.MAX_KNIGHT_LEVEL);
        lv_ = partner.lv;
        exp_ = partner.exp + GetUsedExp();
        while (lv_ < maxLv_ && partnerService_.GetMaxExpByLevel(lv_) > 0 && exp_ >= partnerService_.GetMaxExpByLevel(lv_))
        {
            exp_ -= partnerService_.GetMaxExpByLevel(lv_);
            lv_++;
        }
    }

    void UpdatePreview()
    {
        int lv_, exp_;
        GetPreview(out lv_, out exp_);
        partnerLv.text = lv_.ToString();
        partnerExp.text = exp_ + "/" + TeldatiaModuleManager.dataModule.partnerService.GetMaxExpByLevel(lv_);
    }

    /// <summary>
    /// Refused while no item is picked; otherwise the picked items go to the server, and its answer
    /// adds the exp and takes the items.
    /// </summary>
    public void OnUpgradeButtonClickedToDo()
    {
        List<SingleExpItemUIControl> usedItems_ = expItems.Where(x => x.USED_AMOUNT > 0).ToList();
        if (usedItems_.Count == 0)
        {
            isMessageShowing = true;
            MessageWindow.OpenByResources(MessageWindowTypeEnum.X, TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_NOT_ENOUGH_LVUP_ITEM_TITLE), string.Empty, null, "確  定", () => isMessageShowing = false);
            return;
        }

        Partner partner_ = partner;
        AddExpByItemPacket packet_ = new AddExpByItemPacket() { partnerId = partner_.id };
        foreach (SingleExpItemUIControl item_ in usedItems_)
        {
            packet_.items.Add(new Pack() { id = item_.ITEM.id, itemId = item_.ITEM.itemId, amount = item_.USED_AMOUNT });
        }
        View.SendPacketToServer<AddExpByItemPacketRes>(packet_, res_ =>
        {
            if (res_.errorCode != 0)
            {
                MessageWindow.OpenServerError(res_.errorCode);
                return;
            }
            foreach (Pack pack_ in packet_.items)
            {
                TeldatiaModuleManager.dataModule.bagService.DecreaseItemAmount(pack_.id, pack_.amount);
            }
            TeldatiaModuleManager.dataModule.partnerService.AddPartnerExpByID(partner_.id, res_.exp);
            partnerInformationUI.UpdateContent();
            if (gameObject.activeSelf)
            {
                StartCoroutine(CreateExpItems());
            }
        }, true);
    }

    void OnCloseButtonClickedToDo()
    {
        partnerInformationUI.SwitchPartnerFunction(PartnerInformationUIControl.PartnerFunctionEnum.information);
    }
}
