/*
 * Drives one cell of the partner list. SetPartner looks up the static partner data and the
 * player's owned partner record by the same id, keeps the list and shared batching texture, then
 * redraws through UpdateContent. Start also redraws and hooks the button. An owned partner shows
 * level, job icon, stars and a reminder flag. An unowned one shows held versus required slice
 * items, or summon text when enough are held. A click opens the partner in the list, unless it is
 * unowned and short of slices, in which case a hint window for the slice item opens instead.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//佣兵列表中的單一元件
public class NewSinglePartnerUIControl : MonoBehaviour
{
    /// <summary>
    /// Null until SetPartner runs; UpdateContent returns early while it is null, and PARTNER_ID
    /// dereferences it.
    /// </summary>
    private PartnerData partnerData;
    /// <summary>
    /// Null when the player does not own this partner; UpdateContent and the click handler both
    /// branch on this.
    /// </summary>
    private Packet.Partner partner;
    private PartnerListUIControl partnerList;
    [SerializeField]
    private UIButton partnerButton;
    [SerializeField]
    private UITexture partnerIcon;
    private DynamicBatchingTexture myDBTexture;
    [SerializeField]
    private UISprite yoyoType;
    [SerializeField]
    private GameObject notHaveHint;
    [SerializeField]
    private UILabel partnerClipAmount;
    [SerializeField]
    private GameObject LvTitle;
    [SerializeField]
    private UILabel lvValueText;
    [SerializeField]
    private GameObject starRankObj;
    [SerializeField]
    private UIGrid starGrid;
    [SerializeField]//佣兵星等的圖示
    private List<UISprite> starIcons;
    [SerializeField]
    private GameObject remindObject;

    //角色id
    public long PARTNER_ID
    {
        get
        {
            return partnerData.id;
        }
    }
    //角色
    public Packet.Partner PARTNER
    {
        get
        {
            return partner;
        }
    }
    //回傳此角色頭像
    public UITexture TEXTURE
    {
        get
        {
            return partnerIcon;
        }
    }

    private void Start()
    {
        // If SetPartner already ran, this just redraws; if not, partnerData is null and nothing is
        // drawn yet.
        UpdateContent();
        // Start runs once per component, so the click handler is added only once.
        EventDelegate.Add(partnerButton.onClick, OnPartnerClickedToDo);
    }

    //設定單一角色元件
    public void SetPartner(long partnerID_, DynamicBatchingTexture dbTexture_, PartnerListUIControl partnerList_)
    {
        partnerData = TeldatiaModuleManager.dataModule.partnerService.GetPartnerDataByID(partnerID_);
        // May return null for a partner the player has not recruited yet, which selects the
        // unowned display.
        partner = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerByID(partnerID_);
        partnerList = partnerList_;
        myDBTexture = dbTexture_;
        UpdateContent();
    }

    //更新顯示值
    private void UpdateContent()
    {
        //基本情況都會有角色編號，沒有則先不顯示此角色
        if (partnerData == null)
        {
            return;
        }

        // The icon and job sprite are set whether or not the partner is owned.
        TeldatiaModuleManager.guiModule.SetDynamicBatchingTexture(myDBTexture, partnerData.icon, partnerIcon);
        if (partnerData.jobType != null)
        {
            TeldatiaModuleManager.guiModule.ChangeSprite(yoyoType, partnerData.jobType.iconAtlas, partnerData.jobIconSprite);
        }
        //如果已有我方角色，則更新此角色;沒有則顯示需求碎片數量
        if (partner != null)
        {
            LvTitle.SetActive(true);
            yoyoType.gameObject.SetActive(true);
            notHaveHint.gameObject.SetActive(false);
            UpdatePartner();
            remindObject.SetActive(partner.IsShowHintInPartnerList());
        }
        else//沒有此角色置頂碎片詢問是否合成
        {
            LvTitle.SetActive(false);
            yoyoType.gameObject.SetActive(false);
            notHaveHint.gameObject.SetActive(true);
            // The pack is dereferenced without a null check; only a pack with a positive id
            // counts, otherwise holdAmount stays 0.
            Packet.Pack holdNum = TeldatiaModuleManager.dataModule.bagService.FindByItemId(partnerData.sliceItem.id);
            int holdAmount = 0;

            if (holdNum.id > 0)
            {
                holdAmount = holdNum.amount;
            }
            int needAmount = 0;

            //計算招募所需碎片數量
            for (int i = 1; i <= partnerData.initialRank; i++)
            {
                needAmount += TeldatiaModuleManager.dataModule.partnerService.GetPartnerReqClipAmount(i);
            }
            // Holding exactly the required amount counts as enough: 60 of 60 shows the summon
            // text, while 45 shows "45/60".
            if (holdAmount >= needAmount)
            {
                partnerClipAmount.text = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_CAN_SUMMON);
            }
            else
            {
                partnerClipAmount.text = holdAmount + "/" + needAmount;
            }

            // The reminder lights exactly when the summon text is shown.
            remindObject.SetActive(holdAmount >= needAmount);
        }

        // Reached only when partnerData exists, so a cell with no data is not activated here.
        gameObject.SetActive(true);
    }

    //更新遊戲角色List頁面上單一角色方塊所顯示的資訊
    private void UpdatePartner()
    {
        //更新角色等級
        lvValueText.text = partner.lv.ToString();
        //更新角色星等
        for (int i = 0; i < starIcons.Count; i++)
        {
            // Icon i is shown when i+1 is within starRank, e.g. starRank 3 with five icons shows
            // the first three; a starRank above the icon count shows them all.
            if ((i + 1) <= partner.starRank)
            {
                starIcons[i].gameObject.SetActive(true);
            }
            else
            {
                starIcons[i].gameObject.SetActive(false);
            }
        }
    }

    //依輸入動態改變顯示的編號
    public void ChangeShowInfo(PartnerService.PartnerListSortType sortType_)
    {
        // Star sort swaps the level label for the star row; the listed sorts do the reverse, and
        // any other value changes nothing.
        switch (sortType_)
        {
            case PartnerService.PartnerListSortType.PartnerID:
            case PartnerService.PartnerListSortType.PartnerLv:
            case PartnerService.PartnerListSortType.Worrior:
            case PartnerService.PartnerListSortType.Shooting:
            case PartnerService.PartnerListSortType.Magic:
                starRankObj.SetActive(false);
                LvTitle.SetActive(true);
                break;
            case PartnerService.PartnerListSortType.StarRank:
                LvTitle.gameObject.SetActive(false);
                starRankObj.gameObject.SetActive(true);
                break;
        }
    }

    //當佣兵按鈕被點擊時開啟佣兵info ui資訊
    private void OnPartnerClickedToDo()
    {
        // The slice requirement here is rebuilt from ParameterData per rank rather than from the
        // partner service used by UpdateContent.
        if(partner == null)//如果仍未擁有此角色
        {
            Packet.Pack holdNum = TeldatiaModuleManager.dataModule.bagService.FindByItemId(partnerData.sliceItem.id);
            int needAmount = 0;

            //計算招募所需碎片數量
            for (int i = 1; i <= partnerData.initialRank; i++)
            {
                // Only ranks 1 to 7 have an entry, so any rank above 7 adds nothing to the total.
                switch (i)
                {
                    case 1:
                        needAmount += System.Convert.ToInt32(ParameterData.Find(ParameterEnum.SLICE_ITEM_AMOUNT_PARTNER_RANK1));
                        break;
                    case 2:
                        needAmount += System.Convert.ToInt32(ParameterData.Find(ParameterEnum.SLICE_ITEM_AMOUNT_PARTNER_RANK2));
                        break;
                    case 3:
                        needAmount += System.Convert.ToInt32(ParameterData.Find(ParameterEnum.SLICE_ITEM_AMOUNT_PARTNER_RANK3));
                        break;
                    case 4:
                        needAmount += System.Convert.ToInt32(ParameterData.Find(ParameterEnum.SLICE_ITEM_AMOUNT_PARTNER_RANK4));
                        break;
                    case 5:
                        needAmount += System.Convert.ToInt32(ParameterData.Find(ParameterEnum.SLICE_ITEM_AMOUNT_PARTNER_RANK5));
                        break;
                    case 6:
                        needAmount += System.Convert.ToInt32(ParameterData.Find(ParameterEnum.SLICE_ITEM_AMOUNT_PARTNER_RANK6));
                        break;
                    case 7:
                        needAmount += System.Convert.ToInt32(ParameterData.Find(ParameterEnum.SLICE_ITEM_AMOUNT_PARTNER_RANK7));
                        break;
                }
            }
            
            // Compares against the raw pack amount without the id check used in UpdateContent;
            // e.g. needing 60 while holding 59 opens the hint and stops here.
            if (needAmount > holdNum.amount)
            {
                GetEquipMaterialHintWindow.OpenByResources(partnerData.sliceItem, GetEquipMaterialHintWindow.HINT_TITLE_TYPE.GetHint);
                return;
            }
        }
        // Owned partners, and unowned ones with enough slices, open in the list by their data id.
        partnerList.OpenPartnerSelected(partnerData.id);
    }
}
