/*
 * Detail view of one piece worn by a partner, built on EquipFunctionInfoBase, which supplies the
 * equipment, partner, buttons and ability fields used here. It decides which action buttons and
 * reminders are shown, opens the selection list when the player wants to swap the piece, and plays
 * the stat-change animation. SetPartnerInformationUI must be called before the change button is
 * used, because that handler sets the partner UI layer.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class PartnerSingleEquipInfo : EquipFunctionInfoBase
{
    [SerializeField]
    private SelectEquipForPartnerWindow seleteEquipWindow = null;

    [SerializeField]
    private GameObject changeEquipRemindObject = null;

    private PartnerInformationUIControl partnerInformationUI = null;

    /// <summary>
    /// Opens the selection list for the part taken from the piece's item data, then switches the
    /// partner UI layer to equipList.
    /// </summary>
    protected override void OnChangeEquipButtonClickedToDo()
    {
        ItemData equipDatta_ = TeldatiaModuleManager.dataModule.equipService.GetEquipData(equipment.equipId);
        seleteEquipWindow.OpenByScene(null, Vector3.zero, partner, equipDatta_.equipPart);
        partnerInformationUI.SetPartnerSystemLayer(PartnerInformationUIControl.PartnerFunctionEnum.equipList);
    }

    public override void UpdateButton()
    {
        // Forging is enabled when the piece has a forging target and its forging level does not
        // exceed the MAX_KNIGHT_LEVEL parameter. With that parameter at 50, level 50 stays enabled
        // and 51 disables it.
        forgeButton.isEnabled = equipment.detail.forgingEquip != null && !(equipment.detail.forgingLevel > System.Convert.ToInt32(ParameterData.Find(ParameterEnum.MAX_KNIGHT_LEVEL)));
        evolveButton.isEnabled = equipment.starRank < equipment.detail.rankMax;

        // Exactly one of these two buttons shows: inlay when isIdentify is 1, identify when it is
        // 0.
        inlaidButton.gameObject.SetActive(equipment.isIdentify == 1);
        identifyButton.gameObject.SetActive(equipment.isIdentify == 0);

        if (forgeRemindObject != null)
        {
            forgeRemindObject.SetActive(equipment.IsCanForge());
        }

        if (evolveRemindObject != null)
        {
            evolveRemindObject.SetActive(equipment.IsCanEvolve());
        }


        unloadEquipButton.isEnabled = true;
        if (TeldatiaModuleManager.dataModule.equipService.Equipments.Count <= 0)
        {
            changeEquipButton.isEnabled = false;
            changeEquipRemindObject.SetActive(false);
        }
        else
        {
            if (equipment != null)
            {
                // Swap candidates share this piece's part and match the partner's job. Pieces worn
                // by any partner are then removed, and the change button is enabled if any
                // candidates remain.
                List<Packet.Equipment> canChangedEquips_ = TeldatiaModuleManager.dataModule.equipService.Equipments
                    .Where(x => x.detail.equipPart == equipment.detail.equipPart
                        && x.detail.lockType == partner.detail.jobType.id)
                    .ToList();

                for (int idx_ = 0; idx_ < canChangedEquips_.Count; idx_++)
                {
                    Packet.Partner partner_ = TeldatiaModuleManager.dataModule.equipService.GetEquipmentUser(canChangedEquips_[idx_].sid);
                    if (partner_ != null)
                    {
                        canChangedEquips_.Remove(canChangedEquips_[idx_]);
                        idx_--;
                        continue;
                    }
                }

                changeEquipButton.isEnabled = canChangedEquips_.Count > 0;

                // The reminder counts only candidates with higher powerLevel or higher rarity than
                // this piece. It appears only once both tutorial progress and player level reach
                // the equipChangeCondition thresholds.
                canChangedEquips_ = canChangedEquips_.Where(x => x.detail.powerLevel > equipment.detail.powerLevel || x.detail.rare > equipment.detail.rare).ToList();
                
                bool can_condition_ = TeldatiaModuleManager.dataModule.tutorialService.progress >= TutorialManager.Inst.equipChangeCondition.progress && TeldatiaModuleManager.dataModule.playerService.Level >= TutorialManager.Inst.equipChangeCondition.level;
                changeEquipRemindObject.SetActive(canChangedEquips_.Count > 0&&can_condition_);
            }
        }
    }

    public void SetPartnerInformationUI(PartnerInformationUIControl infoUI_)
    {
        partnerInformationUI = infoUI_;
    }

    /// <summary>
    /// Plays the animation from the previous ability values to the partner's current totals. It
    /// then copies the new values into the previous ones, so the next call compares against this
    /// state. Keys found only in the previous dictionary keep their old values.
    /// </summary>
    public override void CheckShowAbilityUpgradeAnimation()
    {
        PartnerTotalAbility partnerTotalAbility_ = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerTotalAbility(partner);
        newBattlePower = partnerTotalAbility_.battlePower;
        newPartnerAbilities = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilitiesDictionary(partnerTotalAbility_);
        
        // 先打開動畫介面，由動畫介面來修改成最新的資料
        AbilityUpgradeAnimationController.Inst.OpenAbilityUpgradeAnimationWithBattlePower(prevPartnerAbilities, newPartnerAbilities, prevBattlePower, newBattlePower);

        prevBattlePower = newBattlePower;
        foreach (int key_ in newPartnerAbilities.Keys)
        {
            if (!prevPartnerAbilities.ContainsKey(key_))
            {
                prevPartnerAbilities.Add(key_, newPartnerAbilities[key_]);
            }
            else
            {
                prevPartnerAbilities[key_] = newPartnerAbilities[key_];
            }
        }
    }
}
