/*
 * Drives a window for evolving (raising the star rank of) one owned equipment item. A caller opens
 * it through OpenByResources or OpenByScene. That stores the equipment record, then fills five
 * areas in order: base info, stars and name, current and next abilities, material, and money cost.
 * The evolve button checks material stock and money locally, then sends an evolve packet. A
 * success reply deducts the costs, bumps starRank, plays the star animation and refills the same
 * areas. Closing clears the widgets, flags the wearing partner for sync and refreshes the linked
 * EquipFunctionInfoBase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EquipEvolveWindow : FrontView
{
    /// <summary>
    /// Single shared instance checked by OpenByResources; OnDestroy resets it to null so the next
    /// open goes through GetFrontView again.
    /// </summary>
    private static EquipEvolveWindow inst;

    /// <summary>
    /// The equipment being evolved; every Update method reads equipId and starRank from it, and a
    /// successful evolve raises starRank on this same object.
    /// </summary>
    private Packet.Equipment equipment;

    [SerializeField]
    private UIButton closeButton;
    [SerializeField]
    private UILabel equipName;
    [SerializeField]
    private UISprite jobIcon;
    [SerializeField]
    private UITexture equipIcon;
    [SerializeField]
    private UIGrid starGrid;
    [SerializeField]
    private List<UISprite> starIcons = new List<UISprite>();
    [SerializeField]
    private Animator evolveAnimator;
    [SerializeField]
    private UILabel evolveCost;
    [SerializeField]
    private UIButton evolveButton;
    [SerializeField]
    private EquipFunctionInfoBase equipFunctionInfoBase;
    [SerializeField]
    private List<UILabel> currentAbilityName = new List<UILabel>();
    [SerializeField]
    private List<UILabel> currentAbilityValue = new List<UILabel>();
    [SerializeField]
    private List<UILabel> nextAbilityName = new List<UILabel>();
    [SerializeField]
    private List<UILabel> nextAbilityValue = new List<UILabel>();
    [SerializeField]
    private List<UISprite> nextAbilityChangeHint = new List<UISprite>();
    [SerializeField]
    private List<SingleEquipMaterial> materials = new List<SingleEquipMaterial>();
    private string starShineSpriteName = string.Empty;
    private string starDarkSpriteName = string.Empty;
    private string upHintSpriteName = string.Empty;
    private string downHintSpriteName = string.Empty;
    /// <summary>
    /// Hex colour wrapped in an NGUI colour tag for the cost label when the player can afford it;
    /// the unaffordable case uses a fixed red tag instead.
    /// </summary>
    private string colorCode = "FFFFFF";


    private void Start()
    {
        // Close and evolve clicks are bound once when the component starts, so reopening the
        // window does not add further handlers.
        EventDelegate.Set(this.closeButton.onClick, new EventDelegate.Callback(this.OnCloseButtonClickedToDo));

        EventDelegate.Set(this.evolveButton.onClick, new EventDelegate.Callback(this.OnEvolveButtonClickedToDo));
    }

    /// <summary>
    /// Routes through the shared instance when one exists; otherwise asks GetFrontView for the
    /// window and opens it in the callback, so the open may complete later than this call returns.
    /// </summary>
    public static void OpenByResources(Transform parent_, Vector3 pos_, Packet.Equipment equipment_)
    {
        if (EquipEvolveWindow.inst == null)
        {
            GetFrontView<EquipEvolveWindow>(messageWin =>
            {
                messageWin.OpenByScene(parent_, pos_, equipment_);
            });
        }
        else
        {
            inst.OpenByScene(parent_, pos_, equipment_);
        }
    }

    /// <summary>
    /// The refresh order matters: UpdateEvolveCost runs after UpdateEvolveMaterial because both
    /// write evolveCost.text and only the later call adds the colour tag.
    /// </summary>
    public void OpenByScene(Transform parent_, Vector3 pos_, Packet.Equipment equipment_)
    {
        this.Open(parent_, new Vector3?(pos_));

        this.equipment = equipment_;

        this.UpdateBaseInfo();

        this.UpdateEvolveInfo();

        this.UpdateAbility();

        this.UpdateEvolveMaterial();

        this.UpdateEvolveCost();
    }

    /// <summary>
    /// Only clears the displayed content; unlike the close button it does not call OnClose or sync
    /// the partner.
    /// </summary>
    public void CloseStrengthenUI()
    {
        this.ClearContent();
    }

    /// <summary>
    /// Shows the job icon for the equipment's lockType and how many star slots this equipment can
    /// ever reach.
    /// </summary>
    private void UpdateBaseInfo()
    {
        var equipData = TeldatiaModuleManager.dataModule.equipService.GetEquipData(this.equipment.equipId);

        var jobData = TeldatiaModuleManager.dataModule.equipService.GetJobDataByID(equipData.lockType);

        if (jobData != null)
        {
            TeldatiaModuleManager.guiModule.ChangeSprite(this.jobIcon, jobData.iconAtlas, jobData.icon);
        }

        // A star slot is shown only when its 1-based position is within rankMax; for example
        // rankMax 3 with five slots shows slots 0 to 2 and hides 3 and 4.
        for (int i = 0; i < this.starIcons.Count; i++)
        {
            if ((i + 1) <= equipData.rankMax)
            {
                this.starIcons[i].gameObject.SetActive(true);
            }
            else
            {
                this.starIcons[i].gameObject.SetActive(false);
            }
        }

        // Reposition re-lays out the grid after hiding slots so the visible stars close up.
        this.starGrid.Reposition();
    }

    /// <summary>
    /// Refreshes the name, icon and lit stars, then decides whether evolving is still possible.
    /// </summary>
    public void UpdateEvolveInfo()
    {
        var equipData = TeldatiaModuleManager.dataModule.equipService.GetEquipData(this.equipment.equipId);

        this.equipName.text = equipData.name;

        // The icon texture is loaded asynchronously by a coroutine, so the icon appears after this
        // method returns.
        StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<Texture2D>(equipData.spriteName, (tex_) =>
        {
            this.equipIcon.mainTexture = tex_;
        }));

        var starRank = this.equipment.starRank;

        // Slots up to starRank get the active star sprite and the rest the normal one; starRank 2
        // lights slots 0 and 1.
        for (int i = 0; i < this.starIcons.Count; i++)
        {
            if (starRank >= (i + 1))
            {
                this.starIcons[i].spriteName = "ImgClearingStarActive";
            }
            else
            {
                this.starIcons[i].spriteName = "ImgClearingStarNormal";
            }
        }

        // At max rank, or when there is no evolve target, the window closes itself; the return
        // leaves only this method, so OpenByScene and WaitStarAnimation still run their later
        // updates.
        if (this.equipment.starRank >= equipData.rankMax)
        {
            this.OnCloseButtonClickedToDo();

            return;
        }

        if (equipData.evolveEquip == null)
        {
            this.OnCloseButtonClickedToDo();

            return;
        }

        this.evolveButton.isEnabled = true;
    }

    /// <summary>
    /// Fills two fixed label slots with the current stats at this starRank and, below max rank, the
    /// stats at starRank + 1 with an arrow hint per stat.
    /// </summary>
    private void UpdateAbility()
    {
        var equipData = TeldatiaModuleManager.dataModule.equipService.GetEquipData(this.equipment.equipId);

        Dictionary<int, int> currentAbilityDic = TeldatiaModuleManager.dataModule.equipService.GetEquipAvailableAbilityDic(equipData, this.equipment.starRank);

        int index = 0;

        // Current slots are blanked first so an equipment with fewer than two stats leaves no text
        // from a previous item.
        for (int i = 0; i < this.currentAbilityName.Count; i++)
        {
            this.currentAbilityName[i].text = string.Empty;
        }

        for (int i = 0; i < this.currentAbilityValue.Count; i++)
        {
            this.currentAbilityValue[i].text = string.Empty;
        }

        foreach (int key in currentAbilityDic.Keys)
        {
            // Only two slots exist, so a third stat is logged with the equipment id and the loop
            // stops before indexing past the label lists.
            if (index >= 2)
            {
                TeldatiaDebug.Log("裝備能力大於兩個，請檢查表格!!! 裝備ID : " + equipData.id);

                break;
            }

            this.currentAbilityName[index].text = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(key);

            this.currentAbilityValue[index].text = currentAbilityDic[key].ToString();

            index++;
        }

        if (this.equipment.starRank < equipData.rankMax)
        {
            // The next rank is starRank + 1; for example starRank 1 shows the stats the service
            // returns for rank 2.
            var nextStarRank = this.equipment.starRank;
            nextStarRank++;

            Dictionary<int, int> nextAbilityDic = TeldatiaModuleManager.dataModule.equipService.GetEquipAvailableAbilityDic(equipData, nextStarRank);

            index = 0;

            foreach (int key in nextAbilityDic.Keys)
            {
                if (index >= 2)
                {
                    TeldatiaDebug.Log("裝備能力大於兩個，請檢查表格!!! 裝備ID : " + equipData.evolveEquip.id);

                    break;
                }

                this.nextAbilityName[index].text = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(key);
                this.nextAbilityValue[index].text = nextAbilityDic[key].ToString();

                // Compares the same stat type across ranks: a higher next value gets the up hint,
                // an equal value clears the hint sprite, a lower value gets the down hint.
                if (currentAbilityDic.ContainsKey(key))
                {
                    if (nextAbilityDic[key] > currentAbilityDic[key])
                    {
                        this.nextAbilityChangeHint[index].spriteName = this.upHintSpriteName;
                    }
                    else if (nextAbilityDic[key] == currentAbilityDic[key])
                    {
                        this.nextAbilityChangeHint[index].spriteName = string.Empty;
                    }
                    else
                    {
                        this.nextAbilityChangeHint[index].spriteName = this.downHintSpriteName;
                    }
                }
                else
                {
                    // A stat that appears only at the next rank counts as a gain and gets the up
                    // hint.
                    this.nextAbilityChangeHint[index].spriteName = this.upHintSpriteName;
                }

                index++;
            }
        }
        else
        {
            // At max rank there is no next rank, so every next-ability slot and hint is blanked.
            for (int i = 0; i < this.nextAbilityName.Count; i++)
            {
                this.nextAbilityName[i].text = string.Empty;
            }

            for (int i = 0; i < this.nextAbilityValue.Count; i++)
            {
                this.nextAbilityValue[i].text = string.Empty;
            }

            for (int i = 0; i < this.nextAbilityChangeHint.Count; i++)
            {
                this.nextAbilityChangeHint[i].spriteName = string.Empty;
            }
        }
    }

    /// <summary>
    /// Builds an ability-type to value map from every positive stat field of an item.
    /// Dictionary.Add throws if the passed map already holds one of these keys, so it expects a
    /// fresh or disjoint map.
    /// </summary>
    private void CheckAbility(ItemData equipData_, ref Dictionary<int, int> dic_)
    {
        if (equipData_.physicalAtk > 0)
        {
            dic_.Add((int)AbilityTypeEnum.PHYSICAL_ATTACK, equipData_.physicalAtk);
        }
        if (equipData_.magicAtk > 0)
        {
            dic_.Add((int)AbilityTypeEnum.MAGIC_ATTACK, equipData_.magicAtk);
        }
        if (equipData_.physicalDef > 0)
        {
            dic_.Add((int)AbilityTypeEnum.PHYSICAL_DEFENSE, equipData_.physicalDef);
        }

        if (equipData_.magicDef > 0)
        {
            dic_.Add((int)AbilityTypeEnum.MAGIC_DEFENSE, equipData_.magicDef);
        }

        if (equipData_.cri > 0)
        {
            dic_.Add((int)AbilityTypeEnum.CRI, equipData_.cri);
        }

        if (equipData_.atkSpeed > 0)
        {
            dic_.Add((int)AbilityTypeEnum.ATK_SPEED, equipData_.atkSpeed);
        }

        if (equipData_.hit > 0)
        {
            dic_.Add((int)AbilityTypeEnum.HIT, equipData_.hit);
        }

        if (equipData_.dodge > 0)
        {
            dic_.Add((int)AbilityTypeEnum.DODGE, equipData_.dodge);
        }

        if (equipData_.hp > 0)
        {
            dic_.Add((int)AbilityTypeEnum.HP, equipData_.hp);
        }

        if (equipData_.spMax > 0)
        {
            dic_.Add((int)AbilityTypeEnum.SP_MAX, equipData_.spMax);
        }

        if (equipData_.moveSpeed > 0)
        {
            dic_.Add((int)AbilityTypeEnum.MOVE_SPEED, equipData_.moveSpeed);
        }

        if (equipData_.resistant > 0)
        {
            dic_.Add((int)AbilityTypeEnum.RESIST, equipData_.resistant);
        }
    }

    /// <summary>
    /// Shows the evolve material in the first material slot with the amount the service gives for
    /// the current starRank; at max rank, or with no material, every slot is cleared.
    /// </summary>
    private void UpdateEvolveMaterial()
    {
        var equipData = TeldatiaModuleManager.dataModule.equipService.GetEquipData(this.equipment.equipId);

        if (equipData.evolveId == null || this.equipment.starRank >= equipData.rankMax)
        {
            for (int i = 0; i < this.materials.Count; i++)
            {
                this.materials[i].ClearItem();
            }

            return;
        }

        // Writes a plain cost number here; UpdateEvolveCost later replaces it with the
        // colour-tagged version.
        this.evolveCost.text = TeldatiaModuleManager.dataModule.equipService.GetEquipEvolveMoneyCost(this.equipment.starRank).ToString();

        if (equipData.evolveId != null)
        {
            this.materials[0].SetItem(equipData.evolveId, TeldatiaModuleManager.dataModule.equipService.GetEquipEvolveMaterialCost(this.equipment.starRank));
        }
        else
        {
            this.materials[0].ClearItem();
        }
    }

    /// <summary>
    /// Sets the money cost label with an NGUI colour prefix chosen by affordability, for example
    /// Money 500 against a cost of 800 gives "[FF0000]800".
    /// </summary>
    private void UpdateEvolveCost()
    {
        var equipData = TeldatiaModuleManager.dataModule.equipService.GetEquipData(this.equipment.equipId);

        if (this.equipment.starRank >= equipData.rankMax)
        {
            this.evolveCost.text = string.Empty;

            return;
        }

        if (equipData.evolveId != null)
        {
            var money = TeldatiaModuleManager.dataModule.equipService.GetEquipEvolveMoneyCost(this.equipment.starRank);

            if (TeldatiaModuleManager.dataModule.playerService.Money < money)
            {
                this.evolveCost.text = "[FF0000]";
            }
            else
            {
                this.evolveCost.text = "[" + this.colorCode + "]";
            }

            this.evolveCost.text += money.ToString();
        }
        else
        {
            this.evolveCost.text = string.Empty;
        }
    }

    /// <summary>
    /// Resets name, icon, next-ability slots, cost text, and hides the evolve animation object;
    /// current-ability slots and stars are left as they are.
    /// </summary>
    private void ClearContent()
    {
        this.equipName.text = string.Empty;

        this.equipIcon.mainTexture = null;

        for (int i = 0; i < this.nextAbilityName.Count; i++)
        {
            this.nextAbilityName[i].text = string.Empty;
        }

        for (int i = 0; i < this.nextAbilityValue.Count; i++)
        {
            this.nextAbilityValue[i].text = string.Empty;
        }

        for (int i = 0; i < this.nextAbilityChangeHint.Count; i++)
        {
            this.nextAbilityChangeHint[i].spriteName = string.Empty;
        }

        this.evolveAnimator.gameObject.SetActive(false);

        this.evolveCost.text = string.Empty;
    }

    /// <summary>
    /// Enables or disables the close button, each material slot's button and the evolve button
    /// together.
    /// </summary>
    private void SwitchButton(bool isOpen_)
    {
        this.closeButton.isEnabled = isOpen_;

        for (int i = 0; i < this.materials.Count; i++)
        {
            this.materials[i].SwitchButton(isOpen_);
        }

        this.evolveButton.isEnabled = isOpen_;
    }

    /// <summary>
    /// Checks run in order and stop at the first failure: no evolve target, not enough material,
    /// then not enough money. Only when all pass is the request sent.
    /// </summary>
    private void OnEvolveButtonClickedToDo()
    {
        var equipData = TeldatiaModuleManager.dataModule.equipService.GetEquipData(this.equipment.equipId);

        if (equipData.evolveEquip == null)
        {
            return;
        }

        if (equipData.evolveId != null)
        {
            if (equipData.evolveId != null)
            {
                var itemPack = TeldatiaModuleManager.dataModule.bagService.FindByItemId(equipData.evolveId.id);

                // Short stock opens a hint window about getting the material and passes
                // UpdateEvolveMaterial as a callback so the material slot can be refreshed from
                // there.
                if (itemPack.amount < TeldatiaModuleManager.dataModule.equipService.GetEquipEvolveMaterialCost(this.equipment.starRank))
                {
                    GetEquipMaterialHintWindow.OpenByResources(equipData.evolveId, GetEquipMaterialHintWindow.HINT_TITLE_TYPE.GetHint, null, null, UpdateEvolveMaterial);

                    return;
                }
            }

            if (TeldatiaModuleManager.dataModule.playerService.Money < TeldatiaModuleManager.dataModule.equipService.GetEquipEvolveMoneyCost(this.equipment.starRank))
            {
                // Short money opens a guide window listing the money window, daily mission and
                // angel eye systems as ways to earn more.
                GuideWindow.OpenByResources(string.Empty, TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.MESSAGE_NOT_ENOUGH_MONEY_CONTENT), new List<SystemIdEnum>() { SystemIdEnum.MONEY_WINDOW, SystemIdEnum.DAILY_MISSION, SystemIdEnum.ANGEL_EYE });
                return;
            }
        }

        // The server identifies the item by its sid; the reply is handled in
        // ReceiveEvolveEquipPacketResToDo.
        View.SendPacketToServer<Packet.EquipmentEvolvePacketRes>(new Packet.EquipmentEvolvePacket()
        {
            equipmentSid = equipment.sid
        },
        ReceiveEvolveEquipPacketResToDo, true);
    }

    /// <summary>
    /// Only errorCode 0 is handled; any other code leaves the local state and display unchanged.
    /// </summary>
    private void ReceiveEvolveEquipPacketResToDo(Packet.EquipmentEvolvePacketRes packetRes_)
    {
        var returnCode = packetRes_.errorCode;

        switch (returnCode)
        {
            case 0:
            {
                TeldatiaModuleManager.audioMoule.PlaySE("se_equip_03");

                var equipData = TeldatiaModuleManager.dataModule.equipService.GetEquipData(this.equipment.equipId);

                if (equipData.evolveId != null)
                {
                    if (equipData.evolveId != null)
                    {
                        // Costs are looked up with the pre-evolve starRank, so the deductions must
                        // happen before starRank is incremented below or the next rank's cost
                        // would be charged.
                        var itemPack = TeldatiaModuleManager.dataModule.bagService.FindByItemId(equipData.evolveId.id);

                        TeldatiaModuleManager.dataModule.bagService.DecreaseItemAmount(itemPack.id, TeldatiaModuleManager.dataModule.equipService.GetEquipEvolveMaterialCost(this.equipment.starRank));
                    }

                    // When evolveId is null, no stock or gold is deducted, yet starRank is still
                    // raised and the animation and refresh still run.
                    TeldatiaModuleManager.dataModule.playerService.Money -= TeldatiaModuleManager.dataModule.equipService.GetEquipEvolveMoneyCost(this.equipment.starRank);
                }

                this.equipment.starRank += 1;

                // The display refresh waits for the star animation rather than running
                // immediately.
                StartCoroutine(WaitStarAnimation());
            }
            break;
        }
    }

    /// <summary>
    /// Shows and plays the evolve animator from time 0, waits for the length of its first clip,
    /// hides it again, then lets the info panel play its ability upgrade effect before the window
    /// refreshes with the new starRank.
    /// </summary>
    private IEnumerator WaitStarAnimation()
    {
        var equipData = TeldatiaModuleManager.dataModule.equipService.GetEquipData(this.equipment.equipId);

        this.evolveAnimator.gameObject.SetActive(true);

        evolveAnimator.Play(0);

        yield return new WaitForSeconds(this.evolveAnimator.runtimeAnimatorController.animationClips[0].length);

        this.evolveAnimator.gameObject.SetActive(false);

        this.equipFunctionInfoBase.CheckShowAbilityUpgradeAnimation();

        // If the new starRank has reached rankMax, this call closes the window itself.
        this.UpdateEvolveInfo();

        this.UpdateAbility();

        this.UpdateEvolveMaterial();

        this.UpdateEvolveCost();
    }

    /// <summary>
    /// Clears the content before closing, marks the partner currently wearing this equipment for a
    /// sync if there is one, and refreshes the linked info panel so it shows the new rank.
    /// </summary>
    private void OnCloseButtonClickedToDo()
    {

        this.ClearContent();

        var partner = TeldatiaModuleManager.dataModule.equipService.GetEquipmentUser(this.equipment.sid);

        if (partner != null)
        {
            TeldatiaModuleManager.dataModule.partnerService.AddNeedSyncPartnerID(partner.id);
        }

        if (this.equipFunctionInfoBase != null)
        {
            this.equipFunctionInfoBase.UpdateContent();
        }

        this.OnClose();
    }

    /// <summary>
    /// Clearing inst on destroy makes OpenByResources create a new window instead of reusing a
    /// destroyed one.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        inst = null;
    }
}
