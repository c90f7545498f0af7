/*
 * Shows an equipped item beside a candidate replacement and reports the player's choice back to
 * the caller. OpenByResource loads or reuses the single shared window. OpenByScene stores the two
 * equipment packets and the confirm callback. UpdateContent then reads them to fill both info
 * panels and the arrow hints. Each stat is scaled by the star-rank bonus of its own equipment
 * before CompareAbility sets an arrow in the next free hint slot. Confirm hands the replacement to
 * the callback without closing the window, while cancel clears the panels and closes.
 */
using UnityEngine;
using System;

public class CompareChangedEquipWindow : FrontView
{
    private Packet.Partner partner;
    private Packet.Equipment currentEquipment;
    private Packet.Equipment changedEquipment;

    [SerializeField]
    private FrontView selectWindow;                   // 選擇換裝窗口

    [SerializeField]
    private EquipInfoBase currentEquipmentInfo;       // 目前裝備顯示功能

    [SerializeField]
    private EquipInfoBase changedEquipmentInfo;       // 更換後裝備顯示功能

    [SerializeField]
    private UIPanel currentEquipInfoScrollViewPanel;  // 目前裝備ScrollView Panel

    [SerializeField]
    private UIPanel changedEquipInfoScrollViewPanel;  // 更換後裝備ScrollView Panel

    [SerializeField]
    private UISprite forgeLvChangeHint;               // 鍛造等級變化提示圖

    /// <summary>
    /// CompareAbility fills these slots in order, one for each compared stat that is not zero on
    /// both sides. The list needs at least as many entries as stats that can be compared at once,
    /// because an index past its end throws.
    /// </summary>
    [SerializeField]
    private System.Collections.Generic.List<UISprite> abilityChangeHints = new System.Collections.Generic.List<UISprite>(); // 能力值變化提示圖

    [SerializeField]
    private UIButton confirmButton;

    [SerializeField]
    private UIButton cancelButton;





    /// <summary>
    /// Replaced on every OpenByScene call and may be null, in which case the confirm button does
    /// nothing.
    /// </summary>
    private Action<Packet.Equipment> confirmFunc;





    /// <summary>
    /// OpenByResource assigns this in its load callback, and OnDestroy clears it.
    /// </summary>
    public static CompareChangedEquipWindow inst { get; private set; }

    /// <summary>
    /// 以resource打開CompareChangedEquipWindow
    /// </summary>
    public static void OpenByResource(Transform parent_, Vector3 pos_, Packet.Equipment currentEquipment_, Packet.Equipment changedEquipment_, Action<Packet.Equipment> confirmFunc_ = null)
    {
        // Reuses the one shared instance across calls. OnDestroy sets it back to null, so the next
        // call after a destroy loads a new one from its prefab.
        if (inst == null)
        {
            GetFrontView<CompareChangedEquipWindow>(window =>
            {
                inst = window;
                inst.OpenByScene(parent_, pos_, currentEquipment_, changedEquipment_, confirmFunc_);
            });
            return;
        }

        inst.OpenByScene(parent_, pos_, currentEquipment_, changedEquipment_, confirmFunc_);        
    }





    /// <summary>
    /// 以場景中模型打開CompareChangedEquipWindow
    /// </summary>
    public void OpenByScene(Transform parent_, Vector3 pos_, Packet.Equipment currentEquipment_, Packet.Equipment changedEquipment_, Action<Packet.Equipment> confirmFunc_)
    {
        // The three fields are stored after Open, but they must be set before UpdateContent, which
        // reads all of them.
        Open(parent_, pos_);

        currentEquipment = currentEquipment_;
        changedEquipment = changedEquipment_;
        confirmFunc = confirmFunc_;

        UpdateContent();
    }





    /// <summary>
    /// 更新畫面
    /// </summary>
    private void UpdateContent()
    {
        // 能力變化數值比較 - 是否顯示更高
        int findEquipPart = -1;

        // 取得changedEquipment能力值
        var changedEquipmentData = TeldatiaModuleManager.dataModule.equipService.GetEquipData(changedEquipment.equipId);
        // A missing star-rank entry falls back to the star rank 1 bonus data, so the
        // multiplications below still have a bonus row to use.
        var changedPartnerRankData = TeldatiaModuleManager.dataModule.partnerService.GetPartnerStarRankBonusData(changedEquipment.starRank);
        if (changedPartnerRankData == null)
        {
            changedPartnerRankData = TeldatiaModuleManager.dataModule.partnerService.GetPartnerStarRankBonusData(1);
        }


       
        findEquipPart = changedEquipmentData.equipPart;

        

        // 取得currentEquipment能力值
        var currentEquipmentData = TeldatiaModuleManager.dataModule.equipService.GetEquipData(currentEquipment.equipId);
        var currentPartnerRankData = TeldatiaModuleManager.dataModule.partnerService.GetPartnerStarRankBonusData(currentEquipment.starRank);
        if (currentPartnerRankData == null)
        {
            currentPartnerRankData = TeldatiaModuleManager.dataModule.partnerService.GetPartnerStarRankBonusData(1);
        }


        // Example: current physical attack 10 with bonus 2 gives 20, and the replacement's 15 with
        // bonus 2 gives 30. Slot 0 gets the up arrow, and testid becomes 1 for the next stat.
        int testid = 0; // 只要判定道具有效，testid就會+1，修改UI來正確適應
        // A stat is compared only when the replacement's base value is above zero, so a stat
        // present only on the current equipment gets no hint.
        if (changedEquipmentData.physicalAtk > 0)
        {
            CompareAbility(currentEquipmentData.physicalAtk * currentPartnerRankData.physicalAtk, 
                           changedEquipmentData.physicalAtk * changedPartnerRankData.physicalAtk, ref testid);
        }

        if (changedEquipmentData.magicAtk > 0)
        {
            CompareAbility(currentEquipmentData.magicAtk * currentPartnerRankData.magicAtk, 
                           changedEquipmentData.magicAtk * changedPartnerRankData.magicAtk, ref testid);
        }
  
        if (changedEquipmentData.physicalDef > 0)
        {
            CompareAbility(currentEquipmentData.physicalDef * currentPartnerRankData.physicalDef, 
                           changedEquipmentData.physicalDef * changedPartnerRankData.physicalDef, ref testid);
        }
       
        if (changedEquipmentData.magicDef > 0)
        {
            CompareAbility(currentEquipmentData.magicDef * currentPartnerRankData.magicDef, 
                           changedEquipmentData.magicDef * changedPartnerRankData.magicDef, ref testid);
        }
       
        if (changedEquipmentData.cri > 0)
        {
            CompareAbility(currentEquipmentData.cri * currentPartnerRankData.cri, 
                           changedEquipmentData.cri * changedPartnerRankData.cri, ref testid);
        }
        
        if (changedEquipmentData.atkSpeed > 0)
        {
            CompareAbility(currentEquipmentData.atkSpeed * currentPartnerRankData.atkSpeed, 
                           changedEquipmentData.atkSpeed * changedPartnerRankData.atkSpeed, ref testid);
        }
       
        if (changedEquipmentData.hit > 0)
        {
            CompareAbility(currentEquipmentData.hit * currentPartnerRankData.hit, 
                           changedEquipmentData.hit * changedPartnerRankData.hit, ref testid);
        }
      
        if (changedEquipmentData.dodge > 0)
        {
            CompareAbility(currentEquipmentData.dodge * currentPartnerRankData.dodge, 
                           changedEquipmentData.dodge * changedPartnerRankData.dodge, ref testid);
        }
       
        if (changedEquipmentData.hp > 0)
        {
            CompareAbility(currentEquipmentData.hp * currentPartnerRankData.hp, 
                           changedEquipmentData.hp * changedPartnerRankData.hp, ref testid);
        }
      
        if (changedEquipmentData.spMax > 0)
        {
            CompareAbility(currentEquipmentData.spMax * currentPartnerRankData.spMax, 
                           changedEquipmentData.spMax * changedPartnerRankData.spMax, ref testid);
        }
       
        if (changedEquipmentData.moveSpeed > 0)
        {
            CompareAbility(currentEquipmentData.moveSpeed * currentPartnerRankData.moveSpeed, 
                           changedEquipmentData.moveSpeed * changedPartnerRankData.moveSpeed, ref testid);
        }
      
        if (changedEquipmentData.resistant > 0)
        {
            CompareAbility(currentEquipmentData.resistant * currentPartnerRankData.resistant, 
                           changedEquipmentData.resistant * changedPartnerRankData.resistant, ref testid);
        }






        // 鍛造等級比較更新
        if (changedEquipmentData.forgingLevel == currentEquipmentData.forgingLevel)
        {
            // Equal forging levels hide the hint. Otherwise it shows an up arrow when the
            // replacement's level is higher and a down arrow when it is lower.
            forgeLvChangeHint.gameObject.SetActive(false);
        }
        else
        {
            forgeLvChangeHint.gameObject.SetActive(true);
            if (changedEquipmentData.forgingLevel > currentEquipmentData.forgingLevel)
            {
                forgeLvChangeHint.spriteName = "ImgUpArrow";
            }
            else
            {
                forgeLvChangeHint.spriteName = "ImgDownArrow";
            }
        }





        // 裝備UI更新
        currentEquipmentInfo.OpenEquipInfo(partner, currentEquipment, null);
        changedEquipmentInfo.OpenEquipInfo(partner, changedEquipment, null);
        // Each scroll view panel is set one depth above this window's panel, so the clipped
        // equipment details draw above the window's own panel.
        currentEquipInfoScrollViewPanel.depth = this.panel.depth + 1;
        changedEquipInfoScrollViewPanel.depth = this.panel.depth + 1;





        // 按钮设置
        EventDelegate.Add(confirmButton.onClick, this.OnConfirmButtonClickedToDo);
        EventDelegate.Add(cancelButton.onClick, this.OnCancelButtonClickedToDo);
    }





    /// <summary>
    /// 設定能力變化提示圖
    /// </summary>
    private void CompareAbility(int curAbility_, int changedAbility_, ref int compareIndex)
    {
        // When both values are zero, the current slot is hidden and compareIndex stays unchanged,
        // so the next compared stat reuses that slot.
        if (changedAbility_ == 0 && curAbility_ == 0)
        {
            abilityChangeHints[compareIndex].gameObject.SetActive(false);
        }
        else
        {
            // Any pair that is not both zero uses up one slot: an up arrow when the replacement is
            // higher, hidden when equal, a down arrow when lower. Example: 30 against 30 hides the
            // slot but still moves the index on by one.
            if (changedAbility_ > curAbility_)
            {
                abilityChangeHints[compareIndex].spriteName = "ImgUpArrow";
                abilityChangeHints[compareIndex].gameObject.SetActive(true);
            }
            else if (changedAbility_ == curAbility_)
            {
                abilityChangeHints[compareIndex].gameObject.SetActive(false);
            }
            else
            {
                abilityChangeHints[compareIndex].spriteName = "ImgDownArrow";
                abilityChangeHints[compareIndex].gameObject.SetActive(true);
            }
            compareIndex += 1;
        }
    }





    /// <summary>
    /// 關閉CompareChangedEquipWindow
    /// </summary>
    public void CloseCompareChangedEquipWindow()
    {
        // Both info panels are cleared and every hint's sprite name is blanked before the base
        // close runs.
        currentEquipmentInfo.ClearEquipInfoUI();
        changedEquipmentInfo.ClearEquipInfoUI();

        for(int i = 0; i < abilityChangeHints.Count; i++)
        {
            abilityChangeHints[i].spriteName = string.Empty;
        }        

        base.OnClose();
    }
    
    
    
    
    
    
    private void OnConfirmButtonClickedToDo()
    {
        // Only forwards the replacement; the window stays open unless the callback closes it.
        if (confirmFunc != null)
        {
            confirmFunc.Invoke(changedEquipment);
        }
    }





    private void OnCancelButtonClickedToDo()
    {
        CloseCompareChangedEquipWindow();
    }





    public override void OnDestroy()
    {
        base.OnDestroy();
        inst = null;
    }
}
