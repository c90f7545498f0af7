/*
 * Runs the team-editing screen, where the player fills an ordered row of team slots from a
 * scrollable list of owned partners. OpenEditTeamUI loads the list-entry prefab if needed, then
 * UpdateContent fills the slots from the saved team for the current open type and builds one list
 * entry per owned partner. JoinToTeam, LeaveTeam and the AutoTeam coroutine move partners between
 * list and slots, keep each entry's join state in step, play a fly-over animation and refresh the
 * summed battle power. In the TrialTower mode every slot and entry also carries an HP mask. The
 * confirm button hands the slot IDs to the service that matches the open type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Packet;

/// <summary>
/// MonoBehaviour behind the team editor; teamMemberUIs and joinPartners are the two views it keeps
/// in step, and openType chooses which data service supplies and receives the team.
/// </summary>
public class EditTeamUI : MonoBehaviour {
    enum SortPartnerType {
        Physic,
        Shoot,
        Magic,
    }
    SortPartnerType currentSortType;
    [SerializeField]
    protected List<SingleTeamMember> teamMemberUIs = new List<SingleTeamMember>();
    /// <summary>
    /// One entry per owned partner, built in UpdateContent and destroyed in CloseEditTeamUI; its
    /// order is the display order that SortPartnerList writes back into the grid.
    /// </summary>
    List<SingleJoinPartner> joinPartners = new List<SingleJoinPartner>();
    /// <summary>
    /// Prefab for a list entry; it stays null until the LoadAsset callback stores it, and
    /// OpenEditTeamUI polls for that before building the list.
    /// </summary>
    GameObject singleJoinPartner;

    [SerializeField]
    UIButton backButton;
    [SerializeField]
    UIButton homeButton;
    [SerializeField]
    UIGrid partnerListGrid;
    [SerializeField]
    GameObject partnerAnimObject;
    [SerializeField]
    UITexture partnerAnimIcon;
    [SerializeField]
    TweenPosition partnerAnimTP;
    [SerializeField]
    UILabel teamBattlePower;
    [SerializeField]
    UIButton autoEditButton;
    [SerializeField]
    UIButton confirmEditButton;

    /// <summary>
    /// The three sort keys currently applied to the partner list; SortPartnerList compares against
    /// them to skip work and hands them to the sort window so it opens on the current choice.
    /// </summary>
    PartnerService.PartnerListSortType primarySortType;
    PartnerService.PartnerListSortType secondarySortType;
    PartnerService.PartnerListSortType thirdSortType;
    [SerializeField]
    UIButton openSelectSortConditionWindowButton;
    [SerializeField]
    SelectPartnerListSortConditionWindow selectSortConditionWindow;

    /// <summary>
    /// Flipped by both kill-title buttons and reset on close; public so other components can read
    /// whether kill titles are currently shown.
    /// </summary>
    public bool isShowKillTitle = false;
    [SerializeField]
    UIButton switchPartnerRaceKillTitleButton;
    [SerializeField]
    GameObject switchPartnerRaceKillTitleButtonHint;
    [SerializeField]
    UIButton switchPartnerStyleKillTitleButton;
    [SerializeField]
    GameObject switchPartnerStyleKillTitleButtonHint;

    [SerializeField]
    NewBattleAdjustSystem battleAdjustSystem;

    /// <summary>
    /// Set by SetupOpenType; UpdateContent, the join and leave handlers, AutoTeam and the confirm
    /// handler all branch on it, so it has to be set before the screen opens.
    /// </summary>
    NewBattleAdjustSystem.OpenBattleAdjustSystemType openType;

    /// <summary>
    /// Starts loading the list-entry prefab at once and wires the five buttons; the handlers are
    /// replaced rather than added, so repeated Start calls do not stack them.
    /// </summary>
    void Start() {
        StartCoroutine(LoadUI());
        EventDelegate.Set(confirmEditButton.onClick, OnConfirmEditButtonClickedToDo);
        EventDelegate.Set(autoEditButton.onClick, OnAutoEditTeamButtomClickedToDo);
        EventDelegate.Set(openSelectSortConditionWindowButton.onClick, OnOpenSelectSortConditionWindowButtonClickedToDo);
        EventDelegate.Set(switchPartnerRaceKillTitleButton.onClick, OnswitchPartnerRaceKillTitleButtonClicked);
        EventDelegate.Set(switchPartnerStyleKillTitleButton.onClick, OnswitchPartnerStyleKillTitleButtonClicked);
    }

    /// <summary>
    /// Waits on ViewManager's coroutine runner for the asset load; if nothing is returned it logs
    /// and leaves singleJoinPartner null, which keeps WaitUILoading polling.
    /// </summary>
    IEnumerator LoadUI() {
        yield return ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset("SingleJoinPartner", delegate (GameObject go_) {
            if (go_ == null) {
                TeldatiaDebug.Log("沒載到SingleJoinPartner");
                return;
            }
            singleJoinPartner = go_;
        }));
    }

    /// <summary>
    /// If the prefab is still missing it starts a second load and a poll that calls UpdateContent
    /// once the prefab arrives; otherwise it builds the content straight away.
    /// </summary>
    public void OpenEditTeamUI() {
        gameObject.SetActive(true);
        if (singleJoinPartner == null) {
            StartCoroutine(LoadUI());
            StartCoroutine(WaitUILoading());
        }
        else {
            UpdateContent();
        }
    }
    /// <summary>
    /// Undoes UpdateContent: slots are cleared and every list entry is destroyed and forgotten, so
    /// the next open rebuilds the list without duplicate entries, and both kill-title hints and the
    /// flag go back to off.
    /// </summary>
    public void CloseEditTeamUI() {
        isShowKillTitle = false;
        for (int i = 0; i < teamMemberUIs.Count; i++) {
            teamMemberUIs[i].ClearTeamMember();
        }

        // DestroyImmediate removes the entries before the list is cleared, so no stale children
        // stay in the grid when it is rebuilt.
        for (int i = 0; i < joinPartners.Count; i++) {
            DestroyImmediate(joinPartners[i].gameObject);
        }
        joinPartners.Clear();

        switchPartnerRaceKillTitleButtonHint.SetActive(false);
        switchPartnerStyleKillTitleButtonHint.SetActive(false);

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Polls every 0.3 seconds rather than each frame; if the asset never loads this loop never
    /// ends and UpdateContent never runs.
    /// </summary>
    IEnumerator WaitUILoading() {
        while (singleJoinPartner == null) {
            yield return new WaitForSeconds(0.3f);
        }
        UpdateContent();
    }
    /// <summary>
    /// Fills the slots from the team saved for openType, shows one of the two kill-title buttons,
    /// builds a list entry for each owned partner, greys out entries that are locked or already in
    /// the team, then resets the sort keys and the battle power.
    /// </summary>
    void UpdateContent() {
        // Each branch writes teamIDs[i] into slot i, so the saved team must not hold more IDs than
        // there are slots; ArenaDefend, Arena and TrialTower show the style kill-title button, and
        // the other modes show the race one.
        if (openType == NewBattleAdjustSystem.OpenBattleAdjustSystemType.ArenaDefend) {
            long[] teamIDs = TeldatiaModuleManager.dataModule.arenaService.GetDefendTeamSelf();
            for (int i = 0; i < teamIDs.Length; i++) {
                teamMemberUIs[i].SetTeamMemberWithOpenType(teamIDs[i], openType);
            }
            switchPartnerRaceKillTitleButton.gameObject.SetActive(false);
            switchPartnerStyleKillTitleButton.gameObject.SetActive(true);
        }
        else if (openType == NewBattleAdjustSystem.OpenBattleAdjustSystemType.Arena) {
            long[] teamIDs = TeldatiaModuleManager.dataModule.arenaService.GetAttackTeamIds();
            for (int i = 0; i < teamIDs.Length; i++) {
                teamMemberUIs[i].SetTeamMemberWithOpenType(teamIDs[i], openType);
            }
            switchPartnerRaceKillTitleButton.gameObject.SetActive(false);
            switchPartnerStyleKillTitleButton.gameObject.SetActive(true);
        }
        else if (openType == NewBattleAdjustSystem.OpenBattleAdjustSystemType.TrialTower) {
            long[] teamIDs = TeldatiaModuleManager.dataModule.trialService.GetAttackTeamIds().ToArray();
            for (int i = 0; i < teamIDs.Length; i++) {
                teamMemberUIs[i].SetTeamMemberWithOpenType(teamIDs[i], openType);

                // TrialTower slots need an HP mask; the first visit creates one asynchronously
                // with CreateHpShow, and later visits update the existing mask with current HP
                // against the partner's total-ability HP.
                SingleHpMask[] hpMask = teamMemberUIs[i].GetComponentsInChildren<SingleHpMask>(true);
                if (hpMask.Length <= 0) {
                    CreateHpShow(teamMemberUIs[i].transform, teamIDs[i], teamMemberUIs[i].PARTNER_ICON_SPRITE);
                }
                else {
					int hp = TeldatiaModuleManager.dataModule.trialService.GetPlayerPartnerHP(teamIDs[i]);
					Packet.Partner teamPartner_ = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerByID(teamIDs[i]);
					int hpMax = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerTotalAbility(teamPartner_).hp;
                    hpMask[0].SetupValue(hp, hpMax, teamIDs[i], teamMemberUIs[i].PARTNER_ICON_SPRITE);
                }
            }
            switchPartnerRaceKillTitleButton.gameObject.SetActive(false);
            switchPartnerStyleKillTitleButton.gameObject.SetActive(true);
        }
        else if (openType == NewBattleAdjustSystem.OpenBattleAdjustSystemType.InfiniteBattle) {
            long[] teamIDs = TeldatiaModuleManager.dataModule.infiniteService.GetAttackTeamIds();
            for (int i = 0; i < teamIDs.Length; i++) {
                teamMemberUIs[i].SetTeamMemberWithOpenType(teamIDs[i], openType);
            }
            switchPartnerStyleKillTitleButton.gameObject.SetActive(false);
            switchPartnerRaceKillTitleButton.gameObject.SetActive(true);
        }
        else if (openType == NewBattleAdjustSystem.OpenBattleAdjustSystemType.AngelEyeBossBattle) {
            long[] teamIDs = TeldatiaModuleManager.dataModule.angelEyeService.GetAttackTeamIds();
            for (int i = 0; i < teamIDs.Length; i++) {
                teamMemberUIs[i].SetTeamMemberWithOpenType(teamIDs[i], openType);
            }
            switchPartnerStyleKillTitleButton.gameObject.SetActive(false);
            switchPartnerRaceKillTitleButton.gameObject.SetActive(true);
        }
        else {
            // Default branch, MainBattle among others: the team comes from the "MissionTeam"
            // player-prefs array that the confirm handler writes for MainBattle.
            long[] teamIDs = TeldatiaModuleManager.playerPrefsModule.GetLongArray("MissionTeam", 0L, 0L, true);
            for (int i = 0; i < teamIDs.Length; i++) {
                teamMemberUIs[i].SetTeamMemberWithOpenType(teamIDs[i], openType);
            }
            switchPartnerStyleKillTitleButton.gameObject.SetActive(false);
            switchPartnerRaceKillTitleButton.gameObject.SetActive(true);
        }

        // Builds the list in the order of partnerService.partners; curIdx only names the clone,
        // for example the third partner becomes SingleJoinPartner_2.
        Partner[] partners = TeldatiaModuleManager.dataModule.partnerService.partners;
        for (int i = 0; i < partners.Length; i++) {
            int curIdx = i;
            GameObject go = Instantiate(singleJoinPartner);
            go.name = "SingleJoinPartner_" + curIdx;
            SingleJoinPartner joinPartner = go.GetComponent<SingleJoinPartner>();
            joinPartners.Add(joinPartner);

            // Only the AngelEyeBossBattle mode asks the angel-eye service for a cleansing status;
            // every other mode passes false to the entry.
            bool friendsGuardianStatus_ = false;
            if(openType == NewBattleAdjustSystem.OpenBattleAdjustSystemType.AngelEyeBossBattle) {
                friendsGuardianStatus_ = TeldatiaModuleManager.dataModule.angelEyeService.GetCleansingPartnerStatus(partners[i].id);
            }

            joinPartner.SetJoinPartner(partners[i], friendsGuardianStatus_, this, openType);
            partnerListGrid.AddChild(go.transform);
            go.transform.localScale = new Vector3(1f, 1f, 1f);

            // Locked partners and partners already sitting in a slot are both shown as
            // unavailable; the two checks are separate, so either one alone is enough.
            if (LockedPartnerIDManager.LockedPartnerIDs.Contains(partners[i].id)) {
                joinPartner.SwitchJoinPartner(false);
            }

            if (teamMemberUIs.FirstOrDefault<SingleTeamMember>(x => x.PARTNER_ID == partners[i].id) != null) {
                joinPartner.SwitchJoinPartner(false);
            }

            // List entries get the same HP mask treatment as slots in TrialTower, creating the
            // mask on first build and refreshing it otherwise.
            if (openType == NewBattleAdjustSystem.OpenBattleAdjustSystemType.TrialTower) {
                SingleHpMask[] hpMask = go.GetComponentsInChildren<SingleHpMask>(true);
                if (hpMask.Length <= 0) {
                    CreateHpShow(go.transform, partners[i].id, joinPartner.PARTNER_ICON_SPRITE);
                }
                else {
					int hp = TeldatiaModuleManager.dataModule.trialService.GetPlayerPartnerHP(partners[i].id);
					int hpMax = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerTotalAbility(partners[i]).hp;
                    hpMask[0].SetupValue(hp, hpMax, partners[i].id, joinPartner.PARTNER_ICON_SPRITE);
                }
            }
        }

        // The keys are stored before SortPartnerList is called with the same values, so its
        // equality guard returns without reordering and the list keeps the service order.
        primarySortType = PartnerService.PartnerListSortType.PartnerID;
        secondarySortType = PartnerService.PartnerListSortType.None;
        thirdSortType = PartnerService.PartnerListSortType.None;
        SortPartnerList(primarySortType, secondarySortType, thirdSortType);
        UpdateTeamBattlePower();
    }

    /// <summary>
    /// Puts a partner into the first empty slot, refusing locked partners with a message window
    /// and, in TrialTower, partners whose HP is zero or less with a floating message.
    /// </summary>
    public void JoinToTeam(Partner partner_) {
        if (LockedPartnerIDManager.LockedPartnerIDs.Contains(partner_.id)) {
            MessageWindow.OpenByResources(MessageWindowTypeEnum.X, "此角色尚未開放!", "角色製作中，敬請期待!", null, "確  定", null, false, "取  消", " ", -1, true, FrontView.Priority.Depth500);
            return;
        }

        if (openType == NewBattleAdjustSystem.OpenBattleAdjustSystemType.TrialTower) {
            if (TeldatiaModuleManager.dataModule.trialService.GetPlayerPartnerHP(partner_.id) <= 0) {
                FloatingMessage.OpenByResources(TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.BATTLE_ADJUST_THIS_PARTNER_DEAD_MESSAGE));
                return;
            }
        }

        // Slots are scanned in order; meeting the partner in a slot before the first empty one
        // ends the call with no change, so a partner cannot be added twice to a packed team.
        for (int i = 0; i < teamMemberUIs.Count; i++) {
            if (teamMemberUIs[i].PARTNER_ID == partner_.id) {
                return;
            }
            // The animation starts before the slot is filled; the list entry is then switched off
            // and the grid repositioned so the remaining entries close the gap.
            if (teamMemberUIs[i].PARTNER_ID <= 0L) {
                PlayJoinTeamAnimation(partner_.id, i, true);
                teamMemberUIs[i].SetTeamMemberWithOpenType(partner_.id, openType);

                // Looked up by partner ID; if no entry matches, the list is left as it is and only
                // the slot and battle power change.
                var joinPartner = joinPartners.FirstOrDefault<SingleJoinPartner>(x => x.PARTNER.id == partner_.id);
                if (joinPartner != null) {
                    joinPartner.SwitchJoinPartner(false);
                    partnerListGrid.Reposition();
                }
                UpdateTeamBattlePower();

                // After the slot is filled, TrialTower adds or refreshes that slot's HP mask from
                // the trial service's HP for the new member.
                if (openType == NewBattleAdjustSystem.OpenBattleAdjustSystemType.TrialTower) {
                    SingleHpMask[] hpMask = teamMemberUIs[i].GetComponentsInChildren<SingleHpMask>(true);
                    if (hpMask.Length <= 0) {
                        CreateHpShow(teamMemberUIs[i].transform, partner_.id, joinPartner.PARTNER_ICON_SPRITE);
                    }
                    else {
                        int hp = TeldatiaModuleManager.dataModule.trialService.GetPlayerPartnerHP(teamMemberUIs[i].PARTNER_ID);
                        Partner teamPartner_ = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerByID(teamMemberUIs[i].PARTNER_ID);
                        int hpMax = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerTotalAbility(teamPartner_).hp;
                        hpMask[0].SetupValue(hp, hpMax, teamMemberUIs[i].PARTNER_ID, teamMemberUIs[i].PARTNER_ICON_SPRITE);
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// Removes the partner from its slot, returns its list entry to the joinable state, animates
    /// back to the list, then slides every later member one slot forward so filled slots stay
    /// packed.
    /// </summary>
    public void LeaveTeam(long partnerID_) {
        for (int i = 0; i < teamMemberUIs.Count; i++) {
            if (teamMemberUIs[i].PARTNER_ID == partnerID_) {
                // In TrialTower the emptied slot's mask is reset with zero HP, zero max and member
                // ID -1 before the slide begins.
                teamMemberUIs[i].ClearTeamMember();

                if (openType == NewBattleAdjustSystem.OpenBattleAdjustSystemType.TrialTower) {
                    SingleHpMask[] hpMask = teamMemberUIs[i].GetComponentsInChildren<SingleHpMask>(true);
                    hpMask[0].SetupValue(0, 0, -1, teamMemberUIs[i].PARTNER_ICON_SPRITE);
                }

                var joinPartner = joinPartners.FirstOrDefault<SingleJoinPartner>(x => x.PARTNER.id == partnerID_);
                if (joinPartner != null) {
                    joinPartner.SwitchJoinPartner(true);
                    partnerListGrid.Reposition();
                }
                // The animation goes from the vacated slot to the entry's list position, using the
                // slot index found above.
                PlayJoinTeamAnimation(partnerID_, i, false);

                // 重整隊伍:重新隊伍
                for (int j = i; j < teamMemberUIs.Count; j++) {
                    // Worked example: slots [A, B, C], remove A at i = 0; j = 0 copies B into slot
                    // 0 and clears slot 1, j = 1 copies C into slot 1 and clears slot 2, j = 2
                    // stops here, giving [B, C, empty].
                    if (j + 1 >= teamMemberUIs.Count) {
                        break;
                    }
                    // In TrialTower the HP mask moves with the member: slot j's mask takes the
                    // next member's HP and max HP, and slot j + 1's mask is reset to zero before
                    // the IDs are moved.
                    if (teamMemberUIs[j + 1].PARTNER_ID > 0L) {
                        if (openType == NewBattleAdjustSystem.OpenBattleAdjustSystemType.TrialTower) {
                            SingleHpMask[] hpMask1 = teamMemberUIs[j].GetComponentsInChildren<SingleHpMask>(true);
                            int hp1 = TeldatiaModuleManager.dataModule.trialService.GetPlayerPartnerHP(teamMemberUIs[j + 1].PARTNER_ID);
                            Partner teamPartner1_ = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerByID(teamMemberUIs[j + 1].PARTNER_ID);
                            int hpMax1 = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerTotalAbility(teamPartner1_).hp;
                            hpMask1[0].SetupValue(hp1, hpMax1, teamMemberUIs[j + 1].PARTNER_ID, teamMemberUIs[j].PARTNER_ICON_SPRITE);

                            SingleHpMask[] hpMask2 = teamMemberUIs[j + 1].GetComponentsInChildren<SingleHpMask>(true);
                            hpMask2[0].SetupValue(0, 0, -1, null);
                        }
                        teamMemberUIs[j].SetTeamMemberWithOpenType(teamMemberUIs[j + 1].PARTNER_ID, openType);
                        teamMemberUIs[j + 1].ClearTeamMember();
                    }
                    else {                        
                        // When the next slot is empty nothing moves, and in TrialTower slot j's
                        // mask is only created or refreshed.
                        if (openType == NewBattleAdjustSystem.OpenBattleAdjustSystemType.TrialTower) {
                            SingleHpMask[] hpMask = teamMemberUIs[j].GetComponentsInChildren<SingleHpMask>(true);
                            if (hpMask.Length <= 0) {
                                CreateHpShow(teamMemberUIs[i].transform, teamMemberUIs[j].PARTNER_ID, joinPartner.PARTNER_ICON_SPRITE);
                            }
                            else {
                                int hp = TeldatiaModuleManager.dataModule.trialService.GetPlayerPartnerHP(teamMemberUIs[j].PARTNER_ID);
                                Partner teamPartner_ = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerByID(teamMemberUIs[j + 1].PARTNER_ID);
                                int hpMax = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerTotalAbility(teamPartner_).hp;
                                hpMask[0].SetupValue(hp, hpMax, teamMemberUIs[j].PARTNER_ID, teamMemberUIs[j].PARTNER_ICON_SPRITE);
                            }
                        }                        
                    }

                    

                }

                // Battle power is recalculated once, after the whole slide, and the outer loop
                // stops at the first slot holding the partner.
                UpdateTeamBattlePower();
                break;
            }
        }
    }

    // isJoinToTeam_ true = join, false = leave
    void PlayJoinTeamAnimation(long partnerID_, int targetMemberNo_, bool isJoinToTeam_) {
        // Flies the partner's icon between its list entry and the target slot; true goes list to
        // slot, false goes slot to list.
        PartnerData partnerData_ = TeldatiaModuleManager.dataModule.partnerService.GetPartnerDataByID(partnerID_);
        GUIModule.SetTexture(partnerAnimIcon, partnerData_.icon);

        SingleJoinPartner joinPartner_ = joinPartners.FirstOrDefault<SingleJoinPartner>(x => x.PARTNER.id == partnerData_.id);
        // A helper object takes the entry's local position under the entry's own parent and is
        // then reparented to this screen; setting Transform.parent keeps the world position, so
        // its localPosition becomes the entry's position in this screen's space.
        GameObject noteObjets = new GameObject();
        noteObjets.transform.parent = joinPartner_.transform.parent;
        noteObjets.transform.localPosition = joinPartner_.transform.localPosition;
        noteObjets.transform.localScale = Vector3.one;
        // Once reparented, the helper's localPosition is read as a point in this screen's
        // coordinates; the slot helper below repeats the same conversion.
        noteObjets.transform.parent = transform;
        Vector3 joinObjectPos_= noteObjets.transform.localPosition;

        SingleTeamMember targetMember = teamMemberUIs[targetMemberNo_];
        GameObject noteObjets2 = new GameObject();
        noteObjets2.transform.parent = targetMember.transform.parent;
        noteObjets2.transform.localPosition = targetMember.transform.localPosition;
        noteObjets2.transform.localScale = Vector3.one;
        noteObjets2.transform.parent = transform;
        Vector3 teamObjectPos_ = noteObjets2.transform.localPosition;

        // The direction only swaps the tween's from and to; both points are already in the
        // animated object's parent space.
        if (isJoinToTeam_) {
            partnerAnimTP.from = new Vector3(joinObjectPos_.x, joinObjectPos_.y, joinObjectPos_.z);
            partnerAnimTP.to = new Vector3(teamObjectPos_.x, teamObjectPos_.y, teamObjectPos_.z);
        }
        else {
            partnerAnimTP.from = new Vector3(teamObjectPos_.x, teamObjectPos_.y, teamObjectPos_.z);
            partnerAnimTP.to = new Vector3(joinObjectPos_.x, joinObjectPos_.y, joinObjectPos_.z);
        }

        // The tween is reset before the object is shown, so a new join or leave always starts from
        // its own beginning.
        partnerAnimTP.ResetToBeginning();
        partnerAnimObject.gameObject.SetActive(true);
        partnerAnimTP.PlayForward();
        // The two helpers exist only to convert positions and are destroyed once the tween
        // endpoints have been copied.
        DestroyImmediate(noteObjets);
        DestroyImmediate(noteObjets2);
        // Started by name; after 0.2 seconds the coroutine below hides the flying icon.
        StartCoroutine("WaitAndClosePartnerAnim");
    }

    /// <summary>
    /// Hides the flying icon after 0.2 seconds and moves it back to the tween's start.
    /// </summary>
    IEnumerator WaitAndClosePartnerAnim() {
        yield return new WaitForSeconds(0.2f);
        partnerAnimObject.transform.localPosition = partnerAnimTP.from;
        partnerAnimObject.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sums battlePower over filled slots whose partner the partner service can still find, then
    /// shows the total; for example 1200, 800 and an empty slot show 2000.
    /// </summary>
    protected virtual void UpdateTeamBattlePower() {
        int power = 0;
        for (int i = 0; i < teamMemberUIs.Count; i++) {
            if (teamMemberUIs[i].PARTNER_ID > 0L) {
                Partner joinPartner = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerByID(teamMemberUIs[i].PARTNER_ID);
                if (joinPartner != null) {
                    power += TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerTotalAbility(joinPartner).battlePower;
                }
            }
        }
        teamBattlePower.text = power.ToString();
    }

    /// <summary>
    /// Collects slot IDs in slot order, empty slots included, and hands them to the store that
    /// matches openType; MainBattle, Arena, TrialTower and InfiniteBattle then reopen the battle
    /// set view.
    /// </summary>
    public virtual void OnConfirmEditButtonClickedToDo() {
        long[] newTeamIds = teamMemberUIs.Select(x => x.PARTNER_ID).ToArray();
        // MainBattle writes to the same "MissionTeam" key that UpdateContent reads in its default
        // branch.
        if (openType == NewBattleAdjustSystem.OpenBattleAdjustSystemType.MainBattle) {
            // 調整隊伍
            TeldatiaModuleManager.playerPrefsModule.SetLongArray("MissionTeam", true, newTeamIds);
            battleAdjustSystem.OpenBattleSet();
        }
        else if (openType == NewBattleAdjustSystem.OpenBattleAdjustSystemType.Arena) {
            TeldatiaModuleManager.dataModule.arenaService.SetupAttackTeam(newTeamIds);
            battleAdjustSystem.OpenBattleSet();
        }
        else if (openType == NewBattleAdjustSystem.OpenBattleAdjustSystemType.ArenaDefend) {
            // Counts slots holding -1; three or more such slots block saving with an error window,
            // and anything below three goes on to the server.
            int restCount = newTeamIds.Where(x => x == -1).Count();
            if (restCount >= 3) {
                var dataModule = TeldatiaModuleManager.dataModule;
                MessageWindow.OpenByResources(MessageWindowTypeEnum.X,
                    dataModule.GetGameText(GameTextEnum.ARENA_DEFEND_TEAM_ERROR),
                    dataModule.GetGameText(GameTextEnum.ARENA_DEFEND_TEAM_EMPTY),
                    null, "確  定", null, false, "取  消", " ", -1, true, FrontView.Priority.Depth500);
            }
            else {
                // The loading animation covers the request and is closed in the callback; an
                // errorCode of 0 switches to the arena view with the success change type, and any
                // other code opens the error window.
                LoadingAnimation.Open(LoadingAnimationType.NoMask);
                TeldatiaModuleManager.dataModule.arenaService.SetupDefendTeam(newTeamIds, delegate (object _resPacket) {
                    LoadingAnimation.Close();
                    var res = _resPacket as ArenaSetDefeatTeamPacketRes;
                    if (res.errorCode == 0) {
                        TeldatiaModuleManager.guiModule.ChangeViewToArenaSystem(ArenaService.ChangeViewType.DefandTeamSuccess);
                    }
                    else {
                        var dataModule = TeldatiaModuleManager.dataModule;
                        MessageWindow.OpenByResources(MessageWindowTypeEnum.X,
                            dataModule.GetGameText(GameTextEnum.ARENA_DEFEND_TEAM_ERROR),
                            dataModule.GetGameText(GameTextEnum.ARENA_DEFEND_TEAM_WAIT),
                            null, "確  定", null, false, "取  消", " ", -1, true, FrontView.Priority.Depth500);
                    }
                });
            }
        }
        else if (openType == NewBattleAdjustSystem.OpenBattleAdjustSystemType.TrialTower) {
            // TrialTower and InfiniteBattle share the three-or-more-empty check; below three, the
            // array is stored through that mode's service.
            int restCount = newTeamIds.Where(x => x == -1).Count();
            if (restCount >= 3) {
                var dataModule = TeldatiaModuleManager.dataModule;
                MessageWindow.OpenByResources(MessageWindowTypeEnum.X,
                    "", "出戰隊伍不可為空",
                    null, "確  定", null, false, "取  消", " ", -1, true, FrontView.Priority.Depth500);
                return;
            }
            else {
                TeldatiaModuleManager.dataModule.trialService.SetupAttackTeam(newTeamIds.ToArray());
                battleAdjustSystem.OpenBattleSet();
                
            }
        }
        else if (openType == NewBattleAdjustSystem.OpenBattleAdjustSystemType.InfiniteBattle) {
            int restCount = newTeamIds.Where(x => x == -1).Count();
            if (restCount >= 3) {
                var dataModule = TeldatiaModuleManager.dataModule;
                MessageWindow.OpenByResources(MessageWindowTypeEnum.X,
                    "", "出戰隊伍不可為空",
                    null, "確  定", null, false, "取  消", " ", -1, true, FrontView.Priority.Depth500);
                return;
            }
            else {
                TeldatiaModuleManager.dataModule.infiniteService.SetupAttackTeam(newTeamIds.ToArray());
                battleAdjustSystem.OpenBattleSet();
            }
        }
        else if (openType == NewBattleAdjustSystem.OpenBattleAdjustSystemType.AngelEyeBossBattle) {
            TeldatiaModuleManager.dataModule.angelEyeService.SetupAttackTeam(newTeamIds);
            battleAdjustSystem.OpenBattleSet();
        }
    }

    /// <summary>
    /// Ignored while an auto-fill is running or when no slot is empty; otherwise it starts the
    /// AutoTeam coroutine by name.
    /// </summary>
    public void OnAutoEditTeamButtomClickedToDo() {
        if (isAnimating) {
            return;
        }

        // A slot counts as open when its PARTNER_ID is zero or negative; one open slot is enough
        // to allow auto-fill.
        bool teamIsFull = true;
        for (int i = 0; i < teamMemberUIs.Count; i++) {
            if (teamMemberUIs[i].PARTNER_ID <= 0L) {
                teamIsFull = false;
                break;
            }
        }
        if (teamIsFull) {
            return;
        }

        StartCoroutine("AutoTeam");
    }
    /// <summary>
    /// Set for the whole run of AutoTeam; it blocks a second start and pairs with the confirm, back
    /// and home buttons being disabled.
    /// </summary>
    bool isAnimating = false;
    /// <summary>
    /// Fills empty slots with the strongest available partners one at a time, with a short pause
    /// per join, while confirm and navigation buttons are disabled.
    /// </summary>
    IEnumerator AutoTeam() {
        isAnimating = true;
        confirmEditButton.isEnabled = false;
        if (backButton) {
            backButton.isEnabled = false;
        }
        if (homeButton) {
            homeButton.isEnabled = false;
        }

        // The fullness check is repeated here; a full team restores every button and the flag
        // before leaving.
        bool isTeamFull_ = true;
        for (int j = 0; j < teamMemberUIs.Count; j++) {
            if (teamMemberUIs[j].PARTNER_ID <= 0L) {
                isTeamFull_ = false;
                break;
            }
        }
        if (isTeamFull_) {
            isAnimating = false;
            confirmEditButton.isEnabled = true;
            if (backButton) {
                backButton.isEnabled = true;
            }
            if (homeButton) {
                homeButton.isEnabled = true;
            }
            yield break;
        }

        // Copies the owned partners and sorts them by total battle power, highest first, so the
        // strongest eligible partners take the first empty slots.
        List<Partner> myPartners_ = new List<Partner>();
        myPartners_.AddRange(TeldatiaModuleManager.dataModule.partnerService.partners);
        myPartners_ = myPartners_.OrderByDescending(x => TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerTotalAbility(x).battlePower).ToList();

        // Candidates already in a slot or locked are skipped; TrialTower also skips partners with
        // HP zero or less, and AngelEyeBossBattle skips those flagged by the cleansing status.
        for (int i = 0; i < myPartners_.Count; i++) {
            if (teamMemberUIs.FirstOrDefault<SingleTeamMember>(x => x.PARTNER_ID == myPartners_[i].id) != null) {
                continue;
            }

            if (LockedPartnerIDManager.LockedPartnerIDs.Contains(myPartners_[i].id)) {
                continue;
            }

            DataModule dataModule = TeldatiaModuleManager.dataModule;
            if (openType == NewBattleAdjustSystem.OpenBattleAdjustSystemType.TrialTower) {
                if (dataModule.trialService.GetPlayerPartnerHP(myPartners_[i].id) <= 0) {
                    continue;
                }
            }            

            if (openType == NewBattleAdjustSystem.OpenBattleAdjustSystemType.AngelEyeBossBattle) {
                // 被轉靂的就不能進
                if (TeldatiaModuleManager.dataModule.angelEyeService.GetCleansingPartnerStatus(myPartners_[i].id) == true) {
                    continue;
                }
            }

            // Each candidate takes the first empty slot; once the team is full the inner loop
            // finds none, so the remaining candidates change nothing.
            for (int curTeamIdx_ = 0; curTeamIdx_ < teamMemberUIs.Count; curTeamIdx_++) {
                if (teamMemberUIs[curTeamIdx_].PARTNER_ID <= 0L) {
                    PlayJoinTeamAnimation(myPartners_[i].id, curTeamIdx_, true);

                    // The pause lets the flying icon travel before the slot is filled.
                    yield return new WaitForSeconds(0.15f);

                    // After the slot is filled, the list entry is disabled, the grid repositioned
                    // and battle power refreshed, as JoinToTeam does.
                    teamMemberUIs[curTeamIdx_].SetTeamMemberWithOpenType(myPartners_[i].id, openType);

                    var joinPartner_ = joinPartners.FirstOrDefault<SingleJoinPartner>(x => x.PARTNER.id == myPartners_[i].id);
                    if (joinPartner_ != null) {
                        joinPartner_.SwitchJoinPartner(false);
                        partnerListGrid.Reposition();
                    }
                    UpdateTeamBattlePower();

                    // Unlike JoinToTeam, this uses hpMask[0] directly instead of creating a mask,
                    // so the slot's HP mask has to exist already.
                    if (openType == NewBattleAdjustSystem.OpenBattleAdjustSystemType.TrialTower) {
                        SingleHpMask[] hpMask = teamMemberUIs[curTeamIdx_].GetComponentsInChildren<SingleHpMask>(true);
                        int hp = dataModule.trialService.GetPlayerPartnerHP(teamMemberUIs[curTeamIdx_].PARTNER_ID);
                        Partner teamPartner_ = dataModule.partnerService.GetMyPartnerByID(teamMemberUIs[curTeamIdx_].PARTNER_ID);
                        int hpMax = dataModule.partnerService.GetMyPartnerTotalAbility(teamPartner_).hp;
                        hpMask[0].SetupValue(hp, hpMax, teamMemberUIs[curTeamIdx_].PARTNER_ID, teamMemberUIs[curTeamIdx_].PARTNER_ICON_SPRITE);
                    }

                    // The second pause spaces out joins before the next candidate is tried.
                    yield return new WaitForSeconds(0.1f);
                    break;
                }
            }
        }

        // Unlocks the screen after the last candidate, matching the early return taken when the
        // team was already full.
        isAnimating = false;
        confirmEditButton.isEnabled = true;
        if (backButton) {
            backButton.isEnabled = true;
        }
        if (homeButton) {
            homeButton.isEnabled = true;
        }
    }

    /// <summary>
    /// Only stores the mode; the screen uses it the next time UpdateContent, a join or leave,
    /// auto-fill or confirm runs.
    /// </summary>
    public void SetupOpenType(NewBattleAdjustSystem.OpenBattleAdjustSystemType type) {
        openType = type;
    }

    /// <summary>
    /// Instantiates an HP mask under parent_ through guiModule.CreateGameObject run by
    /// TeldatiaThread.Start; its values are filled in the callback once the object exists, using
    /// current trial HP against total-ability HP.
    /// </summary>
    void CreateHpShow(Transform parent_, long memberId_, UITexture defaultSprite) {
        TeldatiaThread.Start(TeldatiaModuleManager.guiModule.CreateGameObject("SingleHpMask", parent_, delegate (GameObject obj) {
            var trialService = TeldatiaModuleManager.dataModule.trialService;
			int hp = trialService.GetPlayerPartnerHP(memberId_);
			Partner teamPartner_ = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerByID(memberId_);
			int hpMax = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerTotalAbility(teamPartner_).hp;
            obj.GetComponent<SingleHpMask>().SetupValue(hp, hpMax, memberId_, defaultSprite);
        }));
    }

    /// <summary>
    /// Opens the sort window on the current keys and passes SortPartnerList as the callback that
    /// receives the chosen keys.
    /// </summary>
    void OnOpenSelectSortConditionWindowButtonClickedToDo() {
        selectSortConditionWindow.OpenByScene(primarySortType, secondarySortType, thirdSortType, SortPartnerList);
    }

    /// <summary>
    /// Applies up to three sort passes to the list and writes the result back into the grid; a
    /// request equal to the stored keys returns without reordering.
    /// </summary>
    public void SortPartnerList(PartnerService.PartnerListSortType primarySortType_, PartnerService.PartnerListSortType secondarySortType_, PartnerService.PartnerListSortType thirdSordType_) {
        if (primarySortType == primarySortType_ && secondarySortType == secondarySortType_ && thirdSortType == thirdSordType_) {
            return;
        }
        primarySortType = primarySortType_;
        secondarySortType = secondarySortType_;
        thirdSortType = thirdSordType_;

        // The primary pass orders by ascending ID or by descending level or star rank; any other
        // value leaves the current order.
        switch (primarySortType) {
            case PartnerService.PartnerListSortType.PartnerID:
                joinPartners = joinPartners.OrderBy(x => x.PARTNER.id).ToList();
                break;
            case PartnerService.PartnerListSortType.PartnerLv:
                joinPartners = joinPartners.OrderByDescending(x => x.PARTNER.lv).ToList();
                break;
            case PartnerService.PartnerListSortType.StarRank:
                joinPartners = joinPartners.OrderByDescending(x => x.PARTNER.starRank).ToList();
                break;
        }

        // The secondary pass puts entries whose job type ID matches first; LINQ ordering is
        // stable, so the primary order holds inside each group. Example: ID order [3 (job 2), 5
        // (job 1), 7 (job 1)] with Worrior becomes [5, 7, 3].
        switch (secondarySortType) {
            case PartnerService.PartnerListSortType.Worrior:
                joinPartners = joinPartners.OrderByDescending(x => x.PARTNER.detail.jobType.id == 1L).ToList();
                break;
            case PartnerService.PartnerListSortType.Shooting:
                joinPartners = joinPartners.OrderByDescending(x => x.PARTNER.detail.jobType.id == 2L).ToList();
                break;
            case PartnerService.PartnerListSortType.Magic:
                joinPartners = joinPartners.OrderByDescending(x => x.PARTNER.detail.jobType.id == 3L).ToList();
                break;
        }

        // The element pass runs last, so it has the strongest effect: matching elements come
        // first, and each group keeps the order produced by the earlier passes.
        switch (thirdSortType) {
            case PartnerService.PartnerListSortType.Earth:
                joinPartners = joinPartners.OrderByDescending(x => x.PARTNER.detail.elementType.id == 1).ToList();
                break;
            case PartnerService.PartnerListSortType.Water:
                joinPartners = joinPartners.OrderByDescending(x => x.PARTNER.detail.elementType.id == 2).ToList();
                break;
            case PartnerService.PartnerListSortType.Fire:
                joinPartners = joinPartners.OrderByDescending(x => x.PARTNER.detail.elementType.id == 3).ToList();
                break;
            case PartnerService.PartnerListSortType.Wind:
                joinPartners = joinPartners.OrderByDescending(x => x.PARTNER.detail.elementType.id == 4).ToList();
                break;
        }

        // Each entry is moved out to the grid's parent and added back, so the grid's children
        // follow the new list order before Reposition lays them out.
        for (int i = 0; i < joinPartners.Count; i++) {
            joinPartners[i].gameObject.transform.parent = partnerListGrid.transform.parent;
            partnerListGrid.AddChild(joinPartners[i].transform);
            joinPartners[i].transform.localScale = new Vector3(1f, 1f, 1f);
        }
        partnerListGrid.Reposition();
    }

    /// <summary>
    /// Toggles kill titles on every slot and list entry and flips the race button's hint; it shares
    /// isShowKillTitle with the style button, and only one of the two is shown for a given open
    /// type.
    /// </summary>
    private void OnswitchPartnerRaceKillTitleButtonClicked() {
        isShowKillTitle = !isShowKillTitle;

        for (int i = 0; i < teamMemberUIs.Count; i++) {
            teamMemberUIs[i].SwitchKillTitle();
        }
        for (int i = 0; i < joinPartners.Count; i++) {
            joinPartners[i].SwitchKillTitle();
        }

        switchPartnerRaceKillTitleButtonHint.SetActive(!switchPartnerRaceKillTitleButtonHint.activeSelf);
    }

    /// <summary>
    /// Same toggle as the race button, but it flips the style button's hint; these two handlers
    /// differ only in the hint object they switch.
    /// </summary>
    private void OnswitchPartnerStyleKillTitleButtonClicked() {
        isShowKillTitle = !isShowKillTitle;

        for (int i = 0; i < teamMemberUIs.Count; i++) {
            teamMemberUIs[i].SwitchKillTitle();
        }
        for (int i = 0; i < joinPartners.Count; i++) {
            joinPartners[i].SwitchKillTitle();
        }

        switchPartnerStyleKillTitleButtonHint.SetActive(!switchPartnerStyleKillTitleButtonHint.activeSelf);
    }
}
