/*
 * Shows one owned partner and swaps between the information panel and one function window at a
 * time. Opening looks the partner up by id and shows the panel. Every switch first closes all
 * function windows, so at most one is open. The windows get this control passed in. Public methods
 * such as UpdateContent, CheckCreateTreasure and OpenEquipSystemByPartIdx let others redraw the
 * panel or switch windows. The star rank up asks the server, and only on success updates the bag
 * and the partner locally before redrawing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Packet;

/// <summary>
/// The partner panel: one partner's name, level, exp, stars, pieces and total ability, and the
/// function shown over it (level upgrade, talent tree, equipment, treasures); the star rank up,
/// bonding and detail windows open from it.
/// </summary>
public class PartnerInformationUIControl : MonoBehaviour
{
    /// <summary>
    /// Values for SwitchPartnerFunction. equipList has no case there, so it only hides the
    /// information panel.
    /// </summary>
    public enum PartnerFunctionEnum
    {
        information,
        levelUpgrade,
        talentTree,
        equip,
        equipList,
        treasure,
    }

    [SerializeField]
    private GameObject informationObject;
    [SerializeField]
    private UILabel partnerName;
    [SerializeField]
    private UILabel partnerLv;
    [SerializeField]
    private UILabel partnerExp;
    [SerializeField]
    private UILabel battlePower;
    [SerializeField]
    private UILabel sliceAmount;
    [SerializeField]
    private List<UISprite> starIcons = new List<UISprite>();
    [SerializeField]
    private UIButton levelUpgradeButton;
    [SerializeField]
    private UIButton starRankUpButton;
    [SerializeField]
    private UIButton talentTreeButton;
    [SerializeField]
    private UIButton bondingButton;
    [SerializeField]
    private UIButton detailButton;
    [SerializeField]
    private UIButton treasureButton;
    [SerializeField]
    private UpPartnerLvUIControl upPartnerLvUI;
    [SerializeField]
    private PartnerDetailUI partnerDetailUI;
    [SerializeField]
    private PartnerBondingInfoWindow partnerBondingInfoWindow;
    [SerializeField]
    private List<SinglePartnerEquip> partnerEquips = new List<SinglePartnerEquip>();
    [SerializeField]
    private PartnerEquipSystemVer5 partnerEquipSystem;
    [SerializeField]
    private TreasureSystem treasureSystem;
    [SerializeField]
    private HolyTreasureSystem holyTreasureSystem;

    /// <summary>
    /// Null before opening and after closing, and also null when the id lookup finds no owned
    /// partner. UpdateContent draws nothing while it is null.
    /// </summary>
    private Partner partner;
    /// <summary>
    /// Set only once its prefab has been created. CloseFunctions destroys it and sets this back to
    /// null.
    /// </summary>
    private TalentTreeSystem talentTreeSystem;
    /// <summary>
    /// Part index handed to the equip system. It is -1 until OpenEquipSystemByPartIdx sets it, and
    /// it is kept for later equip opens.
    /// </summary>
    private int equipPartIndex = -1;

    void Start()
    {
        // Set replaces any delegates already on a button, so each click runs only the handler
        // given here.
        EventDelegate.Set(levelUpgradeButton.onClick, OnLevelUpgradeClickedToDo);
        EventDelegate.Set(starRankUpButton.onClick, OnStarRankUpClickedToDo);
        EventDelegate.Set(talentTreeButton.onClick, OnTalentTreeClickedToDo);
        EventDelegate.Set(bondingButton.onClick, OnBondingClickedToDo);
        EventDelegate.Set(detailButton.onClick, OnDetailClickedToDo);
        EventDelegate.Set(treasureButton.onClick, OnTreasureClickedToDo);
    }

    public void OpenPartnerInformationUI(long partnerID_)
    {
        partner = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerByID(partnerID_);
        gameObject.SetActive(true);
        SwitchPartnerFunction(PartnerFunctionEnum.information);
    }

    public void ClosePartnerInformationUI()
    {
        // Function windows close while partner is still set; then the partner is dropped.
        CloseFunctions();
        partner = null;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Name, level, exp, stars, pieces held for the next star rank, the equipment worn and the
    /// total ability.
    /// </summary>
    public void UpdateContent()
    {
        if (partner == null)
            return;
        IPartnerService partnerService_ = TeldatiaModuleManager.dataModule.partnerService;
        partnerName.text = partner.detail.name;
        partnerLv.text = partner.lv.ToString();
        partnerExp.text = partner.exp + "/" + partner.maxExp;
        // Shows the first starRank icons. With starRank 3 and five icons, indices 0 to 2 are on
        // and 3 and 4 are off. A star rank above the icon count lights all of them.
        for (int i = 0; i < starIcons.Count; i++)
        {
            starIcons[i].gameObject.SetActive(i < partner.starRank);
        }
        // Pieces held over the pieces the next star rank needs. For example, rank 2 with 20 held
        // and 30 needed for rank 3 shows 20/30.
        sliceAmount.text = TeldatiaModuleManager.dataModule.bagService.FindByItemId(partner.detail.sliceItem.id).amount + "/" + partnerService_.GetPartnerReqClipAmount(partner.starRank + 1);
        // Each equip slot is given the partner before it redraws, so the slots show this partner's
        // gear.
        foreach (SinglePartnerEquip partnerEquip_ in partnerEquips)
        {
            partnerEquip_.SetPartner(partner);
            partnerEquip_.UpdateEquip();
        }
        battlePower.text = partnerService_.GetMyPartnerTotalAbility(partner).battlePower.ToString();
    }

    /// <summary>
    /// Closes the function shown and opens the one asked for; information shows the panel alone.
    /// </summary>
    public void SwitchPartnerFunction(PartnerFunctionEnum function_)
    {
        // All windows close first, so switching never leaves two function windows open.
        CloseFunctions();
        // The panel shows only for information. Any other value, equipList included, hides it.
        informationObject.SetActive(function_ == PartnerFunctionEnum.information);
        switch (function_)
        {
            case PartnerFunctionEnum.information:
                UpdateContent();
                break;
            case PartnerFunctionEnum.levelUpgrade:
                upPartnerLvUI.OpenUpPartnerLvUI(partner, this);
                break;
            case PartnerFunctionEnum.talentTree:
                // The talent tree is built in a coroutine, so it opens after its prefab is
                // created, not within this call.
                StartCoroutine(OpenTalentTreeSystem());
                break;
            case PartnerFunctionEnum.equip:
                // Opens at equipPartIndex, which stays -1 unless OpenEquipSystemByPartIdx has set
                // it.
                partnerEquipSystem.OpenPartnerEquipSystem(partner, equipPartIndex, this);
                break;
            // Both treasure windows open together for the same partner.
            case PartnerFunctionEnum.treasure:
                treasureSystem.OpenTreasureSystem(partner, this);
                holyTreasureSystem.OpenHolyTreasureSystem(partner, this);
                break;
        }
    }

    /// <summary>
    /// The equip windows tell which of them is on top; the partner system's back button goes by
    /// its current page, so nothing here keeps it.
    /// </summary>
    public void SetPartnerSystemLayer(PartnerFunctionEnum layer_)
    {
    }

    public void OpenEquipSystemByPartIdx(int partIdx_)
    {
        // Stored before the switch, because the equip case reads this field.
        equipPartIndex = partIdx_;
        SwitchPartnerFunction(PartnerFunctionEnum.equip);
    }

    /// <summary>
    /// The treasure worn changes the total ability the panel shows.
    /// </summary>
    public void CheckCreateTreasure()
    {
        UpdateContent();
    }

    /// <summary>
    /// The holy treasure worn also changes the total ability, so the panel redraws the same way.
    /// </summary>
    public void CheckCreateHolyTreasure()
    {
        UpdateContent();
    }

    public void OnTalentTreeClickedToDo()
    {
        SwitchPartnerFunction(PartnerFunctionEnum.talentTree);
    }

    public void ReleaseGesture()
    {
        // There is nothing to release when no talent tree exists.
        if (talentTreeSystem != null)
        {
            talentTreeSystem.ReleaseGesture();
        }
    }

    void CloseFunctions()
    {
        // The level and detail windows close unconditionally. The other windows close only when
        // active.
        upPartnerLvUI.CloseUpPartnerLvUI();
        partnerDetailUI.ClosePartnerDetail();
        if (partnerEquipSystem.gameObject.activeSelf)
            partnerEquipSystem.ClosePartnerEquipSystem();
        if (treasureSystem.gameObject.activeSelf)
            treasureSystem.CloseTreasureSystem();
        if (holyTreasureSystem.gameObject.activeSelf)
            holyTreasureSystem.CloseHolyTreasureSystem();
        // The gesture is released before the object is destroyed. The field is then cleared, so
        // the next open creates a new tree and ReleaseGesture skips it.
        if (talentTreeSystem != null)
        {
            talentTreeSystem.ReleaseGesture();
            Destroy(talentTreeSystem.gameObject);
            talentTreeSystem = null;
        }
    }

    /// <summary>
    /// The talent tree is made anew each time; it destroys itself when closed.
    /// </summary>
    IEnumerator OpenTalentTreeSystem()
    {
        // Captured before the yield, so the tree opens for the partner asked for even if the field
        // changes while the prefab loads.
        Partner partner_ = partner;
        yield return StartCoroutine(TeldatiaModuleManager.guiModule.CreateGameObject(typeof(TalentTreeSystem).Name, transform, go_ =>
        {
            go_.name = typeof(TalentTreeSystem).Name;
            // The callback sets talentTreeSystem before the yield returns, so the line after the
            // yield can use it.
            talentTreeSystem = go_.GetComponent<TalentTreeSystem>();
        }));
        talentTreeSystem.OpenTalentTreeSystem(partner_, this);
    }

    void OnLevelUpgradeClickedToDo()
    {
        SwitchPartnerFunction(PartnerFunctionEnum.levelUpgrade);
    }

    void OnTreasureClickedToDo()
    {
        SwitchPartnerFunction(PartnerFunctionEnum.treasure);
    }

    /// <summary>
    /// Refused below the pieces the next star rank needs and at the top star rank; the server's
    /// answer raises the star rank and the pieces are taken.
    /// </summary>
    public void OnStarRankUpClickedToDo()
    {
        IPartnerService partnerService_ = TeldatiaModuleManager.dataModule.partnerService;
        Pack slice_ = TeldatiaModuleManager.dataModule.bagService.FindByItemId(partner.detail.sliceItem.id);
        int needAmount_ = partnerService_.GetPartnerReqClipAmount(partner.starRank + 1);
        // Refused at or above MAX_STAR_RANK, when the needed amount is negative, or when fewer
        // pieces are held. For example, 20 held with 30 needed shows the piece name and 20/30, and
        // sends nothing.
        if (partner.starRank >= ParameterData.Find(ParameterEnum.MAX_STAR_RANK) || needAmount_ < 0 || slice_.amount < needAmount_)
        {
            FloatingMessage.OpenByResources(slice_.detail.name + " " + slice_.amount + "/" + needAmount_);
            return;
        }

        // The partner, the piece entry and the amount are captured, so the answer applies to them
        // even if the panel's partner changes before it arrives.
        Partner partner_ = partner;
        StarRankUpPacket packet_ = new StarRankUpPacket() { partnerId = partner_.id };
        View.SendPacketToServer<StarRankUpPacketRes>(packet_, res_ =>
        {
            // Any non-zero code shows the server error and leaves the bag and star rank as they
            // were.
            if (res_.errorCode != 0)
            {
                MessageWindow.OpenServerError(res_.errorCode);
                return;
            }
            // On success only: the needed pieces are taken from the bag locally, the star rank is
            // taken from the answer, and the partner is marked for sync before the panel redraws.
            TeldatiaModuleManager.dataModule.bagService.DecreaseItemAmount(slice_.id, needAmount_);
            partner_.starRank = res_.starRank;
            partnerService_.AddNeedSyncPartnerID(partner_.id);
            UpdateContent();
        }, true);
    }

    void OnBondingClickedToDo()
    {
        // UpdateContent is handed over so the bonding window can redraw this panel.
        partnerBondingInfoWindow.OpenPartnerBondingInfoWindow(partner, UpdateContent);
    }

    void OnDetailClickedToDo()
    {
        partnerDetailUI.OpenPartnerDetail(partner);
    }
}
