/*
 * Drives the talent tree screen for one partner. OpenTalentTreeSystem binds point controllers to
 * talent tree entries by sequence, gives the lines the partner, redraws lines, points and the
 * final marker, and records the starting battle power. Upgrade, star rank and reset requests go to
 * the server. A success reply applies the change to the local partner and bag data, then runs the
 * callback given at send time. thisTimeDoingSequence and recUpTalentNodeToDo are stored at send
 * time and read afterwards, so only one request should be outstanding. The animation coroutines
 * turn input off while effects play.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Packet;

public class TalentTreeSystem : MonoBehaviour
{
    TalentShowTypeEnum currentTalentShowType = TalentShowTypeEnum.name;
    Partner partner = null;
    /// <summary>
    /// Set by CheckTalentPointPlayAnim when a result is not a first learn.
    /// CheckTalentPointPlayAnimAfterCloseWindow consumes it to play the effect once the info window
    /// closes.
    /// </summary>
    bool needToUpdatePointAfterCloseTalentInfoWindow = false;

    [SerializeField]
    UIButton closeButton = null;
    [SerializeField]
    UIButton homeButton = null;
    [SerializeField]
    UIButton switchTalentTreeShowaTypeButton = null;
    [SerializeField]
    UIButton openPartnerTotalTalentInfoWindowButton = null;
    [SerializeField]
    TweenAlpha finalStar = null;

    [SerializeField]
    PartnerTotalTalentInfoWindow partnerTotalTalentInfoWindow = null;
    [SerializeField]
    OpenTalentWindow openTalentWindow = null;
    [SerializeField]
    TalentInfoWindow talentInfoWindow = null;
    [SerializeField]
    GameObject redTextObject = null;

    /// <summary>
    /// Bag entry for the partner's own crystal, looked up once on open. Its amount is shown by
    /// UpdateCrystalCount and used to split the level upgrade cost.
    /// </summary>
    Pack exclusivePartnerCrystalItem = null;

    [SerializeField]
    UILabel exclusivePartnerCrystalName = null;
    [SerializeField]
    UILabel exclusivePartnerCrystalCount = null;
    [SerializeField]
    UILabel currentMoney = null;

    [SerializeField]
    TalentTreeCamera talentTreeCamera = null;
    PartnerInformationUIControl partnerInformationUI = null;

    /// <summary>
    /// Values as last shown. The prev values start at open time and are moved forward after each
    /// ability animation, so the next animation shows only the new gain.
    /// </summary>
    Dictionary<int, int> prevPartnerAbilities = null;
    Dictionary<int, int> newPartnerAbilities = null;
    int prevBattlePower = 0;
    int newBattlePower = 0;

    /// <summary>
    /// Seconds to wait for a plain line fill, for a fill that also grows a secondary line, and for
    /// a point's upgrade effect.
    /// </summary>
    float waitTime_Line = 0.5f;
    float waitTime_WithSecondaryLine = 1.0f;
    float waitTime_UpgradeEffect = 1.5f;

    [SerializeField]
    List<SingleTalentController> talentControllers = new List<SingleTalentController>();
    [SerializeField]
    List<TalentTreeLineController> talentLines = new List<TalentTreeLineController>();
    [SerializeField]
    List<UISprite> finalLines = new List<UISprite>();
    [SerializeField]
    List<UISprite> lineTextPics = new List<UISprite>(); 

    /// <summary>
    /// Callback from the latest send. A success reply runs it once and then clears it.
    /// </summary>
    System.Action recUpTalentNodeToDo = null;

    public enum TalentShowTypeEnum
    {
        name,
        lvAndStarRank,
    }

    public enum LineAnimationStatus
    {
        NoNeedToPlay,
        PlayNormalAnimation,
        PlayAnimationWithSecondaryLine,
    }

    void Start()
    {
        EventDelegate.Set(closeButton.onClick, CloseUI);
        EventDelegate.Set(homeButton.onClick, OnHomeButtonClickedToDo);
        EventDelegate.Set(switchTalentTreeShowaTypeButton.onClick, OnSwitchTalentShowTypeButtonClickedToDo);
        EventDelegate.Set(openPartnerTotalTalentInfoWindowButton.onClick, OnOpenPartnerTotalTalentInfoWindowButtonClickedToDo);
    }

    /// <summary>
    /// Toggles the show type every 5 seconds until this component is destroyed. The null checks
    /// rely on Unity's destroyed-object equality to end the loop.
    /// </summary>
    IEnumerator LoopSwitchTalentTypeTest()
    {
        while (true)
        {
            if (this == null)
                yield break;
            if (this.gameObject == null)
                yield break;

            OnSwitchTalentShowTypeButtonClickedToDo();
            yield return new WaitForSeconds(5);
        }
    }

    public void OpenTalentTreeSystem(Partner _partner, PartnerInformationUIControl partnerInfoUI_)
    {
        this.partner = _partner;
        this.partnerInformationUI = partnerInfoUI_;

        // With a null partner the method stops here, but partnerInformationUI is already stored
        // and the screen is not activated.
        if (partner == null)
            return;

        for (int i = 0; i < partner.talentTrees.Count; i++)
        {
            int idx_ = i;
            // Controllers are matched by SEQUENCE, not by index. A tree entry without a controller
            // is logged and skipped, and a controller without an entry stays unbound.
            SingleTalentController findTalentUIOfThisSequence_ = talentControllers.FirstOrDefault(x => x != null && x.SEQUENCE == partner.talentTrees[idx_].sequence);
            if (findTalentUIOfThisSequence_ == null)
            {
                TeldatiaDebug.Log("沒有此順序的天賦點UI! : " + partner.talentTrees[idx_].sequence);
                continue;
            }
            findTalentUIOfThisSequence_.SetTalentTree(partner, partner.talentTrees[idx_]);
        }

        for (int i = 0; i < talentLines.Count; i++)
        {
            // Lines need the partner before CheckLines, because their shining check reads its id,
            // level and talent trees.
            talentLines[i].SetPartner(this.partner);
        }

        // 確保線條在天賦點Init完成後才檢查
        CheckLines();
        CheckPoint();
        CheckRedCircle();

        // Must precede UpdateCrystalCount, which reads this item's amount.
        this.exclusivePartnerCrystalItem = TeldatiaModuleManager.dataModule.bagService.FindByItemId(this.partner.detail.partnerCrystal.id);
        this.exclusivePartnerCrystalName.text = this.partner.detail.partnerCrystal.name;

        UpdateCrystalCount();

        // 紀錄開啟時的戰鬥力及屬性
        PartnerTotalAbility currPartnerTotalAbility_ = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerTotalAbility(partner);
        // This is the baseline the first ability upgrade animation compares against.
        prevBattlePower = currPartnerTotalAbility_.battlePower;
        prevPartnerAbilities = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilitiesDictionary(currPartnerTotalAbility_);

        gameObject.SetActive(true);

        // The camera returns to its default view on every open, and gestures are then routed to
        // it.
        talentTreeCamera.ResetPosition();
        SetGesture();
    }

    /// <summary>
    /// 更新持有獨特水晶數量及金錢
    /// </summary>
    public void UpdateCrystalCount()
    {
        this.currentMoney.text = TeldatiaModuleManager.dataModule.playerService.Money.ToString();
        this.exclusivePartnerCrystalCount.text = exclusivePartnerCrystalItem.amount.ToString();
    }

    public void CheckLines()
    {
        for (int i = 0; i < talentLines.Count; i++)
        {
            talentLines[i].CheckLine();
        }
    }

    /// <summary>
    /// Runs CheckFillLine on every line, which also starts the fill animation of each line that
    /// just became full. It returns the strongest status, where WithSecondaryLine beats Normal,
    /// which beats NoNeedToPlay. For example, Normal, WithSecondaryLine and NoNeedToPlay give
    /// PlayAnimationWithSecondaryLine, so the longer wait is chosen.
    /// </summary>
    LineAnimationStatus CheckNeedToWaitLineFillAnim()
    {
        LineAnimationStatus result = LineAnimationStatus.NoNeedToPlay;
        for (int i = 0; i < talentLines.Count; i++)
        {
            LineAnimationStatus status_ = talentLines[i].CheckFillLine();
            if (status_ == LineAnimationStatus.PlayAnimationWithSecondaryLine)
            {
                result = LineAnimationStatus.PlayAnimationWithSecondaryLine;
            }

            if (result != LineAnimationStatus.PlayAnimationWithSecondaryLine && status_ == LineAnimationStatus.PlayNormalAnimation)
            {
                result = LineAnimationStatus.PlayNormalAnimation;
            }
        }
        return result;
    }


    #region 天賦點Check
    /// <summary>
    /// Re-evaluates each point and applies the current show type. UpdateTalentPointShow only
    /// reapplies the show type. Both skip null entries.
    /// </summary>
    public void CheckPoint()
    {
        for (int i = 0; i < talentControllers.Count; i++)
        {
            if (talentControllers[i] == null) continue;

            talentControllers[i].CheckTalent();
            talentControllers[i].SwitchTalentShow(currentTalentShowType);
        }

    }
    public void UpdateTalentPointShow()
    {
        for (int i = 0; i < talentControllers.Count; i++)
        {
            if (talentControllers[i] == null) continue;

            talentControllers[i].SwitchTalentShow(currentTalentShowType);
        }
    }
    #endregion

    // 切換天賦點是否可以點擊
    public void SwitchPointAndButton(bool isOpen_)
    {
        // Only the points and the close and home buttons follow isOpen_. The show-type and
        // total-info buttons stay usable.
        for (int i = 0; i < talentControllers.Count; i++)
        {
            if (talentControllers[i] == null) continue;

            talentControllers[i].SwitchPoint(isOpen_);
        }

        closeButton.isEnabled = isOpen_;
        homeButton.isEnabled = isOpen_;
    }

    void CheckRedCircle()
    {
        // True when every talent tree entry has a level above 0, and also when the partner has no
        // entries. In that case the red text and final lines show and the line text pictures hide,
        // and the reverse happens otherwise.
        bool isAllAchieve = true;
        for (int i = 0; i < partner.talentTrees.Count; i++)
        {
            if (partner.talentTrees[i].lv <= 0)
            {
                isAllAchieve = false;
                break;
            }
        }

        // 紅圈
        redTextObject.SetActive(isAllAchieve);

        // 最終線條
        foreach (var item in finalLines)
        {
            item.gameObject.SetActive(isAllAchieve);
        }

        // 線條說明圖示
        foreach (var item in lineTextPics)
        {
            item.gameObject.SetActive(!isAllAchieve);
        }
    }

    #region 手勢相關
    public void SetGesture()
    {
        talentTreeCamera.SetGesture();
    }

    public void ReleaseGesture()
    {
        talentTreeCamera.ReleaseGesture();
    }
    #endregion

    /// <summary>
    /// 關閉天賦
    /// </summary>
    public void CloseUI()
    {
        // Stops any coroutine started under this name on this component.
        StopCoroutine("CheckTalentPoint");

        // Done before DestroyImmediate, so the gesture messages go back to the gesture module's
        // own GameObject.
        ReleaseGesture();
        partner = null;
        GameObject.DestroyImmediate(gameObject);

        partnerInformationUI.SwitchPartnerFunction(PartnerInformationUIControl.PartnerFunctionEnum.information);
    }

    #region 按鈕
    void OnHomeButtonClickedToDo()
    {
        TeldatiaModuleManager.guiModule.ChangeViewToHomepage();
    }

    /// <summary>
    /// Each press flips between the name view and the level and star rank view, then reapplies it
    /// to every point.
    /// </summary>
    void OnSwitchTalentShowTypeButtonClickedToDo()
    {
        switch (currentTalentShowType)
        {
            case TalentShowTypeEnum.name:
                currentTalentShowType = TalentShowTypeEnum.lvAndStarRank;
                break;
            case TalentShowTypeEnum.lvAndStarRank:
                currentTalentShowType = TalentShowTypeEnum.name;
                break;
        }

        UpdateTalentPointShow();
    }

    void OnOpenPartnerTotalTalentInfoWindowButtonClickedToDo()
    {
        partnerTotalTalentInfoWindow.OpenByScene(partner);
    }
    #endregion



    #region 開啟天賦點視窗
    public void OpenTalentInfoWindow(TalentTree talentTree_, bool isFinishPreCondition_)
    {
        if (talentTree_ == null)
        {
            return;
        }

        // A point at level 0 opens the learning window with its sequence and whether its
        // preconditions are met. Any other level opens the info window for the entry.
        if (talentTree_.lv == 0)
        {
            openTalentWindow.OpenByScene(null, Vector3.zero, partner, talentTree_.sequence, isFinishPreCondition_);
        }
        else
        {
            talentInfoWindow.OpenByScene(null, Vector3.zero, partner, talentTree_);
        }
    }
    #endregion

    #region 等級提昇
    public void SendUpgradeTalentNodePacket(int sequence_, System.Action ReceiveEvent_)
    {
        UpgradeTalentNodePacket sendPacket_ = new UpgradeTalentNodePacket();
        sendPacket_.partnerId = partner.id;
        sendPacket_.sequenceId = sequence_;

        // Kept for the reply handler, which finds the talent by this sequence. A second send
        // before the reply replaces both values.
        thisTimeDoingSequence = sequence_;
        recUpTalentNodeToDo = ReceiveEvent_;

        View.SendPacketToServer<UpgradeTalentNodePacketRes>(sendPacket_, new System.Action<UpgradeTalentNodePacketRes>(ReceiveUpgradeTalentNodeRes), true);
    }

    private int thisTimeDoingSequence = -1;
    bool isUpLv = true;
    public void ReceiveUpgradeTalentNodeRes(UpgradeTalentNodePacketRes packetRes_)
    {
        switch (packetRes_.errorCode)
        {
            case 0:
                TeldatiaModuleManager.audioMoule.PlaySE("se_gifted_upg");

                isUpLv = true;
                TalentTree talent_ = partner.talentTrees.FirstOrDefault(x => x.sequence == thisTimeDoingSequence);

                // The level is raised locally before the cost lookup, so the cost comes from the
                // row of the new level.
                talent_.lv += 1;

                TalentData thisTalent_ = TeldatiaModuleManager.dataModule.partnerService.GetTalentDataByPartnerIDAndSequence(partner.id, thisTimeDoingSequence, talent_.lv, talent_.starRank);

                // The cost is taken from the partner's own crystal first, and any shortfall from
                // the generic crystal. For example, a cost of 10 with 4 own crystals takes 4 own
                // and 6 generic.
                if (this.exclusivePartnerCrystalItem.amount >= thisTalent_.costPoint)
                {
                    TeldatiaModuleManager.dataModule.bagService.DecreaseItemAmount(this.exclusivePartnerCrystalItem.id, thisTalent_.costPoint);
                }
                else
                {
                    int lackOfCount_ = thisTalent_.costPoint - this.exclusivePartnerCrystalItem.amount;
                    TeldatiaModuleManager.dataModule.bagService.DecreaseItemAmount(this.exclusivePartnerCrystalItem.id, this.exclusivePartnerCrystalItem.amount);

                    Pack genericCrystalItem_ = TeldatiaModuleManager.dataModule.bagService.FindByItemId(ParameterData.Find(ParameterEnum.TICKET_ID_GENERIC_CRYSTAL));
                    TeldatiaModuleManager.dataModule.bagService.DecreaseItemAmount(genericCrystalItem_.id, lackOfCount_);
                }

                UpdateCrystalCount();

                // Run once and cleared, so a later reply cannot call it again.
                if (recUpTalentNodeToDo != null)
                {
                    recUpTalentNodeToDo();
                    recUpTalentNodeToDo = null;
                }

                break;

            // This reply only opens a message window. The stored callback is neither run nor
            // cleared, and other error codes are ignored.
            case -250104:
                MessageWindow.OpenByResources(MessageWindowTypeEnum.X,
                TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.TALENTTREE_FULL_OF_TALENT_LEVEL_TITLE),
                TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.TALENTTREE_FULL_OF_TALENT_LEVEL_CONTENT),
                null, "確  定", null, false, "取  消", " ", -1, true, FrontView.Priority.Depth500);
                break;
        }
    }
    #endregion

    #region 天賦升星
    public void SendUpgradeTalentStarRankPacket(int sequence_, System.Action ReceiveEvent_)
    {
        UpgradeTalentNodeStarRankPacket sendPacket_ = new UpgradeTalentNodeStarRankPacket();
        sendPacket_.partnerId = partner.id;
        sendPacket_.sequenceId = sequence_;

        thisTimeDoingSequence = sequence_;
        recUpTalentNodeToDo = ReceiveEvent_;

        View.SendPacketToServer<UpgradeTalentNodeStarRankPacketRes>(sendPacket_, new System.Action<UpgradeTalentNodeStarRankPacketRes>(ReceiveUpgradeTalentStarRankRes), true);
    }

    public void ReceiveUpgradeTalentStarRankRes(UpgradeTalentNodeStarRankPacketRes packetRes_)
    {
        switch (packetRes_.errorCode)
        {
            case 0:
                // False after a star rank success and true after a level success. PointUpgradeProc
                // passes it to PlayUpgradeEffect.
                isUpLv = false;
                TalentTree expendStarTalentTree_ = partner.talentTrees.FirstOrDefault(x => x.sequence == thisTimeDoingSequence);

                // The money deducted is the rankUpCost of the row for the new star rank.
                expendStarTalentTree_.starRank += 1;
                TalentData thisTalent_ = TeldatiaModuleManager.dataModule.partnerService.GetTalentDataByPartnerIDAndSequence(partner.id, thisTimeDoingSequence, expendStarTalentTree_.lv, expendStarTalentTree_.starRank);

                TeldatiaModuleManager.dataModule.playerService.Money -= thisTalent_.rankUpCost;

                if (recUpTalentNodeToDo != null)
                {
                    recUpTalentNodeToDo();
                    recUpTalentNodeToDo = null;
                }
                
                break; 
            // For this code the callback still runs, with no local change. Other codes do nothing.
            case -250503:
                if (recUpTalentNodeToDo != null)
                {
                    recUpTalentNodeToDo();
                    recUpTalentNodeToDo = null;
                }
                break;
        }
    }
    #endregion

    public void CheckTalentPointPlayAnim(bool isUpLv_)
    {
        // Reads the sequence stored by the last send, so it must run before another request
        // replaces it. If no data row is found, the sequence is cleared and nothing plays.
        TalentTree talent_ = partner.talentTrees.FirstOrDefault(x => x.sequence == thisTimeDoingSequence);
        TalentData data_ = TeldatiaModuleManager.dataModule.partnerService.GetTalentDataByPartnerIDAndSequence(partner.id, thisTimeDoingSequence, talent_.lv, talent_.starRank);
        if (data_ == null)
        {
            thisTimeDoingSequence = -1;
            return;
        }

        // 代表此次進行之不是獲得天賦而是開啟天賦視窗
        if (data_.location != thisTimeDoingSequence)
        {
            // This return leaves thisTimeDoingSequence set.
            return;
        }

        SingleTalentController talentUI_ = talentControllers.FirstOrDefault(x => x != null && x.TALENT_TREE != null && x.TALENT_TREE.sequence == talent_.sequence);

        // Only a level upgrade that reaches level 1 closes the learning window and plays the full
        // line and point sequence. Every other result waits for the info window to close.
        if (talent_.lv == 1 && isUpLv_)
        {
            openTalentWindow.OnCloseButtonClickedToDo(); 
            StartCoroutine("NormalPointOpenProc", talentUI_);
        }
        else
        {
            needToUpdatePointAfterCloseTalentInfoWindow = true;
        }

        thisTimeDoingSequence = -1;
    }

    IEnumerator NormalPointOpenProc(SingleTalentController singleTalentUI_)
    {
        // Input stays off for the whole sequence. With a secondary line that is about 1.0 + 1.5 =
        // 2.5 seconds before the ability animation.
        SwitchPointAndButton(false);

        // This call starts the fill animations. Without the wait, CheckLines would set those lines
        // to full at once, because their shine is already off.
        LineAnimationStatus lineAnimationStatus_ = CheckNeedToWaitLineFillAnim();

        if (lineAnimationStatus_ == LineAnimationStatus.PlayAnimationWithSecondaryLine)
        {
            yield return new WaitForSeconds(waitTime_WithSecondaryLine);
        }

        if (lineAnimationStatus_ == LineAnimationStatus.PlayNormalAnimation)
        {
            yield return new WaitForSeconds(waitTime_Line);
        }

        // Refreshes every line, so lines unblocked by the new point turn to shining.
        CheckLines();

        singleTalentUI_.PlayUpgradeEffect(true);
        yield return new WaitForSeconds(waitTime_UpgradeEffect);

        // Shown after the effect, comparing against the values from the last animation or from
        // opening.
        CheckShowAbilityUpgradeAnimation();

        CheckPoint();
        CheckRedCircle();

        SwitchPointAndButton(true);
    }

    IEnumerator PointUpgradeProc(SingleTalentController singleTalentUI_)
    {
        SwitchPointAndButton(false);

        // Lines and abilities are not rechecked on this path; only the points are refreshed.
        singleTalentUI_.PlayUpgradeEffect(isUpLv);
        yield return new WaitForSeconds(waitTime_UpgradeEffect);

        CheckPoint();

        SwitchPointAndButton(true);
    }

    /// <summary>
    /// Plain delay coroutine for callers that yield on it.
    /// </summary>
    IEnumerator Wait(float waitTime_)
    {
        yield return new WaitForSeconds(waitTime_);
    }

    public void CheckTalentPointPlayAnimAfterCloseWindow(int sequence_)
    {
        if (!needToUpdatePointAfterCloseTalentInfoWindow)
            return;

        // Cleared before the lookup, so a sequence with no controller still consumes the flag.
        needToUpdatePointAfterCloseTalentInfoWindow = false;

        SingleTalentController talentUI_ = talentControllers.FirstOrDefault(x => x != null && x.TALENT_TREE != null && x.TALENT_TREE.sequence == sequence_);

        if (talentUI_ == null)
            return;

        TeldatiaModuleManager.audioMoule.PlaySE("se_gifted_cyclowarp");

        StartCoroutine("PointUpgradeProc", talentUI_);
    }

    public void CheckShowAbilityUpgradeAnimation()
    {
        PartnerTotalAbility currPartnerTotalAbility_ = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerTotalAbility(partner);
        newBattlePower = currPartnerTotalAbility_.battlePower;
        newPartnerAbilities = TeldatiaModuleManager.dataModule.partnerService.GetPartnerAbilitiesDictionary(currPartnerTotalAbility_);

        AbilityUpgradeAnimationController.Inst.OpenAbilityUpgradeAnimationWithBattlePower(prevPartnerAbilities, newPartnerAbilities, prevBattlePower, newBattlePower);

        // The new values become the baseline. Keys that exist only in the old set keep their old
        // values.
        prevBattlePower = newBattlePower;
        foreach (var item in newPartnerAbilities.Keys)
        {
            if (prevPartnerAbilities.ContainsKey(item))
            {
                prevPartnerAbilities[item] = newPartnerAbilities[item];
            }
            else
            {
                prevPartnerAbilities.Add(item, newPartnerAbilities[item]);
            }
        }
    }

    /// <summary>
    /// 發包洗天賦點請求
    /// </summary>
    public void SendResetTalentTreePacket()
    {
        ResetTalentTreePacket resetTalentTreePacket = new ResetTalentTreePacket();
        resetTalentTreePacket.partnerId = partner.id;

        // Input stays off until the reply. ReceiveResetTalentTreePacket turns it back on and calls
        // SetGesture for any error code.
        SwitchPointAndButton(false);

        View.SendPacketToServer<ResetTalentTreePacketRes>(resetTalentTreePacket, new System.Action<ResetTalentTreePacketRes>(ReceiveResetTalentTreePacket), true);
    }

    /// <summary>
    /// 接收洗天賦點請求
    /// </summary>
    public void ReceiveResetTalentTreePacket(ResetTalentTreePacketRes packetRes_)
    {
        switch (packetRes_.errorCode)
        {
            case 0:
                TeldatiaModuleManager.audioMoule.PlaySE("se_gifted_reset");

                int totalReturnPoint_ = 0;

                for (int i = 0; i < partner.talentTrees.Count; i++)
                {
                    // Rows for this location at the current star rank, in table order, with row j
                    // taken as level j + 1. At least one row is needed, because row 0 decides the
                    // reset level.
                    TalentData[] talentData_ = partner.detail.talent.Where(x => x.location == partner.talentTrees[i].sequence && x.rank == partner.talentTrees[i].starRank).ToArray();
                    for (int j = 0; j < talentData_.Length; j++)
                    {
                        // A default-open first level cost nothing, so nothing is refunded for it.
                        if (talentData_[j].defaultOpen == 1 && j == 0)
                            continue;

                        // Costs are summed for each level reached. With costs 3, 5 and 8, level 2
                        // refunds 8. If row 0 is default-open, level 3 refunds 5 + 8 = 13 and
                        // resets to 1.
                        if (partner.talentTrees[i].lv >= j + 1)
                        {
                            totalReturnPoint_ += talentData_[j].costPoint;
                        }
                        else
                        {
                            break;
                        }
                    }

                    if (talentData_[0].defaultOpen == 1)
                    {
                        partner.talentTrees[i].lv = 1;
                    }
                    else
                    {
                        partner.talentTrees[i].lv = 0;
                    }
                }

                // The refund goes to TalentPoint, then lines, points and the final marker are
                // redrawn from the reset levels.
                partner.TalentPoint += totalReturnPoint_;

                CheckLines();
                CheckPoint();
                CheckRedCircle();
                break;
        }

        // Runs for any error code, restoring the gestures and input disabled by
        // SendResetTalentTreePacket.
        SetGesture();
        SwitchPointAndButton(true);
    }
}
