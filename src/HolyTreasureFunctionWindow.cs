/*
 * Extends the treasure info panel with equip and unequip buttons for whichever host is assigned:
 * the partner treasure system or the homepage treasure system. The base class calls UpdateButton
 * after each info refresh to decide which buttons are enabled. Equip opens the treasure list or
 * the partner picker, depending on the host. Unequip sends a change request to the server; on
 * success it clears the partner's treasure locally, refreshes this panel and tells the host to
 * update.
 */
using Packet;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 聖器功能互動介面
/// </summary>
public class HolyTreasureFunctionWindow : HolyTreasureInfoWindowBase
{
    /// <summary>
    /// 裝配按鈕Label
    /// </summary>
    [SerializeField]
    private UILabel equipButtonName;

    /// <summary>
    /// 裝配聖器按鈕
    /// </summary>
    [SerializeField]
    private UIButton equipHolyTreasureButton;

    /// <summary>
    /// 卸除聖器按鈕
    /// </summary>
    [SerializeField]
    private UIButton undressTreasureButton;

    /// <summary>
    /// 聖器系統
    /// </summary>
    [SerializeField]
    private HolyTreasureSystem holyTreasureSystem;

    /// <summary>
    /// 桃園聖器系統
    /// </summary>
    [SerializeField]
    private HomepageHolyTreasureSystem homepageHolyTreasureSystem;

	void Start()
	{
        EventDelegate.Set(equipHolyTreasureButton.onClick, OnEquipTreasureButtonClickedToDo);
		EventDelegate.Set(undressTreasureButton.onClick,   OnUndressTreasureButtonClickedToDo);
	}

    /// <summary>
    /// 設定按鈕啟動狀態
    /// </summary>
    public override void UpdateButton()
    {
        Partner holyTreasureUser = TeldatiaModuleManager.dataModule.holyTreasureService.GetHolyTreasureUser(holyTreasure.id);

        // Unequip is enabled only while some partner uses the shown treasure.
        undressTreasureButton.isEnabled = holyTreasureUser != null;

        if(holyTreasureSystem != null)
        {
            List<HolyTreasure> holyTreasures = TeldatiaModuleManager.dataModule.holyTreasureService.HolyTreasures.ToList();
            // Removes every treasure in use from the copy. Stepping i back after Remove re-checks
            // the element that shifted into slot i: with [used A, free B], A is removed, B is
            // tested at index 0, and Equip stays enabled.
            for (int i = 0; i < holyTreasures.Count; i++)
            {
                if (TeldatiaModuleManager.dataModule.holyTreasureService.GetHolyTreasureUser(holyTreasures[i].id) != null)
                {
                    holyTreasures.Remove(holyTreasures[i]);
                    i--;
                }
            }

            equipHolyTreasureButton.isEnabled = holyTreasures.Count > 0;
        }
        // This check runs after the one above, so if both hosts are assigned, the homepage rule
        // decides.
        if(homepageHolyTreasureSystem != null)
        {
            //如果進入裝戴頁面時沒有聖器使用者則啟動按鈕
            equipHolyTreasureButton.isEnabled = holyTreasureUser == null;
        }
    }

    /// <summary>
    /// 裝備聖器按鈕OnClick
    /// </summary>
    private void OnEquipTreasureButtonClickedToDo()
    {
		if(holyTreasureSystem != null)
			holyTreasureSystem.OpenHolyTreasureList();

        if(homepageHolyTreasureSystem != null){
            homepageHolyTreasureSystem.OpenSelectPartnerWindow(holyTreasure, this);
        }
    }

    /// <summary>
    /// 解除聖器按鈕
    /// </summary>
    public void OnUndressTreasureButtonClickedToDo()
    {
        ChangeHolyTreasurePacket packet = new ChangeHolyTreasurePacket();
        Partner holyTreasureUser = TeldatiaModuleManager.dataModule.holyTreasureService.GetHolyTreasureUser(holyTreasure.id);

        packet.partnerId = holyTreasureUser.id;
        packet.holyTreasureSid = holyTreasure.id;
        View.SendPacketToServer<ChangeHolyTreasurePacketRes>(packet, OnReceiveUndressTreasurePacketToDo, true);
    }

    /// <summary>
    /// 接收解除聖器封包
    /// </summary>
    /// <param name="packetRes_">聖器修改回應封包</param>
    private void OnReceiveUndressTreasurePacketToDo(ChangeHolyTreasurePacketRes packetRes_)
    {
        switch (packetRes_.errorCode)
        {
            case 0:
                Partner partner = TeldatiaModuleManager.dataModule.holyTreasureService.GetHolyTreasureUser(holyTreasure.id);
                // The local partner record is updated to match the server's result before the
                // panel refreshes, so UpdateUser and UpdateButton see the treasure as unused.
                partner.holyTreasureSid = -1;

                NotCreateModelUpdateTreasureInfo(holyTreasure.id);
                if (holyTreasureSystem != null)
                {
                    holyTreasureSystem.BackToPartnerInformation();
                }
                if(homepageHolyTreasureSystem != null){
                    homepageHolyTreasureSystem.UpdateSpecificHolyTreasureUser(holyTreasure.id);
                }
                
                break;
            // Any nonzero error code leaves the local state and the panel unchanged.
            default:
                break;
        }
    }
}
