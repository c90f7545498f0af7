/*
 * Base panel for actions on one equipment item. Its buttons open the forge, star-evolve, gem-inlay
 * and identify windows for the current item, or unload it from its partner. Forge and evolve first
 * check the table entry for a next tier and show a confirm message when there is none. Inlay needs
 * an identified item, and identify needs one that is not yet identified. Unloading checks the
 * undress ticket count against `starRank`, confirms through the cost window, sends the request,
 * and on code 0 deducts the tickets, removes the sid from the partner, closes the info and runs
 * the overridable ability check.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 強化、升星、鑲嵌、卸除功能的UI基底
/// </summary>
public class EquipFunctionInfoBase : EquipInfoBase
{
    [SerializeField]
    protected UIButton forgeButton;
    [SerializeField]
    protected UIButton evolveButton;
    [SerializeField]
    protected UIButton inlaidButton;
    [SerializeField]
    protected UIButton identifyButton;
    [SerializeField]
    protected UIButton changeEquipButton;
    [SerializeField]
    protected UIButton unloadEquipButton;
    [SerializeField]
    protected GameObject forgeRemindObject; // 已達裝備鍛造最高階段
    [SerializeField]
    protected GameObject evolveRemindObject; // 已達裝備升星最高階段
    [SerializeField]
    private EquipForgeWindow equipForgeWindow;
    [SerializeField]
    private EquipEvolveWindow equipEvolveWindow;
    [SerializeField]
    private InlaidGemWindow inlaidGemWindow;
    [SerializeField]
    private PartnerEquipIdentifyWindow partnerEquipIdentifyWindow;
    protected bool isThisTimeKeepEquip;         // 設計上代表是否自動更換了更好的裝備

    /// <summary>
    /// Binds the six buttons. `OnChangeEquipButtonClickedToDo` is empty here, so subclasses supply
    /// its behaviour.
    /// </summary>
    private void Start()
    {
        EventDelegate.Set(forgeButton.onClick, OnForgeButtonClickedToDo);
        EventDelegate.Set(evolveButton.onClick, OnEvolveButtonClickedToDo);
        EventDelegate.Set(inlaidButton.onClick, OnInlaidButtonClickedToDo);
        EventDelegate.Set(identifyButton.onClick, OnIdentifyButtonClicked);
        EventDelegate.Set(changeEquipButton.onClick, OnChangeEquipButtonClickedToDo);
        EventDelegate.Set(unloadEquipButton.onClick, OnUnloadEquipButtonClickedToDo);
    }

    #region EventListeners
    /// <summary>
    /// 開啟裝備鍛造UI取代本身物件
    /// </summary>
    private void OnForgeButtonClickedToDo()
    {
        ItemData equipData = TeldatiaModuleManager.dataModule.equipService.GetEquipData(equipment.equipId);
        if (equipData.forgingEquip == null)
        {
            MessageWindow.OpenByResources(MessageWindowTypeEnum.Confirm, string.Empty, TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.EQUIPMENT_FULL_OF_FORGE, new object[] { }));
            return;
        }
        // The forge window already in the scene is opened directly, with no parent and a zero
        // position.
        equipForgeWindow.OpenByScene(null, Vector3.zero, equipment);
    }

    /// <summary>
    /// 開啟裝備升星UI取代本身物件
    /// </summary>
    private void OnEvolveButtonClickedToDo()
    {
        ItemData equipData = TeldatiaModuleManager.dataModule.equipService.GetEquipData(equipment.equipId);
        if (equipData.evolveEquip == null)
        {
            MessageWindow.OpenByResources(MessageWindowTypeEnum.Confirm, string.Empty, TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.EQUIPMENT_FULL_OF_EVOLVE, new object[] { }));
            return;
        }
        equipEvolveWindow.OpenByScene(null, Vector3.zero, equipment);
    }

    private void OnInlaidButtonClickedToDo()
    {
        // 尚未鑑定時
        if (equipment.isIdentify == 0)
        {
            return;
        }
        inlaidGemWindow.OpenByScene(null, Vector3.zero, equipment);
    }

    private void OnIdentifyButtonClicked()
    {
        // Both this button and inlay check `isIdentify`: inlay returns on 0, identify returns on
        // 1.
        if (equipment.isIdentify == 1)
        {
            return;
        }
        partnerEquipIdentifyWindow.OpenByScene(equipment);
    }

    protected virtual void OnChangeEquipButtonClickedToDo()
    {
    }

    private void OnUnloadEquipButtonClickedToDo()
    {
        Packet.Pack pack = TeldatiaModuleManager.dataModule.bagService.FindByItemId(ParameterData.Find(ParameterEnum.TICKET_ID_UNDRESS));
        // The ticket count needed equals `starRank`. For example, a 3-star item needs 3 tickets,
        // and owning 2 opens the ticket hint instead of the confirmation.
        if (pack.amount < equipment.starRank)
        {
            ItemData undressData = TeldatiaModuleManager.dataModule.bagService.GetItemDataById(ParameterData.Find(ParameterEnum.TICKET_ID_UNDRESS));
            GetEquipMaterialHintWindow.OpenByResources(undressData, GetEquipMaterialHintWindow.HINT_TITLE_TYPE.GetHint, null, null, null);
            return;
        }
        string confirmTitle = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.EQUIP_UNLOAD_TITLE, new object[] { });
        string confirmMessage = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.EQUIP_UNLOAD_MESSAGE, new object[] { });
        CostWindow.OpenConsumeWinByResources(confirmTitle, confirmMessage, equipment.detail, pack.detail, equipment.starRank, SendUnloadEquipPacket);
    }

    private void SendUnloadEquipPacket()
    {
        Packet.ChangeEquipmentPacket sendPacket = new Packet.ChangeEquipmentPacket();
        Packet.Partner curPartner = TeldatiaModuleManager.dataModule.equipService.GetEquipmentUser(equipment.sid);
        sendPacket.partnerId = curPartner.id;
        sendPacket.equipmentSid = equipment.sid;
        // `isKeep` is set to true for an unload.
        sendPacket.isKeep = true;
        SendPacketToServer<Packet.ChangeEquipmentPacketRes>(sendPacket, OnReceiveUnloadEquipPacketToDo);
    }

    protected virtual void OnReceiveUnloadEquipPacketToDo(Packet.ChangeEquipmentPacketRes packetRes_)
    {
        switch (packetRes_.errorCode)
        {
            case 0:
                // Only code 0 changes local state: tickets are deducted by `starRank` and the sid
                // is removed from the wearer before the info closes.
                Packet.Pack pack = TeldatiaModuleManager.dataModule.bagService.FindByItemId(ParameterData.Find(ParameterEnum.TICKET_ID_UNDRESS));
                TeldatiaModuleManager.dataModule.bagService.DecreaseItemAmount(pack.id, equipment.starRank);
                Packet.Partner curPartner = TeldatiaModuleManager.dataModule.equipService.GetEquipmentUser(equipment.sid);
                curPartner.equipmentSids.Remove(equipment.sid);
                CloseEquipInfo();
                CheckShowAbilityUpgradeAnimation();
                break;
        }
    }
    #endregion

    /// <summary>
    /// 檢查是否有抽象化能力提升並加入動畫
    /// </summary>
    public virtual void CheckShowAbilityUpgradeAnimation()
    {

    }
}
