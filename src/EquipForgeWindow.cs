/*
 * Runs the equipment forging window. Opening it with an equipment record fills the window from the
 * table entry for `equipId`: name, icon, job, forge levels, abilities before and after forging,
 * three material slots, cost and the clover section. Clover taps move `curUseCloverTimes` up or
 * down. Every `cloverCostDatas` row up to that count adds to both the extra success rate and the
 * clover spent, and the slider animates toward that count divided by the VIP allowance. The forge
 * button checks level, materials and money locally, then sends the equipment sid and clover count.
 * The reply deducts clover, materials and money, then either refreshes in place or switches
 * `equipId` to the forged item and refreshes after the animation. Closing clears the window,
 * queues the wearer for sync and refreshes the owning info panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 裝備鍛造Window
/// </summary>
public class EquipForgeWindow : FrontView
{
    /// <summary>
    /// Single shared window. `OpenByResource` sets it once the window has loaded, and `OnDestroy`
    /// sets it back to null so the next open loads a new one.
    /// </summary>
    public static EquipForgeWindow inst { get; private set; }

    [SerializeField]
    private UIButton closeButton;
    [SerializeField]
    private UILabel equipName = null;
    [SerializeField]
    private UISprite jobIcon;
    [SerializeField]
    private UITexture equipIcon = null;
    [SerializeField]
    private UILabel forgeLevel = null;
    [SerializeField]
    private UILabel nextForgeLevel = null;
    [SerializeField]
    private Animator forgeAnimator;         // 鍛造動畫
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
    private UILabel reqPlayerLv = null;
    [SerializeField]
    private List<SingleEquipMaterial> materials = new List<SingleEquipMaterial>();
    /// <summary>
    /// Counts table rows in use, starting from times 1. `ClearContent`, an empty forging table and
    /// every forge reply reset it to zero, so a clover choice never carries over to the next tier.
    /// </summary>
    private int curUseCloverTimes;                      // 當前使用幸運草鞏固率的次數
    /// <summary>
    /// Loaded the first time `UpdateClover` finds it null or empty. After that, every row whose
    /// times is at most `curUseCloverTimes` counts toward both the added rate and the clover total.
    /// </summary>
    private CloverCostData[] cloverCostDatas;           // 幸運草消費需求表（次數消費、提升的機率百分比）
    [SerializeField]
    private UILabel curProbability = null;              // 當前能提升裝備鍛造成功率的文字
    [SerializeField]
    private UIButton increaseCloverButton = null;
    [SerializeField]
    private UIButton decreaseCloverButton = null;
    [SerializeField]
    private UILabel nextCloverAmount = null;            // 下次幸運草的需求量
    [SerializeField]
    private UISlider cloverTimesSlider = null;                  // 幸運草使用次數最大可使用次數滑動條
    [SerializeField]
    private UILabel forgeCost = null;
    [SerializeField]
    private UIButton forgeButton;
    [SerializeField]
    private EquipFunctionInfoBase equipFunctionInfoBase;
    /// <summary>
    /// Every Update method re-reads the table entry through `equipment.equipId`, so changing
    /// `equipId` after a successful forge moves the whole window to the next tier.
    /// </summary>
    private Packet.Equipment equipment;                 // UIInfo的裝備資訊
    private string starShineSpriteName = string.Empty;
    private string starDarkSpriteName = string.Empty;
    private string upHintSpriteName = string.Empty;
    private string downHintSpriteName = string.Empty;
    /// <summary>
    /// Color tag put in front of the cost text when the player has enough money.
    /// </summary>
    private string colorCode = "FFFFFF";

    /// <summary>
    /// Binds the four buttons once. Their enabled state is toggled later by `UpdateForgeInfo` and
    /// `UpdateSlider`.
    /// </summary>
    private void Start()
    {
        EventDelegate.Set(closeButton.onClick, OnCloseButtonClickedToDo);
        EventDelegate.Set(increaseCloverButton.onClick, OnUseCloverButtonClickedToDo);
        EventDelegate.Set(decreaseCloverButton.onClick, OnUnuseCloverButtonClickedToDo);
        EventDelegate.Set(forgeButton.onClick, OnForgeButtonClickedToDo);
    }

    /// <summary>
    /// The first call loads the window asynchronously and caches it in `inst` before filling it.
    /// Later calls fill the cached window straight away.
    /// </summary>
    public static void OpenByResource(Transform parent_, Vector3 pos_, Packet.Equipment equipment_)
    {
        if (inst == null)
        {
            GetFrontView<EquipForgeWindow>(window =>
            {
                inst = window;
                inst.OpenByScene(parent_, pos_, equipment_);
            });
            return;
        }
        inst.OpenByScene(parent_, pos_, equipment_);
    }

    /// <summary>
    /// `equipment` must be assigned before the Update calls, because each of them looks up the
    /// table entry from `equipment.equipId`. `curUseCloverTimes` is not reset here, so the value
    /// left by `ClearContent` or the last forge reply carries into `UpdateClover`.
    /// </summary>
    public void OpenByScene(Transform parent_, Vector3 pos_, Packet.Equipment equipment_)
    {
        Open(parent_, pos_);
        equipment = equipment_;
        UpdateBaseInfo();
        UpdateForgeInfo();
        UpdateAbility();
        UpdateForgeMaterial();
        UpdateForgeCost();
        UpdateClover();
    }

    /// <summary>
    /// 關閉裝備鍛造UI
    /// </summary>
    public void CloseForgrUI()
    {
        // Only clears the displayed fields. Unlike `OnCloseButtonClickedToDo`, it does not sync
        // the wearer, refresh the info panel or call `OnClose`.
        ClearContent();
    }

    /// <summary>
    /// 更新UI裡面基本顯示的資訊（icon、職業）
    /// </summary>
    private void UpdateBaseInfo()
    {
        // The icon texture comes from a coroutine, so `equipIcon` keeps its previous texture (null
        // after `ClearContent`) until the load callback assigns the new one.
        ItemData equipData = TeldatiaModuleManager.dataModule.equipService.GetEquipData(equipment.equipId);

        // 裝備icon
        StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<Texture2D>(equipData.spriteName, (tex_) =>
        {
            equipIcon.mainTexture = tex_;
        }));

        // 職業
        JobData job = TeldatiaModuleManager.dataModule.equipService.GetJobDataByID(equipData.lockType);
        // When no job matches `lockType`, `jobIcon` keeps whatever sprite it already showed.
        if (job != null)
        {
            TeldatiaModuleManager.guiModule.ChangeSprite(jobIcon, job.iconAtlas, job.icon);
        }
    }

    /// <summary>
    /// 更新鍛造相關資訊UI
    /// </summary>
    public void UpdateForgeInfo()
    {
        ItemData equipData = TeldatiaModuleManager.dataModule.equipService.GetEquipData(equipment.equipId);
        equipName.text = equipData.name;

        // 裝備等級，-1來表示沒有值
        if(equipData.suffix == "-1")
        {
            forgeLevel.text = string.Empty;
        }
        else
        {
            forgeLevel.text = equipData.suffix;
        }
        // Reaching the last tier closes the window through the close handler, which also clears it
        // and refreshes the info panel.
        if (equipData.forgingEquip == null)
        {
            // 沒有下一階鍛造內容時關閉鍛造UI
            OnCloseButtonClickedToDo();
        }
        else
        {
            // The tier's required level is compared with the `MAX_KNIGHT_LEVEL` parameter. For
            // example, with a maximum of 60, a tier that needs 61 closes the window even though a
            // next tier exists.
            if (equipData.forgingLevel > Convert.ToInt32(ParameterData.Find(ParameterEnum.MAX_KNIGHT_LEVEL)))
            {
                OnCloseButtonClickedToDo();
                return;
            }
            // Re-enabled on every refresh. `UpdateSlider` disables the clover buttons while it
            // animates and enables them again when it finishes.
            forgeButton.isEnabled = true;
            increaseCloverButton.isEnabled = true;
            decreaseCloverButton.isEnabled = true;
            
            // 鍛造需求等級需求
            if (TeldatiaModuleManager.dataModule.playerService.Level >= equipData.forgingLevel)
            {
                reqPlayerLv.text = "[075D00]";
            }
            else
            {
                reqPlayerLv.text = "[FF0000]";               
            }
            reqPlayerLv.text += equipData.forgingLevel;

            // 鍛造之後的裝備等級
            if(equipData.forgingEquip.suffix == "-1")
            {
                nextForgeLevel.text = string.Empty;
            }
            else
            {
                nextForgeLevel.text = equipData.forgingEquip.suffix;
            }
        }
    }

    /// <summary>
    /// 更新裝備相關能力
    /// </summary>
    private void UpdateAbility()
    {
        ItemData equipData = TeldatiaModuleManager.dataModule.equipService.GetEquipData(equipment.equipId);
        // 基本值
        int curMaxCount = 0;
        Dictionary<int, int> currentDic = TeldatiaModuleManager.dataModule.equipService.GetEquipAvailableAbilityDic(equipData, equipment.starRank);
        // Fills at most two current-ability rows, in dictionary order. A third key logs a table
        // warning and stops the loop, so the current name and value lists need at least two
        // entries.
        foreach (int key in currentDic.Keys)
        {
            if(curMaxCount >= 2)
            {
                TeldatiaDebug.Log("裝備能力大於兩個，請檢查表格!!! 裝備ID : " + equipData.id);
                break;
            }
            currentAbilityName[curMaxCount].text = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(key);
            currentAbilityValue[curMaxCount].text = currentDic[key].ToString();
            curMaxCount++;
        }

        // 升階後的值
        if (equipData.forgingEquip != null)
        {
            int maxCount = 0;
            // The next tier is evaluated with the same `starRank` as the current item, so the
            // comparison shows only the change that forging makes.
            Dictionary<int, int> nextDic = TeldatiaModuleManager.dataModule.equipService.GetEquipAvailableAbilityDic(equipData.forgingEquip, equipment.starRank);
            foreach (int key in nextDic.Keys)
            {
                if (maxCount >= 2)
                {
                    TeldatiaDebug.Log("裝備能力大於兩個，請檢查表格!!! 裝備ID : " + equipData.forgingEquip.id);
                    break;
                }
                nextAbilityName[maxCount].text = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilityTypeName(key);
                nextAbilityValue[maxCount].text = nextDic[key].ToString();
                // Picks the hint for each row: the up sprite when the stat is new or higher, none
                // when it is equal, the down sprite when it is lower. For example, 120 now and 150
                // next shows the up sprite; 150 and 150 clears the sprite.
                if (currentDic.ContainsKey(key))
                {
                    if (nextDic[key] > currentDic[key])
                    {
                        nextAbilityChangeHint[maxCount].spriteName = upHintSpriteName;
                    }
                    else if(nextDic[key] == currentDic[key])
                    {
                        nextAbilityChangeHint[maxCount].spriteName = string.Empty;
                    }
                    else
                    {
                        nextAbilityChangeHint[maxCount].spriteName = downHintSpriteName;
                    }
                }
                else
                {
                    nextAbilityChangeHint[maxCount].spriteName = upHintSpriteName;
                }
                maxCount++;
            }
        }
        else
        {
            // With no next tier, every next-ability row and hint is blanked.
            for (int i = 0; i < nextAbilityName.Count; i++)
            {
                nextAbilityName[i].text = string.Empty;
            }
            for (int i = 0; i < nextAbilityValue.Count; i++)
            {
                nextAbilityValue[i].text = string.Empty;
            }
            for (int i = 0; i < nextAbilityChangeHint.Count; i++)
            {
                nextAbilityChangeHint[i].spriteName = string.Empty;
            }
        }
    }

    /// <summary>
    /// 檢查裝備抽象化後能力值(舊)
    /// </summary>
    private void CheckAbility(ItemData equipData_, ref Dictionary<int, int> dic_)
    {
        if (equipData_.physicalAtk > 0)
            dic_.Add(1, equipData_.physicalAtk);
        if (equipData_.magicAtk > 0)
            dic_.Add(2, equipData_.magicAtk);
        if (equipData_.physicalDef > 0)
            dic_.Add(3, equipData_.physicalDef);
        if (equipData_.magicDef > 0)
            dic_.Add(4, equipData_.magicDef);
        if (equipData_.cri > 0)
            dic_.Add(5, equipData_.cri);
        if (equipData_.atkSpeed > 0)
            dic_.Add(6, equipData_.atkSpeed);
        if (equipData_.hit > 0)
            dic_.Add(7, equipData_.hit);
        if (equipData_.dodge > 0)
            dic_.Add(8, equipData_.dodge);
        if (equipData_.hp > 0)
            dic_.Add(9, equipData_.hp);
        if (equipData_.spMax > 0)
            dic_.Add(10, equipData_.spMax);
        if (equipData_.moveSpeed > 0)
            dic_.Add(11, equipData_.moveSpeed);
        if (equipData_.resistant > 0)
            dic_.Add(12, equipData_.resistant);
    }

    /// <summary>
    /// 更新鍛造需求材料
    /// </summary>
    private void UpdateForgeMaterial()
    {
        ItemData equipData = TeldatiaModuleManager.dataModule.equipService.GetEquipData(equipment.equipId);
        // 沒有鍛造需求表
        if (equipData.forgingId == null)
        {
            for (int i = 0; i < materials.Count; i++)
            {
                materials[i].ClearItem();
            }
            return;
        }
        
        // 需求材料
        if (equipData.forgingId.forgingMaterials1 != null)
        {
            materials[0].SetItem(equipData.forgingId.forgingMaterials1, equipData.forgingId.forgingAmount1);
        }
        else
        {
            materials[0].ClearItem();
        }
        if (equipData.forgingId.forgingMaterials2 != null)
        {
            materials[1].SetItem(equipData.forgingId.forgingMaterials2, equipData.forgingId.forgingAmount2);
        }
        else 
        {
            materials[1].ClearItem();
        }
        if (equipData.forgingId.forgingMaterials3 != null)
        {
            materials[2].SetItem(equipData.forgingId.forgingMaterials3, equipData.forgingId.forgingAmount3);
        }
        else 
        {
            materials[2].ClearItem();
        }
    }

    /// <summary>
    /// 更新鍛造需求費用
    /// </summary>
    private void UpdateForgeCost()
    {
        ItemData equipData = TeldatiaModuleManager.dataModule.equipService.GetEquipData(equipment.equipId);
        if (equipData.forgingId != null)
        {
            // The warning tag appears only when money is strictly below the cost. Equal amounts,
            // such as 500 money against a cost of 500, use `colorCode`.
            if (TeldatiaModuleManager.dataModule.playerService.Money < equipData.forgingId.forgingCost)
            {
                forgeCost.text = "[FF0000]";
            }
            else
            {
                forgeCost.text = "[" + colorCode + "]";
            }
            forgeCost.text += equipData.forgingId.forgingCost.ToString();
        }
        else
        {
            forgeCost.text = string.Empty;
        }
    }

    /// <summary>
    /// 更新關鍵區域（選擇幸運草次數區域）
    /// </summary>
    private void UpdateClover()
    {
        // 沒資料時
        if (cloverCostDatas == null || cloverCostDatas.Length <= 0)
        {
            cloverCostDatas = TeldatiaModuleManager.dataModule.LoadSourceData<CloverCostData>();
        }
        ItemData equipData = TeldatiaModuleManager.dataModule.equipService.GetEquipData(equipment.equipId);
        // Without a forging table, the clover section is blanked and the count reset to zero.
        if (equipData == null || equipData.forgingId == null)
        {
            curProbability.text = string.Empty;
            nextCloverAmount.text = string.Empty;
            curUseCloverTimes = 0;
            cloverTimesSlider.value = 0;
            return;
        }

        // 當前成功機率 
        int curSuccessRate = equipData.forgingId.forgingSuccessRate;
        int totalAddSuccessRate = GetTotalAddProbability();
        // The base rate plus the clover bonus, capped at 100. For example, a base of 70 with rows
        // adding 10 and 15 shows 95%; one more row adding 10 shows 100%.
        int totalSuccessRate = curSuccessRate + totalAddSuccessRate;
        if(totalSuccessRate > 100)
        {
            totalSuccessRate = 100;
        }
        curProbability.text = totalSuccessRate + "%";

        // 次數需求的幸運草顯示（有消費百分之百時顯示為“-”）
        int targetTimes = curUseCloverTimes;
        targetTimes++;
        CloverCostData data = cloverCostDatas.FirstOrDefault(x => x.times == targetTimes);
        // If no row exists for the next count, the label shows "-" and the method ends here.
        if (data == null)
        {
            nextCloverAmount.text = "-";
            return;
        }
        else
        {
            nextCloverAmount.text = data.cost.ToString();
        }

        // 次數達到上限
        int totalCanUseTimes = TeldatiaModuleManager.dataModule.playerService.vipData.fourLeafCloverCount;
        if (curUseCloverTimes >= totalCanUseTimes)
        {
            nextCloverAmount.text = "-";
        }

        // 成功率已經滿了
        if(totalSuccessRate >= 100)
        {
            nextCloverAmount.text = "-";
        }

        // Slider數值更新
        ViewManager.Inst.StartCoroutine(UpdateSlider());
    }

    /// <summary>
    /// 更新幸運草使用次數滑動條
    /// </summary>
    private IEnumerator UpdateSlider()
    {
        // The clover buttons stay disabled while the slider moves, so taps during the animation
        // are ignored.
        increaseCloverButton.isEnabled = false;
        decreaseCloverButton.isEnabled = false;
        float curSliderValue = cloverTimesSlider.value;
        int canUseTimes = TeldatiaModuleManager.dataModule.playerService.vipData.fourLeafCloverCount;
        // The target is the used count over the VIP allowance; for example, 3 of 5 gives 0.6.
        float targetValue = Convert.ToSingle(curUseCloverTimes) / Convert.ToSingle(canUseTimes);
        // 分十次累加
        float addValue = (targetValue - curSliderValue) / 10;
        while (Mathf.Abs(targetValue - cloverTimesSlider.value) > Mathf.Abs(addValue))
        {
            cloverTimesSlider.value += addValue;
            yield return new WaitForSeconds(0.02f);
        }
        cloverTimesSlider.value = targetValue;
        increaseCloverButton.isEnabled = true;
        decreaseCloverButton.isEnabled = true;
    }

    /// <summary>
    /// 取得當前需要幸運草消費金額
    /// </summary>
    private int GetTotalUsedCloverAmount()
    {
        // Adds the cost of every row whose times is at most the current count, not just the latest
        // row. For example, rows costing 1, 2 and 3 with 2 in use give 3. The rows do not need to
        // be sorted.
        int totalCost = 0;
        for (int i = 0; i < cloverCostDatas.Length; i++)
        {
            if (cloverCostDatas[i].times <= curUseCloverTimes)
            {
                totalCost += cloverCostDatas[i].cost;
            }
        }
        return totalCost;
    }

    /// <summary>
    /// 取得當前增加的成功率百分比
    /// </summary>
    private int GetTotalAddProbability()
    {
        // Uses the same row selection as `GetTotalUsedCloverAmount` but adds `additionalPercent`.
        // With zero uses and rows numbered from 1, it returns 0.
        int totalAddPercent = 0;
        for (int i = 0; i < cloverCostDatas.Length; i++)
        {
            if (cloverCostDatas[i].times <= curUseCloverTimes)
            {
                totalAddPercent += cloverCostDatas[i].additionalPercent;
            }
        }
        return totalAddPercent;
    }

    /// <summary>
    /// 清除裝備資訊後第一次開啟裝備鍛造，會帶入空資料
    /// </summary>
    private void ClearContent()
    {
        // Resets the text, icon, next-ability rows, animator object and clover count. The
        // current-ability rows, material slots and forge-level labels keep their values until the
        // next `OpenByScene` refreshes them.
        equipName.text = string.Empty;
        equipIcon.mainTexture = null;
        for (int i = 0; i < nextAbilityName.Count; i++)
        {
            nextAbilityName[i].text = string.Empty;
        }
        for (int i= 0; i < nextAbilityValue.Count; i++)
        {
            nextAbilityValue[i].text = string.Empty;
        }
        for (int i = 0; i < nextAbilityChangeHint.Count; i++)
        {
            nextAbilityChangeHint[i].spriteName = string.Empty;
        }
        forgeAnimator.gameObject.SetActive(false);
        reqPlayerLv.text = string.Empty;
        forgeCost.text = string.Empty;
        curProbability.text = string.Empty;
        nextCloverAmount.text = string.Empty;
        curUseCloverTimes = 0;
        cloverTimesSlider.value = 0;
    }

    /// <summary>
    /// 控制按鈕Enable
    /// </summary>
    private void SwitchButton(bool isOpen_)
    {
        closeButton.isEnabled = isOpen_;
        for (int i = 0; i < materials.Count; i++)
        {
            materials[i].SwitchButton(isOpen_);
        }
        increaseCloverButton.isEnabled = isOpen_;
        decreaseCloverButton.isEnabled = isOpen_;
        forgeButton.isEnabled = isOpen_;
    }

    #region EventListeners
    private void OnForgeButtonClickedToDo()
    {
        // 獲取當前裝備需求表
        ItemData equipData = TeldatiaModuleManager.dataModule.equipService.GetEquipData(equipment.equipId);
        // Checks run in this order: a next tier exists, player level, each material, then money.
        // The first failure shows its own window and stops, so each tap produces at most one hint.
        if(equipData.forgingEquip == null)
        {
            return;
        }
        // 沒升到足夠等級時
        if (equipData.forgingLevel > TeldatiaModuleManager.dataModule.playerService.Level)
        {
            string hintTitle = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.EQUIP_FORGE_HINT_TITLE, new object[] { });
            string hintContent = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.EQUIP_FORGE_TOP_HINT_MESSAGE, new object[] { });
            NewMessageWindow.SubtitleSingleButton(hintTitle, hintContent, string.Format("需求騎士團等級：{0}", equipData.forgingLevel));
            return;
        }
        // 沒素材時
        if (equipData.forgingId != null)
        {
            if(equipData.forgingId.forgingMaterials1 != null)
            {
                Packet.Pack pack1 = TeldatiaModuleManager.dataModule.bagService.FindByItemId(equipData.forgingId.forgingMaterials1.id);
                if(pack1.amount < equipData.forgingId.forgingAmount1)
                {
                    // `UpdateForgeMaterial` is passed to the hint window so the material slots can
                    // be refreshed from there.
                    GetEquipMaterialHintWindow.OpenByResources(equipData.forgingId.forgingMaterials1, GetEquipMaterialHintWindow.HINT_TITLE_TYPE.GetHint, null, null, UpdateForgeMaterial);
                    return;
                }              
            }
            if (equipData.forgingId.forgingMaterials2 != null)
            {
                Packet.Pack pack2 = TeldatiaModuleManager.dataModule.bagService.FindByItemId(equipData.forgingId.forgingMaterials2.id);
                if (pack2.amount < equipData.forgingId.forgingAmount2)
                {
                    GetEquipMaterialHintWindow.OpenByResources(equipData.forgingId.forgingMaterials2, GetEquipMaterialHintWindow.HINT_TITLE_TYPE.GetHint, null, null, UpdateForgeMaterial);
                    return;
                }
            }
            if (equipData.forgingId.forgingMaterials3 != null)
            {
                Packet.Pack pack3 = TeldatiaModuleManager.dataModule.bagService.FindByItemId(equipData.forgingId.forgingMaterials3.id);
                if (pack3.amount < equipData.forgingId.forgingAmount3)
                {
                    GetEquipMaterialHintWindow.OpenByResources(equipData.forgingId.forgingMaterials3, GetEquipMaterialHintWindow.HINT_TITLE_TYPE.GetHint, null, null, UpdateForgeMaterial);
                    return;
                }
            }
            // A money shortage opens the guide window listing three other systems.
            if (TeldatiaModuleManager.dataModule.playerService.Money < equipData.forgingId.forgingCost)
            {
                GuideWindow.OpenByResources(string.Empty, TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.MESSAGE_NOT_ENOUGH_MONEY_CONTENT, new object[0]),
                    new List<SystemIdEnum> { SystemIdEnum.MONEY_WINDOW, SystemIdEnum.DAILY_MISSION, SystemIdEnum.ANGEL_EYE });
                return;
            }
        }
        // Only the equipment sid and the clover count are sent. The server decides the outcome,
        // and costs are deducted locally in the reply handler.
        Packet.ForgeEquipmentPacket sendPacket = new Packet.ForgeEquipmentPacket();
        sendPacket.equipmentSid = equipment.sid;
        sendPacket.probabilityUpTimes = curUseCloverTimes;
        View.SendPacketToServer<Packet.ForgeEquipmentPacketRes>(sendPacket, OnReceiveForgeEquipPacketResToDo);
    }

    private void OnReceiveForgeEquipPacketResToDo(Packet.ForgeEquipmentPacketRes packetRes_)
    {
        // Codes 0 and 1 both charge the player: the local clover, material and money values are
        // reduced before the outcome is handled. Any other code leaves everything unchanged.
        switch (packetRes_.errorCode)
        {
            case 0:
            case 1:
                // The clover total is computed from `curUseCloverTimes` before it is reset further
                // down, so this line must stay ahead of the reset.
                TeldatiaModuleManager.dataModule.playerService.Clover -= GetTotalUsedCloverAmount();
                ItemData equipData = TeldatiaModuleManager.dataModule.equipService.GetEquipData(equipment.equipId);
                // 扣除鍛造道具
                if (equipData.forgingId != null)
                {
                    if (equipData.forgingId.forgingMaterials1 != null)
                    {
                        Packet.Pack pack1 = TeldatiaModuleManager.dataModule.bagService.FindByItemId(equipData.forgingId.forgingMaterials1.id);
                        TeldatiaModuleManager.dataModule.bagService.DecreaseItemAmount(pack1.id, equipData.forgingId.forgingAmount1);
                    }
                    if (equipData.forgingId.forgingMaterials2 != null)
                    {
                        Packet.Pack pack2 = TeldatiaModuleManager.dataModule.bagService.FindByItemId(equipData.forgingId.forgingMaterials2.id);
                        TeldatiaModuleManager.dataModule.bagService.DecreaseItemAmount(pack2.id, equipData.forgingId.forgingAmount2);
                    }
                    if (equipData.forgingId.forgingMaterials3 != null)
                    {
                        Packet.Pack pack3 = TeldatiaModuleManager.dataModule.bagService.FindByItemId(equipData.forgingId.forgingMaterials3.id);
                        TeldatiaModuleManager.dataModule.bagService.DecreaseItemAmount(pack3.id, equipData.forgingId.forgingAmount3);
                    }
                    TeldatiaModuleManager.dataModule.playerService.Money -= equipData.forgingId.forgingCost;
                }

                // Code 0 shows a message and refreshes for the same equipment, resetting the
                // clover count to zero before `UpdateClover`.
                if (packetRes_.errorCode == 0)
                {
                    // 失敗時彈出訊息
                    string hintTitle = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.EQUIP_FORGE_HINT_TITLE, new object[0]);
                    string hintContent = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.EQUIP_FORGE_FAILD_MESSAGE, new object[] { });
                    NewMessageWindow.Basic(hintTitle, hintContent, false, null);

                    UpdateForgeInfo();
                    UpdateAbility();
                    UpdateForgeMaterial();
                    UpdateForgeCost();
                    curUseCloverTimes = 0;
                    UpdateClover();
                }
                else
                {
                    // 成功時更換裝備資訊
                    TeldatiaModuleManager.audioMoule.PlaySE("se_equip_02");
                    // Switching `equipId` to the forged item makes every later lookup, including
                    // those in `WaitForgeAnimation`, describe the new tier.
                    equipment.equipId = equipData.forgingEquip.id;
                    StartCoroutine(WaitForgeAnimation());
                }
                break;
            default:
                break;
        }
    }

    private IEnumerator WaitForgeAnimation()
    {
        ItemData equipData = TeldatiaModuleManager.dataModule.equipService.GetEquipData(equipment.equipId);
        forgeAnimator.gameObject.SetActive(true);
        forgeAnimator.Play(0);
        // Waits until 0.2 seconds before the first clip ends, refreshes everything while the
        // animation still covers the window, then waits the last 0.2 seconds and hides the
        // animator. For example, a 1.5 second clip refreshes at 1.3 seconds.
        yield return new WaitForSeconds(forgeAnimator.runtimeAnimatorController.animationClips[0].length - 0.2f);
        // The info panel's ability check runs before the forge window refreshes.
        equipFunctionInfoBase.CheckShowAbilityUpgradeAnimation();
        UpdateForgeInfo();
        UpdateAbility();
        UpdateForgeMaterial();
        UpdateForgeCost();
        curUseCloverTimes = 0;
        UpdateClover();
        yield return new WaitForSeconds(0.2f);
        forgeAnimator.gameObject.SetActive(false);
    }

    private void OnUseCloverButtonClickedToDo()
    {
        ItemData equipData = TeldatiaModuleManager.dataModule.equipService.GetEquipData(equipment.equipId);
        
        // 當前幸運草已滿時
        if (equipData != null && equipData.forgingId != null && equipData.forgingId.forgingSuccessRate + GetTotalAddProbability() >= 100)
        {
            FloatingMessage.OpenByResources(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.EQUIP_FULL_OF_FORGE_PROBABILITY, new object[0]));
            return;
        }
        int nextCloverAmountInt = 0;
        int targetTimes = curUseCloverTimes;
        targetTimes++;
        CloverCostData data = cloverCostDatas.FirstOrDefault(x => x.times == targetTimes);
        if (data == null)
        {
            return;
        }
        else
        {
            nextCloverAmountInt = data.cost;
        }

        // 當前幸運草不足時彈跳視窗
        if (TeldatiaModuleManager.dataModule.playerService.Clover < GetTotalUsedCloverAmount() + nextCloverAmountInt)
        {
            ItemData cloverData1 = TeldatiaModuleManager.dataModule.bagService.GetItemDataById(ParameterData.Find(ParameterEnum.TICKET_ID_CLOVER));
            GetEquipMaterialHintWindow.OpenByResources(cloverData1, GetEquipMaterialHintWindow.HINT_TITLE_TYPE.GetHint, null, null, null);
            return;
        }
        // 超過可使用幸運草上限
        int Total_Could_Use_Times = TeldatiaModuleManager.dataModule.playerService.vipData.fourLeafCloverCount;
        if (curUseCloverTimes >= Total_Could_Use_Times)
        {
            FloatingMessage.OpenByResources(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.EQUIP_FULLY_CLOVER_USE_TIMES, new object[0]));
            return;
        }

        TeldatiaModuleManager.audioMoule.PlaySE("se_4clover_01");
        curUseCloverTimes++;
        UpdateClover();
    }

    private void OnUnuseCloverButtonClickedToDo()
    {
        // 已無可解除的次數時
        if (curUseCloverTimes <= 0)
        {
            return;
        }
        TeldatiaModuleManager.audioMoule.PlaySE("se_4clover_02");
        curUseCloverTimes--;
        UpdateClover();
    }

    private void OnCloseButtonClickedToDo()
    {
        // Clears the window first, then marks the wearing partner for sync and refreshes the info
        // panel before `OnClose`. Unworn equipment skips the sync.
        ClearContent();
        Packet.Partner curPartner = TeldatiaModuleManager.dataModule.equipService.GetEquipmentUser(equipment.sid);
        if(curPartner != null)
        {
            TeldatiaModuleManager.dataModule.partnerService.AddNeedSyncPartnerID(curPartner.id);
        }
        if(equipFunctionInfoBase != null)
        {
            equipFunctionInfoBase.UpdateContent();
        }
        OnClose();
    }
    #endregion

    public override void OnDestroy()
    {
        base.OnDestroy();
        // Clearing `inst` makes `OpenByResource` load a fresh window once this one is destroyed.
        inst = null;
    }
}
