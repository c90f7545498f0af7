/*
 * Shows the equipment that an equipment-fragment item can be combined into and runs the combine
 * request. UpdateCompositeEquipInfo stores the fragment pack in sliceItem and fills the name,
 * icons, held-versus-needed count, up to three stats and the suit panel. Given null, it clears and
 * hides the view instead. The combine button checks the held amount against the material cost,
 * locks the switching buttons and title bar colliders, and sends a MixEquipmentPacket. On OK the
 * reply handler updates the bag and list and plays the combine animation, which unlocks afterwards
 * and opens the new equipment; any other reply unlocks at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CompositeEquipInfo : FrontView
{    
    [SerializeField]
    private UIButton closeButton;

    [SerializeField]
    private UISprite equipJobIcon;

    [SerializeField]
    private UILabel equipName;

    [SerializeField]
    private UITexture equipSliceIcon;

    [SerializeField]
    private UILabel amount;

    [SerializeField]
    private UITexture equipIcon;

    [SerializeField]
    private List<UILabel> abilityTypeNames = new List<UILabel>();

    [SerializeField]
    private List<UILabel> abilityValues = new List<UILabel>();

    [SerializeField]
    private UIGrid abilityGrid;

    [SerializeField]
    private UIScrollView scrollView;

    [SerializeField]
    private SuitInfo suitInfo;

    /// <summary>
    /// Played from its state 0 and kept active only for the length of the controller's first
    /// animation clip.
    /// </summary>
    [SerializeField]
    private Animator compositeAnimator;

    /// <summary>
    /// Null entries are skipped wherever these buttons and the title bar colliders are toggled, so
    /// both lists may hold empty slots.
    /// </summary>
    [SerializeField]
    private List<UIButton> needSwitchButtons = new List<UIButton>();

    [SerializeField]
    private List<Collider> titleBarColliders = new List<Collider>();

    [SerializeField]
    private UIButton compositeButton;

    [SerializeField]
    private EquipSliceListController equipSliceListController;




    /// <summary>
    /// 裝備碎片道具
    /// </summary>
    Packet.Pack sliceItem;
   




    /// <summary>
    /// Handlers are added once here rather than on each update, so repeated
    /// UpdateCompositeEquipInfo calls do not stack them.
    /// </summary>
    private void Start()
    {
        EventDelegate.Add(closeButton.onClick, this.OnCloseButtonCLickedToDo);
        EventDelegate.Add(compositeButton.onClick, this.OnCompositeButtonClickedToDo);
    }





    /// <summary>
    /// 更新合成裝備資訊
    /// </summary>
    public void UpdateCompositeEquipInfo(Packet.Pack equipSliceItem_)
    {
        // A null pack resets the shown fields and hides the view, and sliceItem keeps its previous
        // value.
        if (equipSliceItem_ == null)
        {
            ClearCompositeEquipInfo();
            this.gameObject.SetActive(false);
            return;
        }

        sliceItem = equipSliceItem_;

        var equipData = TeldatiaModuleManager.dataModule.equipService.GetEquipDataBySliceID(sliceItem.itemId);
        // The job data is looked up by the equipment's lockType. When none is found, the job icon
        // keeps whatever sprite it already had.
        var equipInfoData = TeldatiaModuleManager.dataModule.equipService.GetJobDataByID(equipData.lockType);

        // 更新顯示装备职业图
        if (equipInfoData != null)
        {
            TeldatiaModuleManager.guiModule.ChangeSprite(equipJobIcon, equipInfoData.iconAtlas, equipInfoData.icon);
        }
       

        equipName.text = equipData.name;

        // 更新顯示道具圖
        ViewManager.Inst.StartCoroutine(
            TeldatiaModuleManager.assetModule.LoadAsset<Texture2D>(
                equipData.spriteName, 
                (tex_) =>
                {                    
                    // Both icon loads run as coroutines on ViewManager's instance and set their
                    // texture only when loading finishes, which can happen after this method
                    // returns.
                    equipSliceIcon.mainTexture = tex_;
                }
            )
        );

        // 更新持有數量
        var materialCost = TeldatiaModuleManager.dataModule.equipService.GetEquipEvolveMaterialCost(0);
        // The held count is prefixed with one NGUI color tag when it is below the cost and with
        // another otherwise. Example: 3 held against a cost of 5 gives the first tag followed by
        // 3[321400]/[006C09]5[-].
        if (materialCost > equipSliceItem_.amount)
        {           
            amount.text = "[FF0000]";
        }
        else
        {
            amount.text = "[321400]";
        }
        amount.text += equipSliceItem_.amount + "[321400]/[006C09]" + materialCost + "[-]";

        // 更新
        ViewManager.Inst.StartCoroutine(
            TeldatiaModuleManager.assetModule.LoadAsset<Texture2D>(
                equipData.spriteName, 
                (tex_) =>
                {             
                    equipIcon.mainTexture = tex_;
                }
            )
        );

        // 更新能力值数据
        var abilities = new Dictionary<int, int>();
        // Each stat above zero is keyed by its ability type number, and GetPartnerAbilityTypeName
        // turns that number into the label text below.
        if (equipData.physicalAtk > 0)
        {
            abilities.Add(1, equipData.physicalAtk);
        }

        if (equipData.magicAtk > 0)
        {
            abilities.Add(2, equipData.magicAtk);
        }

        if (equipData.physicalDef > 0)
        {
            abilities.Add(3, equipData.physicalDef);
        }

        if (equipData.magicDef > 0)
        {
            abilities.Add(4, equipData.magicDef);
        }

        if (equipData.cri > 0)
        {
            abilities.Add(5, equipData.cri);
        }

        if (equipData.atkSpeed > 0)
        {
            abilities.Add(6, equipData.atkSpeed);
        }

        if (equipData.hit > 0)
        {
            abilities.Add(7, equipData.hit);
        }

        if (equipData.dodge > 0)
        {
            abilities.Add(8, equipData.dodge);
        }

        if (equipData.hp > 0)
        {
            abilities.Add(9, equipData.hp);
        }

        if (equipData.spMax > 0)
        {
            abilities.Add(10, equipData.spMax);
        }

        if (equipData.moveSpeed > 0)
        {
            abilities.Add(11, equipData.moveSpeed);
        }

        if (equipData.resistant > 0)
        {
            abilities.Add(12, equipData.resistant);
        }

        int findCollIndex = 0;
        foreach (var item in abilities)
        {
            // Only three label slots are filled. A fourth stat logs the equipment id and ends the
            // loop, so any further stats are not displayed.
            if (findCollIndex >= 3)
            {
                TeldatiaDebug.Log("檢查到裝備能力種類超過三種，請檢查表格 : " + equipData.id);
                break;
            }
            abilityTypeNames[findCollIndex].gameObject.SetActive(true);
            abilityTypeNames[findCollIndex].text = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(item.Key);
            abilityValues[findCollIndex].text = item.Value.ToString();

            ++findCollIndex;
        }
        // Slots left over from an earlier fragment are blanked and their name labels hidden, so no
        // stale stats remain. The grid is then repositioned around the visible entries.
        for (int i = findCollIndex; i < abilityTypeNames.Count; i++)
        {
            abilityTypeNames[i].text = string.Empty;
            abilityValues[i].text = string.Empty;
        }
        for (int i = findCollIndex; i < abilityTypeNames.Count; i++)
        {            
            abilityTypeNames[i].gameObject.SetActive(false);
        }
        abilityGrid.Reposition();

        // Only the first suit entry's group is shown; a null or empty suit array clears the suit
        // panel.
        if (equipData.suit != null && equipData.suit.Length > 0)
        {
            suitInfo.UpdateSuitInfo(null, equipData.suit[0].group);
        }
        else
        {
            suitInfo.ClearSuitInfo();
        }

        Open();

        // After Open, the scroll view is moved back to its start, and its panel is placed one
        // depth above this view so the clipped content draws above it.
        this.scrollView.panel.clipOffset = Vector2.zero;
        this.scrollView.transform.localPosition = Vector3.zero;
        this.scrollView.panel.depth = this.panel.depth + 1;
    }





    /// <summary>
    /// 清除合成裝備資訊
    /// </summary>
    public void ClearCompositeEquipInfo()
    {
        equipName.text = string.Empty;

        equipSliceIcon.mainTexture = null;

        amount.text = null;

        equipIcon.mainTexture = null;

        for(int i = 0; i < abilityTypeNames.Count; i++)
        {
            abilityTypeNames[i].text = string.Empty;
        }

        for (int i = 0; i < abilityValues.Count; i++)
        {
            abilityValues[i].text = string.Empty;
        }

        suitInfo.ClearSuitInfo();

        this.gameObject.SetActive(false);
    }





    private void OnCloseButtonCLickedToDo()
    {
        ClearCompositeEquipInfo();
        base.OnClose();
    }





    private void OnCompositeButtonClickedToDo()
    {
        // The cost is checked locally before sending, so a player without enough fragments gets
        // the material source hint window instead of a server request.
        var compositeEquipSliceCost = TeldatiaModuleManager.dataModule.equipService.GetEquipEvolveMaterialCost(0);

        if (sliceItem.amount < compositeEquipSliceCost)
        {
            GetEquipMaterialHintWindow.OpenByResources(sliceItem.detail, GetEquipMaterialHintWindow.HINT_TITLE_TYPE.GetHint);
            return;
        }

        // Switching buttons and title bar colliders are turned off so the player cannot leave or
        // tap again while the request and animation run. WaitCompositeAnimation, or an error
        // reply, turns them back on.
        for (int i = 0; i < needSwitchButtons.Count; i++)
        {
            if (needSwitchButtons[i] != null)
            {
                needSwitchButtons[i].isEnabled = false;
            }
        }

        for (int i = 0; i < titleBarColliders.Count; i++)
        {
            if (titleBarColliders[i] != null)
            {
                titleBarColliders[i].enabled = false;
            }
        }

        Packet.MixEquipmentPacket packet = new Packet.MixEquipmentPacket();
        var equipData = TeldatiaModuleManager.dataModule.equipService.GetEquipDataBySliceID(sliceItem.itemId);
        // The request names the target equipment id found from the fragment's item id, not the
        // fragment itself.
        packet.equipmentId = equipData.id;
        View.SendPacketToServer<Packet.MixEquipmentPacketRes>(packet, this.OnReceiveMixEquipmentPacketToDo, true);
    }






    /// <summary>
    /// 開啟道具來源視窗
    /// </summary>
    private void OnOpenItemSourceWindowButtonClickedToDo()
    {
        // Opens the same source hint as the combine button's shortage branch, for the stored
        // fragment.
        GetEquipMaterialHintWindow.OpenByResources(sliceItem.detail, GetEquipMaterialHintWindow.HINT_TITLE_TYPE.GetHint);
    }





    /// <summary>
    /// 接收伺服器合成回傳資訊後對應處理
    /// </summary>
    /// <param name="packetRes_"></param>
    private void OnReceiveMixEquipmentPacketToDo(Packet.MixEquipmentPacketRes packetRes_)
    {
        var errorCode = (Packet.Error.Code)packetRes_.errorCode;
        switch(errorCode)
        {
            // On OK, the local bag is lowered by the same cost, the fragment row is
            // refreshed, and the new item is marked new before it is added.
            case Packet.Error.Code.OK:
                var compositeEquipSliceCost = TeldatiaModuleManager.dataModule.equipService.GetEquipEvolveMaterialCost(0);
                TeldatiaModuleManager.dataModule.bagService.DecreaseItemAmount(sliceItem.id, compositeEquipSliceCost);

                equipSliceListController.UpdateSpecificEquipSliceUI(sliceItem.itemId);

                packetRes_.equipment.IsNew = true;
                TeldatiaModuleManager.dataModule.equipService.AddNewEquipment(packetRes_.equipment);

                // Unlocking is left to WaitCompositeAnimation, so the controls stay locked until
                // the animation ends.
                StartCoroutine(WaitCompositeAnimation(packetRes_.equipment.sid));
                break;

            // Any other code turns the switching buttons and title bar colliders back on.
            default:
                for (int i = 0; i < needSwitchButtons.Count; i++)
                {
                    if (needSwitchButtons[i] != null)
                    {
                        needSwitchButtons[i].isEnabled = true;
                    }
                }

                for (int i = 0; i < titleBarColliders.Count; i++)
                {
                    if (titleBarColliders[i] != null)
                    {
                        titleBarColliders[i].enabled = true;
                    }
                }
                break;
        }
    }






    private IEnumerator WaitCompositeAnimation(int equipmentSid_)
    {
        TeldatiaModuleManager.audioMoule.PlaySE("se_equip_06");
        compositeAnimator.gameObject.SetActive(true);
        compositeAnimator.Play(0);
        // The wait uses the first clip in the controller, so the clip order there decides how long
        // the controls stay locked.
        yield return new WaitForSeconds(compositeAnimator.runtimeAnimatorController.animationClips[0].length); 

        compositeAnimator.gameObject.SetActive(false);

        for (int i = 0; i < needSwitchButtons.Count; i++)
        {
            if(needSwitchButtons[i] != null)
            {
                needSwitchButtons[i].isEnabled = true;
            }
        }

        for (int i = 0; i < titleBarColliders.Count; i++)
        {
            if (titleBarColliders[i] != null)
            {
                titleBarColliders[i].enabled = true;
            }
        }

        // The new equipment is opened by its server sid only after the animation has ended and the
        // controls are unlocked.
        equipSliceListController.OpenSpecificEquip(equipmentSid_);

        yield break;
    }
}
