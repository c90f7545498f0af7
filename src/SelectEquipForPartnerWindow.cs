/*
 * Scrollable list of inventory pieces a partner could wear in one part, plus the flow that equips
 * a chosen piece through the server. OpenByScene stores the partner and part and starts loading
 * the row prefab; once the prefab is loaded, UpdateEquipList filters and sorts the pieces and
 * instantiates their rows. A row tap comes back to CheckOpenCompareEquipWindow, which goes through
 * a comparison window or straight to a confirmation dialog. ReceiveChangeEquipmentPacketToDo
 * handles the reply: it updates the local equipment state, hands control back to
 * PartnerEquipSystemVer5 and plays the ability-change animation from the fields in the ability
 * region.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class SelectEquipForPartnerWindow : MonoBehaviour
{
    [SerializeField]
    private UIScrollView scrollView = null;

    [SerializeField]
    private UIGrid grid = null;

    [SerializeField]
    private CompareChangedEquipWindow compareEquipWindow = null;

    [SerializeField]
    private PartnerEquipSystemVer5 partnerEquipSystem = null;

    [SerializeField]
    private PartnerEquipIdentifyWindow partnerEquipIdentifyWindow = null;

    private Packet.Partner partner = null;

    private int partIndex = -1;

    /// <summary>
    /// Set just before the change request is sent. The response handler reads it to know which
    /// piece the server acted on.
    /// </summary>
    private Packet.Equipment currentSelectedEquipment = null;

    /// <summary>
    /// Rows created so far. UpdateEquipList checks it so the same piece never gets two rows, and
    /// ClearContent destroys and empties it.
    /// </summary>
    private List<SinglePartnerCanWearEquip> singleChangedEquipUIs = new List<SinglePartnerCanWearEquip>();
    
    /// <summary>
    /// When the selected piece is unloaded, this chooses between removing the piece from the
    /// equipment service and spending unload tickets instead. It is false by default.
    /// </summary>
    private bool isRetainEquip = false;

    /// <summary>
    /// Row prefab from LoadSingleUI, used as the template for every row Instantiate creates.
    /// </summary>
    private GameObject singleChangedEquipObject = null;

    #region 戰鬥力 & 能力值相關
    /// <summary>
    /// Abilities before a change, captured in the response handler and passed to the upgrade
    /// animation with the new values.
    /// </summary>
    private Dictionary<int, int> prevPartnerAbilities_ = null;

    private Dictionary<int, int> newPartnerAbilities = null;

    private int prevBattlePower_;		// 先前戰鬥力

    private int newBattlePower;		// 最新戰鬥力
    #endregion

    public void OpenByScene(Transform parent_, Vector3 pos_, Packet.Partner partner_, int partIndex_)
    {
        partner = partner_;
        partIndex = partIndex_;
        gameObject.SetActive(true);

        // Started on ViewManager's instance, so this component does not own the coroutine.
        ViewManager.Inst.StartCoroutine(LoadSingleUI());
    }

    public IEnumerator LoadSingleUI()
    {
        // Loads the row prefab by name. A null result logs a message and hides the window;
        // otherwise the callback keeps the prefab.
        yield return ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset("SinglePartnerCanWearEquip"
        , new System.Action<GameObject>(
                (GameObject go_) =>
                {
                    if (go_ == null)
                    {
                        TeldatiaDebug.Log("沒載到SinglePartnerCanWearEquip");
                        gameObject.SetActive(false);
                        return;
                    }
                    singleChangedEquipObject = go_;
                })
            )
        );

        UpdateEquipList();
    }

    public void UpdateEquipList()
    {
        // A null result from the service leaves the list as it is.
        List<Packet.Equipment> equipments_ = TeldatiaModuleManager.dataModule.equipService.GetEquipmentsByPartIndex(partIndex);
        if (equipments_ == null)
        {
            return;
        }

        // Drops pieces that any partner wears and pieces whose lockType differs from the partner's
        // job id. Each Remove is followed by stepping back, so the element that shifted in is
        // still checked.
        for (int idx_ = 0; idx_ < equipments_.Count; idx_++)
        {
            Packet.Partner partner_ = TeldatiaModuleManager.dataModule.equipService.GetEquipmentUser(equipments_[idx_].sid);
            if (partner_ != null)
            {
                equipments_.Remove(equipments_[idx_]);
                idx_--;
                continue;
            }

            ItemData itemDate_ = TeldatiaModuleManager.dataModule.equipService.GetEquipData(equipments_[idx_].equipId);
            if (itemDate_.lockType != partner.detail.jobType.id)
            {
                equipments_.Remove(equipments_[idx_]);
                idx_--;
                continue;
            }
        }

        // OrderByDescending is a stable sort, so the last call sets the main key. Pieces sort by
        // rarity first, then star rank, then power level, with unidentified pieces first among
        // ties. For example, two pieces of equal rarity with 3 and 5 stars list the 5-star one
        // first, whatever their power.
        equipments_ = equipments_.OrderByDescending(x => !x.IsIdentify()).ToList();
        equipments_ = equipments_.OrderByDescending(x => x.detail.powerLevel).ToList(); // 戰鬥力最高的裝備
        equipments_ = equipments_.OrderByDescending(x => x.starRank).ToList();   // 星級最高的裝備
        equipments_ = equipments_.OrderByDescending(x => x.detail.rare).ToList();   // 稀有度最高的裝備

        DataModule data_ = TeldatiaModuleManager.dataModule;
        ITutorialService tut_ = data_.tutorialService;
        // When tutorial progress equals an entry of hes_progress, the unidentified piece with the
        // matching hes_equip id swaps places with the first element. Identified copies of that
        // piece are not moved.
        for (int x = 0; x < TutorialManager.Inst.hes_progress.Length; x++)
        {
            if (tut_.progress == TutorialManager.Inst.hes_progress[x])
            {
                for (int idx_ = 0; idx_ < equipments_.Count; idx_++)
                {
                    if (equipments_[idx_].equipId == TutorialManager.Inst.hes_equip[x] && !equipments_[idx_].IsIdentify())
                    {
                        Packet.Equipment unIdentifyEquip_ = equipments_[0];
                        equipments_[0] = equipments_[idx_];
                        equipments_[idx_] = unIdentifyEquip_;
                        break;
                    }
                }
            }
        }
    
        // Texture built by the equipment page before this window opened. Rows use it to draw their
        // icons.
        DynamicBatchingTexture equipInfoTexture_ = partnerEquipSystem.GetDBTexture();

        for (int idx_ = 0; idx_ < equipments_.Count; idx_++)
        {
            // Creates a row only when no Equip row exists for this sid. Calling this again adds
            // new pieces without duplicating old ones, but rows for pieces no longer in the list
            // stay.
            SinglePartnerCanWearEquip existObject_ = singleChangedEquipUIs.FirstOrDefault(x => x.EQUIPMENT_SID == equipments_[idx_].sid && x.CHANGE_EQUIP_TYPE == SinglePartnerCanWearEquip.ChangeEquipType.Equip);
            if (existObject_ == null)
            {
                GameObject singleChangedEquipObject_ = Object.Instantiate(singleChangedEquipObject) as GameObject;
                singleChangedEquipObject_.transform.parent = grid.transform;
                singleChangedEquipObject_.transform.localScale = Vector3.one;

                SinglePartnerCanWearEquip partnerCanWearEquip_ =
                singleChangedEquipObject_.GetComponent<SinglePartnerCanWearEquip>();
                partnerCanWearEquip_.SetChangedEquipment(partner, equipments_[idx_], this, equipInfoTexture_);
                singleChangedEquipUIs.Add(partnerCanWearEquip_);
            }
        }

        // Lays out the grid, then resets both the scroll view position and the clip offset so the
        // list shows from its start.
        grid.Reposition();
        scrollView.transform.localPosition = Vector3.zero;
        scrollView.panel.clipOffset = Vector2.zero;

    }

    public void OpenPartnerEquipIdentifyWindow(Packet.Equipment equipment_)
    {
        partnerEquipIdentifyWindow.OpenByScene(equipment_);
    }

    /// <summary>
    /// Looks, through item data, for a piece the partner wears in the same part as the candidate.
    /// If one exists, the tapped row's identify hint is refreshed and the comparison window opens
    /// with both pieces, calling SendChangeEquipPacket on confirmation. Otherwise the confirmation
    /// step is reached directly.
    /// </summary>
    public void CheckOpenCompareEquipWindow(Packet.Equipment changedEquipment_)
    {
        ItemData changedEquipData_ = TeldatiaModuleManager.dataModule.equipService.GetEquipData(changedEquipment_.equipId);
        for (int idx_ = 0; idx_ < partner.equipmentSids.Count; idx_++)
        {
            Packet.Equipment unloadEquipment_ = TeldatiaModuleManager.dataModule.equipService.GetMyEquipment(partner.equipmentSids[idx_]);
            if (unloadEquipment_ == null)
            {
                continue;
            }

            ItemData partEquipData_ = TeldatiaModuleManager.dataModule.equipService.GetEquipData(unloadEquipment_.equipId);
            if (partEquipData_ == null)
            {
                continue;
            }

            if (partEquipData_.equipPart == changedEquipData_.equipPart)
            {
                SinglePartnerCanWearEquip haveEquipPreview = singleChangedEquipUIs.FirstOrDefault(x => x.EQUIPMENT_SID == changedEquipment_.sid);
                if (haveEquipPreview != null)
                {
                    haveEquipPreview.UpdateIdentifyHint();
                }
                compareEquipWindow.OpenByScene(null, Vector3.zero, unloadEquipment_, changedEquipment_, SendChangeEquipPacket);
                return;
            }
        }

        SendChangeEquipPacket(changedEquipment_);
    }
    
    /// <summary>
    /// 傳送切換裝備封包，要檢查夥伴是不是有裝備過該部位，提醒玩家和舊裝備分開的事情
    /// </summary>
    private void SendChangeEquipPacket(Packet.Equipment equipment_)
    {
        // The request is sent only when the dialog's confirm button is pressed; cancel has no
        // action.
        System.Action confirmAction_ = () =>
        {
            var packet = new Packet.ChangeEquipmentPacket();
            packet.partnerId = partner.id;
            packet.equipmentSid = equipment_.sid;
            currentSelectedEquipment = equipment_;
            View.SendPacketToServer<Packet.ChangeEquipmentPacketRes>(packet, ReceiveChangeEquipmentPacketToDo, true);
        };

        // Uses the change texts when the partner already wears something in this part, and the
        // dress texts when that part is empty.
        bool isPartnerHaveThisPart = false;
        for (int x = 0; x < partner.equipmentSids.Count; x++)
        {
            Packet.Equipment currentEquipment_ = TeldatiaModuleManager.dataModule.equipService.GetMyEquipment(partner.equipmentSids[x]);
            if (currentEquipment_ == null)
            {
                continue;
            }

            if (currentEquipment_.detail.equipPart == equipment_.detail.equipPart)
            {
                isPartnerHaveThisPart = true;
                break;
            }
        }

        string confirmBtnText = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_BUTTON_TEXT_CONFIRM);
        string cancelBtnText = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_BUTTON_TEXT_WAIT);

        if (isPartnerHaveThisPart)
        {
            string confirmWindowTitle = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.EQUIP_CHANGE_HINT_TITLE);
            string confirmWindowText = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.EQUIP_CHANGE_HINT_MESSAGE);
            string confirmWindowSubTitle = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.EQUIP_CHANGE_HINT_SUBTITLE);

            NewMessageWindow.Subtitle(confirmWindowTitle, confirmWindowText, confirmWindowSubTitle, false, confirmAction_, null, confirmBtnText, cancelBtnText, false);
        }
        else
        {
            string confirmWindowTitle = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.EQUIP_DRESS_HINT_TITLE);
            string confirmWindowText = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.EQUIP_DRESS_HINT_MESSAGE);
            string confirmWindowSubTitle = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.EQUIP_DRESS_HINT_SUBTITLE);

            NewMessageWindow.Subtitle(confirmWindowTitle, confirmWindowText, confirmWindowSubTitle, false, confirmAction_, null, confirmBtnText, cancelBtnText, false);
        }
    }

    private void ReceiveChangeEquipmentPacketToDo(Packet.ChangeEquipmentPacketRes packetRes_)
    {
        // A nonzero error code ends the handler with no local change, and the comparison window
        // stays open.
        int error = packetRes_.errorCode;
        if (error != 0)
        {
            return;
        }

        compareEquipWindow.CloseCompareChangedEquipWindow();

        // 儲存之前的戰鬥力與能力值，用作屬性值變動比較之用
        var preTotalAbility_ = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerTotalAbility(partner);

        // With no owner recorded, the piece is being put on. Worn pieces of the same part are
        // removed from the partner and from the equipment service, then the new sid is added and
        // the detail view shows the new piece.
        Packet.Partner currentOwner_ = TeldatiaModuleManager.dataModule.equipService.GetEquipmentUser(currentSelectedEquipment.sid);
        // 如果裝備上沒有使用者，則代表只要執行換裝的動作，不需執行拆卸的動作
        if (currentOwner_ == null)
        {
            prevBattlePower_ = preTotalAbility_.battlePower;
            prevPartnerAbilities_ = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilitiesDictionary(preTotalAbility_);

            for (int idx_ = 0; idx_ < partner.equipmentSids.Count; idx_++)
            {
                Packet.Equipment currentEquipment_ = TeldatiaModuleManager.dataModule.equipService.GetMyEquipment(partner.equipmentSids[idx_]);

                if (currentEquipment_ == null)
                {
                    continue;
                }

                if (currentEquipment_.detail.equipPart != currentSelectedEquipment.detail.equipPart)
                {
                    continue;
                }

                partner.equipmentSids.Remove(currentEquipment_.sid);
                TeldatiaModuleManager.dataModule.equipService.RemoveEquipment(currentEquipment_);
            }

            partner.equipmentSids.Add(currentSelectedEquipment.sid);
            partnerEquipSystem.OpenPartnerEquipInfo(currentSelectedEquipment);
            compareEquipWindow.CloseCompareChangedEquipWindow();
            ClearContent();
            gameObject.SetActive(false);
        }
        // 如果夥伴身上的裝備有使用者，則要拆掉後再換上去
        else if (currentOwner_.id == partner.id)
        {
            // The piece is already on this partner, so the reply is for an unload. Its sid leaves
            // the partner; then either the piece leaves the service or unload tickets equal to its
            // star rank are spent. PartnerEquipSystemVer5 decides which view comes next.
            ItemData removedEquipment_ = TeldatiaModuleManager.dataModule.equipService.GetEquipData(currentSelectedEquipment.equipId);

            partner.equipmentSids.Remove(currentSelectedEquipment.sid);

            if (!isRetainEquip)
            {
                TeldatiaModuleManager.dataModule.equipService.RemoveEquipment(currentSelectedEquipment);
            }
            else
            {
                Packet.Pack unloadTicket_ = TeldatiaModuleManager.dataModule.bagService.FindByItemId(ParameterData.Find(ParameterEnum.TICKET_ID_UNDRESS));
                TeldatiaModuleManager.dataModule.bagService.DecreaseItemAmount(unloadTicket_.id, currentSelectedEquipment.starRank);
            }

            ClearContent();
            gameObject.SetActive(false);
            partnerEquipSystem.OnUnloadEquipToCheck();
        }

        // 取得最新的戰鬥力與能力值，用作屬性值變動比較之用
        var aftTotalAbility_ = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerTotalAbility(partner);
        // Recomputed after the local lists are edited, so the difference from the earlier values
        // is the effect of this change.
        newBattlePower = aftTotalAbility_.battlePower;
        newPartnerAbilities = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilitiesDictionary(aftTotalAbility_);

        // 先打開動畫介面，由動畫介面來修改成最新的資料
        AbilityUpgradeAnimationController.Inst.OpenAbilityUpgradeAnimationWithBattlePower(prevPartnerAbilities_, newPartnerAbilities, prevBattlePower_, newBattlePower);
    }

    /// <summary>
    /// Destroys each row's GameObject at once rather than at frame end, skipping entries already
    /// destroyed. It then empties the list, so the next UpdateEquipList rebuilds every row.
    /// </summary>
    private void ClearContent()
    {
        for (int x = 0; x < singleChangedEquipUIs.Count; x++)
        {
            if (singleChangedEquipUIs[x] == null)
            {
                continue;
            }

            if (singleChangedEquipUIs[x].gameObject == null)
            {
                continue;
            }

            DestroyImmediate(singleChangedEquipUIs[x].gameObject);
        }

        singleChangedEquipUIs.Clear();
    }

    public void OnCloseSeleceEquipWindow()
    {
        ClearContent();
        gameObject.SetActive(false);
    }
}
