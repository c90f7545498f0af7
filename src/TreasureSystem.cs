/*
 * Runs the treasure screen for one partner: it lists the partner's usable treasures, shows the
 * equipped one, and sends equip and unequip requests to the server. OpenTreasureSystem must run
 * first, because it sets the partner and records the ability snapshot that every later method
 * reads. Equipping goes through a confirm dialog and, when a treasure is already equipped, a
 * compare window before SendChangeTreasurePacket sends the request. OnChangeTreasurePacketToDo
 * then updates the partners' treasure sids from the sid kept in currentSelectedTreasureSId. Both a
 * successful equip and closing the screen compare the current abilities against the snapshot to
 * play the upgrade animation, and then move the snapshot forward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Packet;
using UnityEngine;

public class TreasureSystem : MonoBehaviour
{
    /// <summary>
    /// Set only by OpenTreasureSystem and read by nearly every other method, so those methods need
    /// OpenTreasureSystem to have run first.
    /// </summary>
    Partner partner;
    /// <summary>
    /// Prefab for one list entry, loaded at most once in LoadUI and reused every time the list
    /// opens again.
    /// </summary>
    GameObject singleTreasureObject;
    /// <summary>
    /// Combined icon texture built from the sprite names of the listed treasures, exposed through
    /// GetDBTexture.
    /// </summary>
    DynamicBatchingTexture dbTexture;
    [SerializeField]
    GameObject partnerTreasuresInfoObject;
    [SerializeField]
    GameObject treasureListObject;
    [SerializeField]
    UIGrid treasureGrid;
    [SerializeField]
    TreasureFunctionWindow treasureFunctionWindow;
    [SerializeField]
    CompareTreasureWindow compareTreasureWindow;
    PartnerInformationUIControl partnerInformationUI;
    /// <summary>
    /// Sid of the treasure whose change is waiting for a server reply; -1 means none. It is set
    /// before sending so that OnChangeTreasurePacketToDo can find the treasure's current holder.
    /// </summary>
    int currentSelectedTreasureSId = -1;
    /// <summary>
    /// Chooses the normal or holy slot for LoadUI and SendUnloadTreasure. It is reset to normal on
    /// open and set to -1 on close; with -1 neither switch case matches, so the sid those methods
    /// use stays 0.
    /// </summary>
    int currentTreasureType = (int)TREASURE_TYPEENUM.NORMAL_TREASURE;
    [SerializeField]
    List<UIButton> switchButtons = new List<UIButton>();

    /// <summary>
    /// List entries currently spawned in the grid. LoadUI skips any sid already here, so the
    /// entries must be destroyed and this list cleared before the list can be rebuilt from fresh
    /// data.
    /// </summary>
    List<SingleTreasure> singleTreasures = new List<SingleTreasure>();

    /// <summary>
    /// Baseline abilities and battle power. After each upgrade animation they are replaced by the
    /// values just shown, so the next comparison only covers later changes.
    /// </summary>
    Dictionary<int, int> prevPartnerAbilities;
    Dictionary<int, int> newPartnerAbilities;
    int prevBattlePower;
    int newBattlePower;

    public void OpenTreasureSystem(Partner partner_, PartnerInformationUIControl partnerInfoUI_)
    {
        partner = partner_;
        partnerInformationUI = partnerInfoUI_;
        currentTreasureType = (int)TREASURE_TYPEENUM.NORMAL_TREASURE;
        //記錄進來時的能力
        PartnerTotalAbility ability = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerTotalAbility(partner);
        prevBattlePower = ability.battlePower;
        // The snapshot is taken before the window opens or anything changes, so the first upgrade
        // animation compares against the state on entry.
        prevPartnerAbilities = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilitiesDictionary(ability);

        // 打開寶物總窗
        this.gameObject.SetActive(true);

        // The lookup goes by sid, so a sid that matches no owned treasure (such as -1 after an
        // unequip) opens the list instead of the info window.
        if (TeldatiaModuleManager.dataModule.treasureService.GetMyTreasure(partner.treasureSid) == null)
        {//沒帶寶物
            OpenTreasureList();//開啟寶物列表

        }
        else
        {//有帶寶物
            treasureListObject.SetActive(false);
            treasureFunctionWindow.OpenTreasureInfo(partner.treasureSid);
        }
    }

    /// <summary>
    /// Only asks the partner UI to switch back; spawned entries and the snapshot are left as they
    /// are.
    /// </summary>
    public void BackToPartnerInformation()
    {
        partnerInformationUI.SwitchPartnerFunction(PartnerInformationUIControl.PartnerFunctionEnum.information);
    }


    public void UpdatePartnerTreasureInfo()
    {//暫時沒用。

    }

    /// <summary>
    /// 打開顯示寶物列表
    /// </summary>
    public void OpenTreasureList()
    {
        partnerTreasuresInfoObject.SetActive(false);
        treasureFunctionWindow.CloseTreasureInfo();
        treasureFunctionWindow.gameObject.SetActive(false);
        treasureListObject.SetActive(true);
        StopCoroutine(LoadUI());
        // A coroutine is used because both the entry prefab and the icon texture load
        // asynchronously, so the grid fills in only after those yields.
        StartCoroutine(LoadUI());
    }

    //顯示寶物列表
    IEnumerator LoadUI()
    {
        // 載入單一寶物的UI
        if (singleTreasureObject == null)
        {
            // Waits for the asset load; on a null result it logs and leaves singleTreasureObject
            // unset.
            yield return StartCoroutine(
                TeldatiaModuleManager.assetModule.LoadAsset(
                    "SingleTreasure",
                    delegate (GameObject go_)
                    {
                        if (go_ == null)
                        {
                            TeldatiaDebug.Log("沒載到SingleTreasure");
                            return;
                        }

                        singleTreasureObject = go_;
                    }));
        }
        int usedSid_ = 0;
        switch (currentTreasureType)
        {
            case (int)TREASURE_TYPEENUM.NORMAL_TREASURE:
                usedSid_ = partner.treasureSid;
                break;
            case (int)TREASURE_TYPEENUM.HOLY_TREASURE:
                usedSid_ = partner.holyTreasureSid;
                break;
        }
        //拿到玩家寶物
        List<Treasure> myTreasures_ = TeldatiaModuleManager.dataModule.treasureService.Treasures.ToList();
        //過濾掉其他職業專屬及已被使用的寶物
        for (int idx_ = 0; idx_ < myTreasures_.Count; idx_++)
        {
            TreasureData treasureData_ = TeldatiaModuleManager.dataModule.treasureService.GetTreasureData(myTreasures_[idx_].treasureId);

            // True only for treasures exclusive to a different job; treasures with no
            // exclusivePartner pass.
            bool isCondition = treasureData_.exclusivePartner != null && treasureData_.exclusivePartner.jobType.id != partner.detail.jobType.id;
            if (isCondition)
            {
                myTreasures_.Remove(myTreasures_[idx_]);
                // Stepping the index back after a removal re-checks the slot the next item moved
                // into. For example, removing index 2 of 5 moves the old index 3 into slot 2; the
                // decrement and the loop's increment then visit slot 2 again.
                idx_--;
            }
            else if (TeldatiaModuleManager.dataModule.treasureService.GetTreasureUser(myTreasures_[idx_].id) != null)
            {
                myTreasures_.Remove(myTreasures_[idx_]);
                idx_--;
            }




        }
        // Icon names come from the filtered list before sorting; only the set of names feeds the
        // texture.
        string[] treasureIconNames_ = myTreasures_.Select(x => x.detail.spriteName).ToArray();
        // Runs on the ViewManager coroutine host and waits until the texture callback has stored
        // dbTexture, so the entries created below can use it.
        yield return ViewManager.Inst.StartCoroutine(
            TeldatiaModuleManager.guiModule.CreateDynamicBatchingTexture(
                treasureIconNames_,
                delegate (DynamicBatchingTexture tex_)
                {
                    dbTexture = tex_;
                }));
        //重新排序
        myTreasures_ = myTreasures_.OrderBy(x => x.detail.id).ToList();

        // 產生單一寶物UI
        for (int idx_ = 0; idx_ < myTreasures_.Count; idx_++)
        {
            // 跳過目前正在使用的寶物
            if (myTreasures_[idx_].id == partner.treasureSid || myTreasures_[idx_].id == partner.holyTreasureSid)
                continue;
            // 檢查
            SingleTreasure singleTreasure_ = singleTreasures.FirstOrDefault(x => x.TREASURE_SID == myTreasures_[idx_].id);
            // Entries kept from an earlier opening are not created twice, so reopening only adds
            // treasures that are new.
            if (singleTreasure_ != null)
                continue;

            //建立寶物物件 CreateSelf
            GameObject obj_ = Instantiate(singleTreasureObject);
            // Names come from the index in the sorted list and are only labels.
            obj_.name = "SingleTreasure_" + idx_;
            SingleTreasure com_ = obj_.GetComponent<SingleTreasure>();
            com_.SetTreasure(myTreasures_[idx_], partner.id, this);//讓寶物知道目前該裝備的夥伴Id，比較能力後，會丟包到此夥伴身上

            singleTreasures.Add(com_);

            // The entry is parented to the grid and its local position and scale are reset, so it
            // takes the grid's space before Reposition lays it out.
            obj_.transform.parent = treasureGrid.transform;
            obj_.transform.localPosition = Vector3.zero;
            obj_.transform.localScale = new Vector3(1, 1, 1);   // 因為他是一份Prefab，局部縮放為1    

        }
        // Called once after all entries are added, so the grid arranges the full set.
        treasureGrid.Reposition();
    }

    /// <summary>
    /// 關閉寶物
    /// </summary>
    public void CloseTreasureSystem()
    {
        // The selection and slot are cleared before teardown, so a later open starts from the
        // normal slot again.
        currentSelectedTreasureSId = -1;
        currentTreasureType = -1;
        treasureFunctionWindow.CloseTreasureInfo();
        for (int idx_ = 0; idx_ < singleTreasures.Count; idx_++)
        {
            // DestroyImmediate removes the entries at once, before the list is cleared.
            DestroyImmediate(singleTreasures[idx_].gameObject);
        }
        singleTreasures.Clear();

        TeldatiaModuleManager.networkModule.RemovePacketHandler<ServerMessagePacket>(); //夥伴狀態改變的回應

        this.gameObject.SetActive(false);

        // Runs on every close, even when nothing changed, in which case the old and new values are
        // equal.
        CjeckShowAbilityUpgradeAnimation();
    }

    /// <summary>
    /// 夥伴選擇寶物事件
    /// </summary>
    public void PartnerTreasureSelected()
    {
        // Only treasures usable by this partner's job count here, including those open to every
        // job. With none, a message is shown and the view stays as it is.
        List<Treasure> jobTreasures = TeldatiaModuleManager.dataModule.treasureService.Treasures.Where(x => x.detail.exclusivePartner == null || x.detail.exclusivePartner.jobType.id == partner.detail.jobType.id).ToList();
        if (jobTreasures.Count <= 0)
        {
            MessageWindow.OpenByResources(MessageWindowTypeEnum.X, string.Empty, TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.NOTHING_OF_SAME_JOB_TREASURE)
                   , null, "確  定", null, false, "取  消", " ", -1, true, FrontView.Priority.Depth500);
            return;
        }

        // Only the normal slot is checked. A sid of 0 or less opens the list; otherwise the info
        // window shows the equipped treasure.
        int currentUsedTreasureSId_ = partner.treasureSid;

        partnerTreasuresInfoObject.SetActive(false);

        if (currentUsedTreasureSId_ <= 0)
        {
            treasureFunctionWindow.CloseTreasureInfo();
            // 按自己選寶物
            OpenTreasureList();
        }
        else
        {
            //刪除所有spawn的寶物，重新spawn預設的寶物
            for (int idx_ = 0; idx_ < singleTreasures.Count; idx_++)
            {
                // Entries are removed here so the next OpenTreasureList rebuilds them; without
                // this, an entry for a treasure that has since been equipped would stay in the
                // grid.
                DestroyImmediate(singleTreasures[idx_].gameObject);
            }
            singleTreasures.Clear();
            treasureListObject.SetActive(false);
            // 寶物詳細
            treasureFunctionWindow.OpenTreasureInfo(currentUsedTreasureSId_);
        }
    }

    #region 數值比較

    /// <summary>
    /// Reads the partner's current totals, plays the animation from the stored values to the new
    /// ones, then copies the new values into the baseline. For example, battle power 1000 on open
    /// and 1200 after an equip animates 1000→1200; closing afterwards animates 1200→1200.
    /// </summary>
    public void CjeckShowAbilityUpgradeAnimation()
    {
        PartnerTotalAbility ability = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerTotalAbility(partner);

        newBattlePower = ability.battlePower;
        newPartnerAbilities = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilitiesDictionary(ability);

        AbilityUpgradeAnimationController.Inst.OpenAbilityUpgradeAnimationWithBattlePower(prevPartnerAbilities, newPartnerAbilities, prevBattlePower, newBattlePower);

        prevBattlePower = newBattlePower;//修改為目前戰力

        // Copied key by key; keys that exist only in the old dictionary keep their old values.
        foreach (int key in newPartnerAbilities.Keys)
        {
            if (!prevPartnerAbilities.ContainsKey(key))
            {
                prevPartnerAbilities.Add(key, newPartnerAbilities[key]);
            }
            else
            {
                prevPartnerAbilities[key] = newPartnerAbilities[key];  // 只会覆盖值，不会新增键
            }
        }//結束修改為目前戰力數值
    }

    #endregion
    /// <summary>
    /// 卸下裝備的封包
    /// </summary>
    public void SendUnloadTreasure()
    {
        // The sid comes from the slot that currentTreasureType selects; with type -1 it stays 0.
        int treasureSid_ = 0;
        switch (currentTreasureType)
        {
            case (int)TREASURE_TYPEENUM.NORMAL_TREASURE:
                treasureSid_ = partner.treasureSid;
                break;
            case (int)TREASURE_TYPEENUM.HOLY_TREASURE:
                treasureSid_ = partner.holyTreasureSid;
                break;
        }
        // Stored so the reply handler can find who holds this treasure.
        currentSelectedTreasureSId = treasureSid_;
        Treasure treasure_ = TeldatiaModuleManager.dataModule.treasureService.GetMyTreasure(treasureSid_);

        // When the lookup finds no treasure, SendChangeTreasurePacket returns and nothing is sent.
        SendChangeTreasurePacket(treasure_);
    }

    public void SendChangeTreasure(int treasureSid_)
    {
        // The treasure must resolve here, because the dialog text below reads its name.
        Treasure treasure_ = TeldatiaModuleManager.dataModule.treasureService.GetMyTreasure(treasureSid_);
        currentSelectedTreasureSId = treasureSid_;

        // The delegate reads currentSelectedTreasureSId when the button is pressed, not when it is
        // created. A later call to SendChangeTreasure or SendUnloadTreasure before confirming
        // therefore changes which treasure goes out.
        Action yesAction = delegate ()
        {
            Treasure newTreasure = TeldatiaModuleManager.dataModule.treasureService.GetMyTreasure(currentSelectedTreasureSId);
            // The compare window is used only against the normal slot's treasure.
            int oldTreasureid = partner.treasureSid;
            Treasure oldTreasure = TeldatiaModuleManager.dataModule.treasureService.GetMyTreasure(oldTreasureid);


            if (oldTreasure != null)
            {//寶物有上裝備
                compareTreasureWindow.OpenByScene(null, Vector3.zero, oldTreasure, newTreasure, this.SendChangeTreasurePacket); // 開啟比較寶物視窗，成功的話算數值、藍字綠字、封包送出
            }
            else
            {// 沒有寶物可比較
                SendChangeTreasurePacket(newTreasure); // 否則直接送封包
            }
        };

        //裝備寶物多項說明
        string treasureEquipMsgTitle = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.TREASURE_USE_TREASURE_TITLE);
        string treasureEquipMsg = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.TREASURE_USE_TREASURE_MESSAGE, partner.detail.name, treasure_.detail.name);
        string confirmBtnText = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_BUTTON_TEXT_CONFIRM);
        string waitBtnText = TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.PARTNER_BUTTON_TEXT_WAIT);

        // The second button gets a null action, so choosing it only closes the dialog.
        NewMessageWindow.TwoButton(treasureEquipMsgTitle, treasureEquipMsg, false, yesAction, null, confirmBtnText, waitBtnText, false);


    }

    /// <summary>
    /// Equip and unequip both use this same packet: the partner id and the treasure sid. A null
    /// treasure sends nothing, and the reply is routed to OnChangeTreasurePacketToDo.
    /// </summary>
    private void SendChangeTreasurePacket(Treasure treasure_)
    {
        if (treasure_ == null)
        {
            return;
        }
        // 發送封包
        View.SendPacketToServer<ChangeTreasurePacketRes>(new ChangeTreasurePacket
        {
            partnerId = partner.id,
            treasureSid = treasure_.id,
        }, OnChangeTreasurePacketToDo, true);
    }

    public void OnChangeTreasurePacketToDo(ChangeTreasurePacketRes packetRes_)
    {
        // Only errorCode 0 changes any state; any other code leaves the sids and
        // currentSelectedTreasureSId as they are.
        switch (packetRes_.errorCode)
        {
            case 0:
                // The holder is looked up in local data before any sid is changed, so it is the
                // partner that held the treasure before this request.
                Partner orginPartner = TeldatiaModuleManager.dataModule.treasureService.GetTreasureUser(currentSelectedTreasureSId);
                if (orginPartner != null)
                {
                    TeldatiaModuleManager.dataModule.partnerService.AddNeedSyncPartnerID(orginPartner.id);
                    // A sid of -1 makes both the <= 0 check in PartnerTreasureSelected and the
                    // GetMyTreasure lookup treat this partner as having no treasure.
                    orginPartner.treasureSid = -1;
                    // When the holder is this same partner, the treasure is simply cleared and the
                    // screen is handed back to the partner UI. No upgrade animation plays here; it
                    // waits for the close.
                    if (orginPartner.id == this.partner.id)
                    {//夥伴互換寶物
                        partnerInformationUI.SwitchPartnerFunction(PartnerInformationUIControl.PartnerFunctionEnum.treasure);
                        partnerInformationUI.CheckCreateTreasure();
                        return;
                    }
                }
                TeldatiaModuleManager.dataModule.partnerService.AddNeedSyncPartnerID(partner.id);

                // Only the normal slot is updated here, even though holy treasures are also
                // filtered by currentTreasureType elsewhere.
                partner.treasureSid = currentSelectedTreasureSId;
                compareTreasureWindow.CloseCompareTreasure();
                // Rebuilds the view from the new sid. Because the sid is now above 0, the info
                // window opens and the old entries are destroyed.
                PartnerTreasureSelected();
                partnerInformationUI.CheckCreateTreasure();
                CjeckShowAbilityUpgradeAnimation();
                break;
            default:
                // 不明原因失敗
                break;
        }
    }

    public DynamicBatchingTexture GetDBTexture()
    {
        return dbTexture;
    }
}
