/*
 * Runs the equipment page for one part of one partner. It switches between a detail view of the
 * piece the partner wears in that part and a list of pieces the partner could wear instead.
 * OpenPartnerEquipSystem must run first, because it stores the partner, part index and information
 * UI that every later method reads. UpdateContent builds a shared icon texture before opening
 * either view, and the selection window reads that texture through GetDBTexture. The two check
 * methods run after an unload or after the list closes, and each picks the next view or falls back
 * to the information page.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class PartnerEquipSystemVer5 : MonoBehaviour
{
    [SerializeField]
    private PartnerSingleEquipInfo partnerEquipInfo = null;

    [SerializeField]
    private SelectEquipForPartnerWindow selectEquipWindow = null;

    private Packet.Partner partner = null;

    /// <summary>
    /// Batched icon texture for the sprites of equipment usable by the partner's job. It stays null
    /// until UpdateContent's callback delivers a non-null texture, and the selection rows receive
    /// it as it is.
    /// </summary>
    private DynamicBatchingTexture dbTexture = null;

    private PartnerInformationUIControl partnerInformationUI = null;

    /// <summary>
    /// Part compared against equipPart on equipment details. It is -1 until OpenPartnerEquipSystem
    /// sets it.
    /// </summary>
    private int partIndex = -1;

    private bool isMainView = true;

    public void OpenPartnerEquipSystem(Packet.Partner partner_, int partIdx_, PartnerInformationUIControl partnerInformation_)
    {
        partner = partner_;
        partIndex = partIdx_;
        partnerInformationUI = partnerInformation_;
        gameObject.SetActive(true);

        // Runs as a coroutine so the texture is finished before the selection window, which reads
        // it through GetDBTexture, is opened.
        StartCoroutine(UpdateContent());
    }

    public void ClosePartnerEquipSystem()
    {
        // Clears the detail view before hiding it, then clears and hides the selection window, so
        // a later open starts without old rows.
        partnerEquipInfo.ClearEquipInfoUI();
        partnerEquipInfo.gameObject.SetActive(false);
        selectEquipWindow.OnCloseSeleceEquipWindow();
        gameObject.SetActive(false);
    }

    private IEnumerator UpdateContent()
    {
        List<Packet.Equipment> equipments_ = TeldatiaModuleManager.dataModule.equipService.Equipments.ToList();
        List<string> iconNames_ = new List<string>();

        // Adds each distinct sprite name of inventory equipment whose lockType equals the
        // partner's job id. Two pieces that share a sprite add one name.
        for (int idx_ = 0; idx_ < equipments_.Count; idx_++)
        {
            ItemData equipData_ = TeldatiaModuleManager.dataModule.equipService.GetEquipData(equipments_[idx_].equipId);
            if (equipData_.lockType == partner.detail.jobType.id && !iconNames_.Contains(equipData_.spriteName))
            {
                iconNames_.Add(equipData_.spriteName);
            }
        }

        // Waits for the texture coroutine. A null result leaves any earlier dbTexture in place.
        yield return StartCoroutine(TeldatiaModuleManager.guiModule.CreateDynamicBatchingTexture(iconNames_.ToArray(), (DynamicBatchingTexture tex_) =>
        {
            if (tex_ != null)
            {
                dbTexture = tex_;
            }
        }));

        bool isPartnerHaveEquipThisPart_ = false;
        Packet.Equipment equipment_ = null;

        // Finds the first piece the partner wears in partIndex, skipping sids that no longer
        // resolve to owned equipment. equipment_ is only used when the flag is set.
        for (int idx_ = 0; idx_ < partner.equipmentSids.Count; idx_++)
        {
            equipment_ = TeldatiaModuleManager.dataModule.equipService.GetMyEquipment(partner.equipmentSids[idx_]);
            if (equipment_ == null)
            {
                continue;
            }

            if (equipment_.detail.equipPart == partIndex)
            {
                isPartnerHaveEquipThisPart_ = true;
                break;
            }
        }

        if (isPartnerHaveEquipThisPart_)
        {
            System.Action closeFunc_ = () =>
            {
                partnerInformationUI.SwitchPartnerFunction(PartnerInformationUIControl.PartnerFunctionEnum.information);
            };

            partnerEquipInfo.OpenEquipInfo(partner, equipment_, closeFunc_);
            partnerEquipInfo.SetPartnerInformationUI(partnerInformationUI);
        }
        else
        {
            // Nothing is worn in this part, so the player goes straight to choosing a piece.
            selectEquipWindow.OpenByScene(transform, Vector3.zero, partner, partIndex);
        }
    }

    /// <summary>
    /// Called after a piece is equipped from the selection window. It shows that piece's detail
    /// view and moves the partner UI layer to equip.
    /// </summary>
    public void OpenPartnerEquipInfo(Packet.Equipment equipment_)
    {
        isMainView = false;
        System.Action closeFunc_ = () =>
        {
            partnerInformationUI.SwitchPartnerFunction(PartnerInformationUIControl.PartnerFunctionEnum.information);
        };

        partnerEquipInfo.OpenEquipInfo(partner, equipment_, closeFunc_);
        partnerEquipInfo.SetPartnerInformationUI(partnerInformationUI);
        partnerInformationUI.SetPartnerSystemLayer(PartnerInformationUIControl.PartnerFunctionEnum.equip);
    }

    public void CloseSeleceEquipWindow()
    {
        selectEquipWindow.OnCloseSeleceEquipWindow();
    }

    /// <summary>
    /// Runs after an unload. It keeps the pieces for this part and the partner's job that no
    /// partner wears. With three such pieces of which two are worn, one remains and the list opens;
    /// with none left, the page returns to information.
    /// </summary>
    public void OnUnloadEquipToCheck()
    {
        List<Packet.Equipment> equipments_ = TeldatiaModuleManager.dataModule.equipService.Equipments.Where(x => 
            x.detail.equipPart == partIndex &&
            x.detail.lockType == partner.detail.jobType.id).ToList();

        // Stepping back after Remove makes the element that shifted into this index get checked
        // instead of skipped.
        for (int idx_ = 0; idx_ < equipments_.Count; idx_++)
        {
            Packet.Partner partner_ = TeldatiaModuleManager.dataModule.equipService.GetEquipmentUser(equipments_[idx_].sid);
            if (partner_ != null)
            {
                equipments_.Remove(equipments_[idx_]);
                idx_--;
                continue;
            }
        }

        if (equipments_.Count <= 0)
        {
            partnerInformationUI.SwitchPartnerFunction(PartnerInformationUIControl.PartnerFunctionEnum.information);
        }
        else
        {
            partnerEquipInfo.CloseEquipInfo();
            selectEquipWindow.OpenByScene(transform, Vector3.zero, partner, partIndex);
        }
    }

    /// <summary>
    /// Runs when the selection window closes. If the partner still wears something in this part,
    /// its detail view is shown again; otherwise the page returns to information.
    /// </summary>
    public void OnCloseSelectEquipWindowCheck()
    {
        bool isPartnerHaveEquipThisPart_ = false;
        Packet.Equipment equipment_ = null;

        for (int idx_ = 0; idx_ < partner.equipmentSids.Count; idx_++)
        {
            equipment_ = TeldatiaModuleManager.dataModule.equipService.GetMyEquipment(partner.equipmentSids[idx_]);
            if (equipment_ == null)
            {
                continue;
            }

            if (equipment_.detail.equipPart == partIndex)
            {
                isPartnerHaveEquipThisPart_ = true;
                break;
            }
        }

        if (isPartnerHaveEquipThisPart_)
        {
            System.Action closeFunc_ = () =>
            {
                partnerInformationUI.SwitchPartnerFunction(PartnerInformationUIControl.PartnerFunctionEnum.information);
            };

            partnerEquipInfo.OpenEquipInfo(partner, equipment_, closeFunc_);
            partnerEquipInfo.SetPartnerInformationUI(partnerInformationUI);
        }
        else
        {
            partnerEquipInfo.CloseEquipInfo();
            partnerInformationUI.SwitchPartnerFunction(PartnerInformationUIControl.PartnerFunctionEnum.information);
        }
    }

    public DynamicBatchingTexture GetDBTexture()
    {
        return dbTexture;
    }
}
