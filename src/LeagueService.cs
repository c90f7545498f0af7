/*
 * Keeps a client copy of the player's league state. Almost every public action sends a packet
 * through View.SendPacketToServer. Only when the reply's errorCode is 0 does it apply the same
 * change to the local fields, and then it hands the code to the caller's callback, so views read
 * the new values without asking again. Two broadcasts registered in Initialize update the feast
 * end time and the joined league from the server's side. ClearData resets the guild fields after
 * leaving or disbanding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Packet;

/// <summary>
/// Keeps the guild the player belongs to and answers lookups on the guild tables.
/// </summary>
public class LeagueService : ServiceBase, ILeagueService {

    /// <summary>
    /// Zero or less means no league. Set by the init packet, by a join answer broadcast and by
    /// GetInfoReady; reset to 0 by ClearData.
    /// </summary>
    private int leagueId;
    private int leagueLevel;
    private string leagueName;
    /// <summary>
    /// Null until GetInfoReady succeeds, and null again after ClearData. The getters that read it
    /// fall back to 0 or an empty string.
    /// </summary>
    private LeagueInfo leagueInfo;
    private LeagueMyInfo myInfo = new LeagueMyInfo();
    private int foundation;
    private long totalContribution;
    private long experience;
    private string announcement;
    private List<LeagueEventLog> eventLogs = new List<LeagueEventLog>();
    /// <summary>
    /// Time of the newest log entry the player has seen. ClearData does not reset it, so it still
    /// compares against logs fetched later.
    /// </summary>
    private long lastSeenLogTime;
    private bool hasNewEventLog;
    private bool hasNewAskJoin;
    private bool hadFinishedEating;
    /// <summary>
    /// MinValue means no feast time has arrived yet, so IsFeastTimeClosed stays true until one
    /// does.
    /// </summary>
    private DateTime feastEndedTime = DateTime.MinValue;
    /// <summary>
    /// Task uses left. Filled from the level table only when it and the task list are both empty;
    /// lowered by one for each finished task.
    /// </summary>
    private int remainTaskTimes;
    private List<long> taskIds = new List<long>();
    /// <summary>
    /// Starts empty, not null, so the lookups below can call Any and FirstOrDefault before the list
    /// is fetched.
    /// </summary>
    private LeagueResearch[] researchList = new LeagueResearch[0];
    private List<LeagueMemberInfo> members = new List<LeagueMemberInfo>();
    /// <summary>
    /// Leagues the player has asked to join, keyed by id. Cleared once a league is created or a
    /// join is accepted.
    /// </summary>
    private Dictionary<int, LeagueInfo> askJoinLeagues = new Dictionary<int, LeagueInfo>();
    /// <summary>
    /// Every league shown in a list reply, keyed by id, so AskForJoin can store the full entry.
    /// Cleared by ExitView.
    /// </summary>
    private Dictionary<int, LeagueInfo> seenLeagues = new Dictionary<int, LeagueInfo>();
    /// <summary>
    /// Several listeners can wait for a join answer. The feast and homepage events hold one
    /// callback each, and each register call replaces it.
    /// </summary>
    private List<Action<int>> joinAcceptRejectEvents = new List<Action<int>>();
    private Action<long> feastOpenEvent;
    private Action<long> feastUseEvent;
    private Action updateHomepageEvent;
    private LeagueBattleGetBattleOpenStatePacketRes battleOpenState;

    public override void Initialize() {
        INetworkModule network = TeldatiaModuleManager.networkModule;
        // Handlers are hooked up at initialization and stay for the life of the service; nothing
        // here removes them.
        network.AddPacketHandler<LeagueOpenFeastPacketBc>(OnLeagueOpenFeastPacketBc, -1);
        network.AddPacketHandler<LeagueJoinAnswerPacketBc>(OnLeagueJoinAnswerPacketBc, -1);
    }

    /// <summary>
    /// Only the id and name come from the init packet. The rest keeps its defaults until
    /// GetInfoReady.
    /// </summary>
    public void OnInitializePacket(LeagueInitPacket initPacket) {
        leagueId = initPacket.leagueId;
        leagueName = initPacket.leagueName;
    }

    void OnLeagueOpenFeastPacketBc(LeagueOpenFeastPacketBc packet) {
        // Converted to local time for the comparisons against timeModule.Now, while the listener
        // gets the raw server value.
        feastEndedTime = TeldatiaModuleManager.timeModule.ConvertToLocalTime(packet.feastEndTime);
        hadFinishedEating = false;
        if (feastOpenEvent != null) {
            feastOpenEvent(packet.feastEndTime);
        }
    }

    /// <summary>
    /// The player's request to join was accepted.
    /// </summary>
    void OnLeagueJoinAnswerPacketBc(LeagueJoinAnswerPacketBc packet) {
        leagueId = packet.leagueId;
        askJoinLeagues.Clear();
        // Only a positive time replaces feastEndedTime; otherwise the previous value stays.
        if (packet.feastEndTime > 0) {
            feastEndedTime = TeldatiaModuleManager.timeModule.ConvertToLocalTime(packet.feastEndTime);
        }
        if (updateHomepageEvent != null) {
            updateHomepageEvent();
        }
    }

    public int LeagueId {
        get { return leagueId; }
    }

    public string LeagueName {
        get { return leagueName; }
    }

    public int LeagueLevel {
        get { return leagueLevel; }
    }

    public bool HadFinishedEating {
        get { return hadFinishedEating; }
    }

    public DateTime FeastEndedTime {
        get { return feastEndedTime; }
    }

    public bool IsFeastTimeClosed {
        // Example: with feastEndedTime at 20:00 local, this is false at 19:59 and true from 20:00
        // on.
        get { return TeldatiaModuleManager.timeModule.Now >= feastEndedTime; }
    }

    public bool IsFeastCanUsed {
        // True only while the feast runs and this player has not eaten. Eating sets
        // hadFinishedEating, and a newly opened feast clears it.
        get { return !IsFeastTimeClosed && !hadFinishedEating; }
    }

    public int MemberCount {
        get { return leagueInfo == null ? 0 : leagueInfo.memberCount; }
    }

    public int Foundation {
        get { return foundation; }
        set { foundation = value; }
    }

    public long TotalContribution {
        get { return totalContribution; }
    }

    public long Experience {
        get { return experience; }
    }

    /// <summary>
    /// The league's event log, newest first.
    /// </summary>
    public List<LeagueEventLog> GetEventLogToShow {
        // Sorts a new copy on each call, so callers can change the returned list without touching
        // eventLogs.
        get { return eventLogs.OrderByDescending(x => x.time).ToList(); }
    }

    /// <summary>
    /// Set when the log holds an event newer than the newest one seen; clearing it marks them seen.
    /// </summary>
    public bool HasNewEventLog {
        get { return hasNewEventLog; }
        set {
            hasNewEventLog = value;
            // Only false records a seen time, taken as the largest log time. Setting true keeps
            // lastSeenLogTime, and an empty log leaves it unchanged.
            if (!value && eventLogs.Count > 0) {
                lastSeenLogTime = eventLogs.Max(x => x.time);
            }
        }
    }

    /// <summary>
    /// A guild id of 0 or less means the player has no guild.
    /// </summary>
    public bool IsAlreadyJoin() {
        return leagueId > 0;
    }

    public void CreateLeague(string name, Action<int> errorCode) {
        View.SendPacketToServer<LeagueCreatePacketRes>(new LeagueCreatePacket() { leagueName = name }, res => {
            if (res.errorCode == 0) {
                leagueName = name;
                askJoinLeagues.Clear();
                // On success the creation cost is taken from the local bag as a negative amount of
                // the item; the parameter value is cast to int first.
                dataModule.bagService.AddItem(Constants.ItemId.SHOP_COIN, -(int)ParameterData.Find(ParameterEnum.LEAGUE_CREAT_COST));
            }
            errorCode(res.errorCode);
        });
    }

    /// <summary>
    /// Asks for the league's information, members' own class, funds and event log.
    /// </summary>
    public void GetInfoReady(Action<int> errorCode) {
        View.SendPacketToServer<LeagueGetInfomationPacketRes>(new LeagueGetInfomationPacket(), res => {
            if (res.errorCode == 0) {
                leagueInfo = res.leagueInfo;
                // The id, name and level are taken from leagueInfo, so they match the fetched
                // league.
                leagueId = res.leagueInfo.id;
                leagueName = res.leagueInfo.name;
                leagueLevel = res.leagueInfo.lv;
                myInfo = res.myInfo;
                foundation = res.foundation;
                totalContribution = res.totalContribution;
                experience = res.exp;
                announcement = res.announcement;
                eventLogs = new List<LeagueEventLog>(res.logs);
                // Example: with lastSeenLogTime 100 and fetched times 90 and 120, the log is
                // marked new; if every time is 100 or less, it is not.
                hasNewEventLog = eventLogs.Any(x => x.time > lastSeenLogTime);
                LeagueLevelData levelData = GetLevelDataNow();
                // Filled only while both the count and the task list are empty, so a later fetch
                // does not reset a count already in use.
                if (remainTaskTimes == 0 && taskIds.Count == 0 && levelData != null) {
                    remainTaskTimes = levelData.missionTimes;
                }
                // A second request stores the battle state without being awaited. The caller's
                // callback below may run before it arrives, and the battle getters use their
                // defaults until then.
                View.SendPacketToServer<LeagueBattleGetBattleOpenStatePacketRes>(new LeagueBattleGetBattleOpenStatePacket(), state => battleOpenState = state);
            }
            errorCode(res.errorCode);
        });
    }

    /// <summary>
    /// A page of leagues from index on, and the leagues the player has asked to join.
    /// </summary>
    public void GetDefaultJoinList(int index, Action<int, List<LeagueInfo>, List<LeagueInfo>> result) {
        View.SendPacketToServer<LeagueGetListPacketRes>(new LeagueGetListPacket() { nowCount = index }, res => {
            Remember(res.leagues);
            // Leagues already asked to join are removed from the page and passed separately as the
            // full askJoinLeagues list.
            result(res.errorCode, res.leagues.Where(x => !askJoinLeagues.ContainsKey(x.id)).ToList(), askJoinLeagues.Values.ToList());
        });
    }

    public void GetSearchJoinList(string searchMsg, int index, Action<int, List<LeagueInfo>> result) {
        View.SendPacketToServer<LeagueSearchPacketRes>(new LeagueSearchPacket() { keyword = searchMsg, nowCount = index }, res => {
            Remember(res.leagues);
            result(res.errorCode, res.leagues);
        });
    }

    void Remember(List<LeagueInfo> leagues) {
        foreach (LeagueInfo league in leagues) {
            // An id seen again replaces the older entry.
            seenLeagues[league.id] = league;
        }
    }

    public void AskForJoin(int leagueId, Action<int> errorCode) {
        View.SendPacketToServer<LeagueJoinPacketRes>(new LeagueJoinPacket() { leagueId = leagueId }, res => {
            if (res.errorCode == 0) {
                LeagueInfo league;
                seenLeagues.TryGetValue(leagueId, out league);
                // If the league was never listed, a stub holding only its id is stored, so
                // IsAlreadyAskJoin still finds it.
                askJoinLeagues[leagueId] = league ?? new LeagueInfo() { id = leagueId };
            }
            errorCode(res.errorCode);
        });
    }

    public void CancelForJoin(int leagueId, Action<int> errorCode) {
        View.SendPacketToServer<LeagueCancelJoinPacketRes>(new LeagueCancelJoinPacket() { leagueId = leagueId }, res => {
            if (res.errorCode == 0) {
                askJoinLeagues.Remove(leagueId);
            }
            errorCode(res.errorCode);
        });
    }

    public string EditDescription {
        get { return leagueInfo == null ? string.Empty : leagueInfo.description; }
        set {
            // Without fetched league information, the new text is dropped.
            if (leagueInfo != null) {
                leagueInfo.description = value;
            }
        }
    }

    public string Announcement {
        get { return announcement; }
        set { announcement = value; }
    }

    public LeagueMemberInfo.LeagueMemberClass SelfClass {
        // The member class from myInfo is cast between the two enum types by its numeric value.
        get { return (LeagueMemberInfo.LeagueMemberClass)myInfo.leagueMemberClass; }
    }

    public bool IsAlreadyAskJoin(int leagueId) {
        return askJoinLeagues.ContainsKey(leagueId);
    }

    public void GetMemberList(Action<int, List<LeagueMemberInfo>> memberListCallback) {
        View.SendPacketToServer<LeagueGetMemberListPacketRes>(new LeagueGetMemberListPacket(), res => {
            if (res.errorCode == 0) {
                // The member count in leagueInfo is set from the fetched list so MemberCount
                // agrees with it. On failure, the callback gets the previous list unchanged.
                members = new List<LeagueMemberInfo>(res.members);
                if (leagueInfo != null) {
                    leagueInfo.memberCount = members.Count;
                }
            }
            memberListCallback(res.errorCode, members);
        });
    }

    /// <summary>
    /// Forgets the lists the league view asked for.
    /// </summary>
    public void ExitView() {
        // leagueInfo, the log and the guild fields stay, so the homepage values remain after the
        // view closes.
        members.Clear();
        seenLeagues.Clear();
    }

    public void RegisterFeastOpenEvent(Action<long> feastOpenEvent) {
        this.feastOpenEvent = feastOpenEvent;
    }

    public void RemoveFeastOpenEvent() {
        feastOpenEvent = null;
    }

    public void RegisterFeastUseEvent(Action<long> feastUseEvent) {
        this.feastUseEvent = feastUseEvent;
    }

    public void RemoveFeastUseEvent() {
        feastUseEvent = null;
    }

    /// <summary>
    /// Sends a member request; on success the member's class changes in the kept list.
    /// </summary>
    void ChangeMember<T>(object packet, int memberId, Func<T, int> errorCodeOf, Action<LeagueMemberInfo> change, Action<int> callback) {
        View.SendPacketToServer<T>(packet, res => {
            int errorCode = errorCodeOf(res);
            if (errorCode == 0) {
                // A member missing from the kept list, for example before GetMemberList has run,
                // is skipped, but the callback still gets the success code.
                LeagueMemberInfo member = members.FirstOrDefault(x => x.playerId == memberId);
                if (member != null) {
                    change(member);
                }
            }
            callback(errorCode);
        });
    }

    public void TransferPresident(int memberId, Action<int> transferPresidentCallback) {
        ChangeMember<LeagueTransferPresidentPacketRes>(new LeagueTransferPresidentPacket() { memberId = memberId }, memberId, res => res.errorCode, member => {
            // Presidency moves away from this player, whose own class becomes normal.
            member.leagueMemberClass = LeagueMemberInfo.LeagueMemberClass.PRESIDENT;
            myInfo.leagueMemberClass = LeagueMyInfo.LeagueMemberClass.NORMAL;
        }, transferPresidentCallback);
    }

    public void AppointVicePresident(int memberId, Action<int> appointVicePresidentCallback) {
        ChangeMember<LeagueAppointVicePresidentPacketRes>(new LeagueAppointVicePresidentPacket() { memberId = memberId }, memberId, res => res.errorCode,
            member => member.leagueMemberClass = LeagueMemberInfo.LeagueMemberClass.VICE_PRESIDENT, appointVicePresidentCallback);
    }

    public void ExitLeague(Action<int> exitLeagueCallback) {
        View.SendPacketToServer<LeagueExitPacketRes>(new LeagueExitPacket(), res => {
            if (res.errorCode == 0) {
                // Only a confirmed exit clears the local league; a failed one keeps everything.
                ClearData();
            }
            exitLeagueCallback(res.errorCode);
        });
    }

    public void DisbandLeague(Action<int> disbandCallback) {
        View.SendPacketToServer<LeagueDisbandPacketRes>(new LeagueDisbandPacket(), res => {
            if (res.errorCode == 0) {
                ClearData();
            }
            disbandCallback(res.errorCode);
        });
    }

    public void DismissVicePresident(int memberId, Action<int> dismissViceCallback) {
        ChangeMember<LeagueDismissVicePresidentPacketRes>(new LeagueDismissVicePresidentPacket() { memberId = memberId }, memberId, res => res.errorCode,
            member => member.leagueMemberClass = LeagueMemberInfo.LeagueMemberClass.NORMAL, dismissViceCallback);
    }

    public void RemoveMember(int memberId, Action<int> removeMemberCallback) {
        ChangeMember<LeagueRemoveMemberPacketRes>(new LeagueRemoveMemberPacket() { memberId = memberId }, memberId, res => res.errorCode, member => {
            // The count is set from the list after the removal, so it follows the kept list.
            members.Remove(member);
            leagueInfo.memberCount = members.Count;
        }, removeMemberCallback);
    }

    public void RegisterJoinAcceptRejectEvent(Action<int> joinEvent) {
        joinAcceptRejectEvents.Add(joinEvent);
    }

    public void RemoveJoinAcceptRejectEvent(Action<int> joinEvent) {
        // Removes by delegate equality, so the same delegate that was registered must be passed.
        joinAcceptRejectEvents.Remove(joinEvent);
    }

    public void GetJoinMemberList(Action<int, List<LeagueApplicantInfo>> getJoinMemberCallback) {
        View.SendPacketToServer<LeagueJoinListPacketRes>(new LeagueJoinListPacket(), res => getJoinMemberCallback(res.errorCode, res.applicants));
    }

    /// <summary>
    /// Answer 1 accepts the applicant, who then is a member; 0 declines.
    /// </summary>
    void AnswerAskJoin(int playerId, int answer) {
        View.SendPacketToServer<LeagueJoinAnswerPacketRes>(new LeagueJoinAnswerPacket() { playerId = playerId, answer = answer }, res => {
            // The list grows only when the reply carries a member; otherwise the list and count
            // stay as they are.
            if (res.errorCode == 0 && res.member != null) {
                members.Add(res.member);
                if (leagueInfo != null) {
                    leagueInfo.memberCount++;
                }
            }
            // Iterates a copy, so a listener can unregister itself during the call without
            // breaking the loop.
            foreach (Action<int> joinEvent in joinAcceptRejectEvents.ToArray()) {
                joinEvent(res.errorCode);
            }
        });
    }

    public void AcceptAskJoin(int playerId) {
        AnswerAskJoin(playerId, 1);
    }

    public void DeclineAskJoin(int playerId) {
        AnswerAskJoin(playerId, 0);
    }

    /// <summary>
    /// 膜拜女神的投資項目，依表格順序。
    /// </summary>
    public List<LeagueInvestmentData> GetWorshipList() {
        return TeldatiaModuleManager.dataModule.LoadSourceData<LeagueInvestmentData>()
            .Where(x => x.investmentType == Constants.LeagueSystem.WorshipType)
            .ToList();
    }

    public bool CanWorship() {
        // Reads the flag kept in myInfo, which WorshipGoddess sets on success.
        return !myInfo.isWorshiped;
    }

    public void SendLeagueUpgradeLvPacket(Action<int> i_LeagueUpgradeLvCallback) {
        View.SendPacketToServer<LeagueUpgradeLvPacketRes>(new LeagueUpgradeLvPacket(), res => {
            OnLeagueUpgradeLvPacketRes(res);
            i_LeagueUpgradeLvCallback(res.errorCode);
        });
    }

    /// <summary>
    /// The league goes up a level, paying the experience that level needs.
    /// </summary>
    public void OnLeagueUpgradeLvPacketRes(LeagueUpgradeLvPacketRes resPacket) {
        if (resPacket.errorCode == 0) {
            // Example: at level 3 with 500 experience and a level 3 requireExp of 300, the league
            // ends at level 4 with 200. The level data is read before the level changes.
            experience -= GetLevelDataNow().requireExp;
            leagueLevel++;
            leagueInfo.lv = leagueLevel;
        }
    }

    public void SendEditDescriptionPacket(string description, Action<int> callback) {
        View.SendPacketToServer<LeagueEditDescriptionPacketRes>(new LeagueEditDescriptionPacket() { description = description }, res => {
            if (res.errorCode == 0) {
                EditDescription = description;
            }
            callback(res.errorCode);
        });
    }

    public void SendEditAnnouncementPacket(string announcement, Action<bool> callback) {
        View.SendPacketToServer<LeagueEditAnnouncementPacketRes>(new LeagueEditAnnouncementPacket() { announcement = announcement }, res => {
            if (res.errorCode == 0) {
                Announcement = announcement;
            }
            callback(res.errorCode == 0);
        });
    }

    public void SendLeagueExecuteTaskPacket(long i_taskId, Action<int, Pack> i_getLeagueExecuteTaskCallback) {
        View.SendPacketToServer<LeagueExecuteTaskPacketRes>(new LeagueExecuteTaskPacket() { taskId = i_taskId }, res => {
            OnLeagueExecuteTaskPacketRes(res);
            i_getLeagueExecuteTaskCallback(res.errorCode, res.leagueCoin);
        });
    }

    /// <summary>
    /// A task done uses one of the day's times; the member's contribution grows by the league
    /// coins it gave.
    /// </summary>
    public void OnLeagueExecuteTaskPacketRes(LeagueExecuteTaskPacketRes resPacket) {
        if (resPacket.errorCode == 0) {
            remainTaskTimes--;
            // Example: a reply with 20 league coins and 3 uses left leaves 2 uses and adds 20 to
            // the contribution.
            totalContribution += resPacket.leagueCoin.amount;
        }
    }

    public bool CanExecuteTask() {
        // With zero or fewer uses left, no task may run.
        return remainTaskTimes > 0;
    }

    public void SendLeagueGetResearchListPacket(Action<int, List<LeagueResearch>> i_getLeagueResearchListCallback) {
        View.SendPacketToServer<LeagueGetResearchListPacketRes>(new LeagueGetResearchListPacket(), res => {
            OnLeagueGetResearchListPacketRes(res);
            i_getLeagueResearchListCallback(res.errorCode, res.researchs);
        });
    }

    public void OnLeagueGetResearchListPacketRes(LeagueGetResearchListPacketRes resPacket) {
        if (resPacket.errorCode == 0) {
            setLeagueResearchList(resPacket.researchs.ToArray());
        }
    }

    public void SendLeagueStudyResearchPacket(long i_researchId, LeagueStudyResearchPacket.StudyType i_Type, LeagueInvestmentData investmentData, Action<int, Pack> i_getLeagueStudyResearchCallback) {
        View.SendPacketToServer<LeagueStudyResearchPacketRes>(new LeagueStudyResearchPacket() { researchId = i_researchId, type = i_Type }, res => {
            if (res.errorCode == 0) {
                // researchType is matched against the id the caller passed. That research's exp
                // grows by the investment's gain before the cost is paid.
                LeagueResearch research = researchList.FirstOrDefault(x => x.researchType == i_researchId);
                if (research != null) {
                    research.exp += investmentData.gainResearchInvestment;
                }
                PayInvestment(investmentData);
            }
            // Sets the study flag after the local change, so CanResearch returns false until
            // GetInfoReady or ClearData replaces myInfo.
            OnLeagueStudyResearchPacketRes(res);
            i_getLeagueStudyResearchCallback(res.errorCode, res.leagueCoin);
        });
    }

    public void OnLeagueStudyResearchPacketRes(LeagueStudyResearchPacketRes resPacket) {
        if (resPacket.errorCode == 0) {
            myInfo.isStudyResearch = true;
        }
    }

    public bool CanResearch() {
        return !myInfo.isStudyResearch;
    }

    public void SendLeagueOpenFeastPacket(Action<int> i_getLeagueFeastCallback) {
        View.SendPacketToServer<LeagueOpenFeastPacketRes>(new LeagueOpenFeastPacket(), res => {
            OnLeagueOpenFeastPacketRes(res);
            i_getLeagueFeastCallback(res.errorCode);
        });
    }

    public void OnLeagueOpenFeastPacketRes(LeagueOpenFeastPacketRes resPacket) {
        if (resPacket.errorCode == 0) {
            // Opening a feast clears the eaten flag. The end time itself arrives through the open
            // feast broadcast.
            hadFinishedEating = false;
        }
    }

    public void SendLeagueEatFeastPacket(Action<int, List<Pack>> i_getLeagueEatFeastCallback) {
        View.SendPacketToServer<LeagueEatFeastPacketRes>(new LeagueEatFeastPacket(), res => {
            OnLeagueEatFeastPacketRes(res);
            i_getLeagueEatFeastCallback(res.errorCode, res.point);
        });
    }

    public void OnLeagueEatFeastPacketRes(LeagueEatFeastPacketRes resPacket) {
        if (resPacket.errorCode == 0) {
            hadFinishedEating = true;
            if (feastUseEvent != null) {
                // The listener gets the end time converted back to server time, matching the value
                // the open broadcast passes.
                feastUseEvent(TeldatiaModuleManager.timeModule.ConvertToServerTime(feastEndedTime));
            }
        }
    }

    /// <summary>
    /// The research projects the league has opened, and those it has not.
    /// </summary>
    public List<LeagueResearchData> getOpenLeagueResearchList() {
        // A table row counts as open when the league's research list holds its type, whatever the
        // level. The two methods split the table between them.
        return LeagueResearchDatas().Where(x => researchList.Any(r => r.researchType == x.researchType)).ToList();
    }

    public List<LeagueResearchData> getCloseLeagueResearchList() {
        return LeagueResearchDatas().Where(x => !researchList.Any(r => r.researchType == x.researchType)).ToList();
    }

    IEnumerable<LeagueResearchData> LeagueResearchDatas() {
        return TeldatiaModuleManager.dataModule.LoadSourceData<LeagueResearchData>();
    }

    public LeagueInvestmentData getLeagueInvestmentData(int i_Investment, int i_investmentNumber) {
        // Returns null when no row has both that type and that number.
        return TeldatiaModuleManager.dataModule.LoadSourceData<LeagueInvestmentData>()
            .FirstOrDefault(x => x.investmentType == i_Investment && x.investmentNumber == i_investmentNumber);
    }

    public LeagueLevelData getLeagueLevelData(int i_levelID) {
        return GetLevelData(i_levelID);
    }

    /// <summary>
    /// Takes the league's research list; the static data is read from the table.
    /// </summary>
    public void setLeagueResearchStatic(LeagueResearchData[] i_LeagueResearchData, List<LeagueResearch> i_LeagueResearch) {
        setLeagueResearchList(i_LeagueResearch.ToArray());
    }

    public bool IsStudyResearch {
        get { return myInfo.isStudyResearch; }
    }

    public LeagueResearch[] getLeagueResearchList() {
        // Returns the stored array itself, so changes to its entries reach this service.
        return researchList;
    }

    public void setLeagueResearchList(LeagueResearch[] i_LeagueResearch) {
        researchList = i_LeagueResearch;
    }

    /// <summary>
    /// Worships with the offering of that number: its cost is taken, the league's funds and
    /// experience grow by what it gives, and the league coins go to the bag.
    /// </summary>
    public void WorshipGoddess(int type, Action<int> callback) {
        View.SendPacketToServer<LeagueWorshipPacketRes>(new LeagueWorshipPacket() { type = type }, res => {
            if (res.errorCode == 0) {
                LeagueInvestmentData data = getLeagueInvestmentData(Constants.LeagueSystem.WorshipType, type);
                myInfo.isWorshiped = true;
                PayInvestment(data);
                // The member's contribution rises by the same gainLeagueExp that PayInvestment
                // adds to league experience.
                totalContribution += data.gainLeagueExp;
                dataModule.bagService.AddItem(res.leagueCoin, true);
            }
            callback(res.errorCode);
        });
    }

    /// <summary>
    /// An investment paid: its cost is taken, and the league's funds and experience grow by what it
    /// gives.
    /// </summary>
    void PayInvestment(LeagueInvestmentData data) {
        // Example: a row giving 100 funds and 50 experience and costing 30 of its money item
        // raises foundation by 100 and experience by 50, and takes 30 of that item from the bag.
        foundation += data.gainLeagueFund;
        experience += data.gainLeagueExp;
        dataModule.bagService.AddItem(data.useMoney.id, -data.cost);
    }

    public LeagueLevelData GetLevelDataNow() {
        return GetLevelData(leagueLevel);
    }

    public LeagueLevelData GetLevelData(int level) {
        // Reads the level table through LoadSourceData on each call; returns null when no row has
        // that level.
        return TeldatiaModuleManager.dataModule.LoadSourceData<LeagueLevelData>().FirstOrDefault(x => x.level == level);
    }

    public void SendLeagueGetTaskListPacket(LeagueGetTaskListPacket.GetTaskType type, Action<int, List<long>> i_getLeagueGetTaskListCallback) {
        View.SendPacketToServer<LeagueGetTaskListPacketRes>(new LeagueGetTaskListPacket() { type = type }, res => {
            OnLeagueGetTaskListPacketRes(res);
            i_getLeagueGetTaskListCallback(res.errorCode, res.taskIds);
        });
    }

    public void OnLeagueGetTaskListPacketRes(LeagueGetTaskListPacketRes resPacket) {
        if (resPacket.errorCode == 0) {
            // A copy is kept, so later changes to the reply's list do not reach taskIds.
            taskIds = new List<long>(resPacket.taskIds);
        }
    }

    public int getRemainTaskTimes {
        get { return remainTaskTimes; }
    }

    public void SendLeagueBuyResearchPacket(int i_researchType, Action<int> i_getLeagueBuyResearchCallback) {
        View.SendPacketToServer<LeagueBuyResearchPacketRes>(new LeagueBuyResearchPacket() { researchType = i_researchType }, res => {
            if (res.errorCode == 0) {
                // The new research is appended locally at level 1 by building a new array, since
                // arrays cannot grow.
                researchList = researchList.Concat(new[] { new LeagueResearch() { researchType = i_researchType, lv = 1 } }).ToArray();
            }
            OnLeagueBuyResearchPacketRes(res);
            i_getLeagueBuyResearchCallback(res.errorCode);
        });
    }

    /// <summary>
    /// Opening a research costs the league the parameter's funds.
    /// </summary>
    public void OnLeagueBuyResearchPacketRes(LeagueBuyResearchPacketRes resPacket) {
        if (resPacket.errorCode == 0) {
            // Example: with 1000 funds and an open cost parameter of 300, foundation becomes 700.
            foundation -= (int)ParameterData.Find(ParameterEnum.LEAGUE_RESEARCH_OPEN_COST);
        }
    }

    public void RegisterUpdateHomepageEvent(Action updateEvent) {
        // Replaces any earlier listener; only one is kept.
        updateHomepageEvent = updateEvent;
    }

    public LeagueMissionData getLeagueMissionData(long i_MissionID) {
        return TeldatiaModuleManager.dataModule.LoadSourceData<LeagueMissionData>().FirstOrDefault(x => x.id == i_MissionID);
    }

    /// <summary>
    /// The bonus of the research of that type at the level the league has studied it to.
    /// </summary>
    public int getLeagueResearchPropertyAdd(LeagueEnum.eLeagueResearchType i_LeagueResearchType) {
        // The enum value is compared to researchType as an int. A type the league has not opened
        // gives 0.
        LeagueResearch research = researchList.FirstOrDefault(x => x.researchType == (int)i_LeagueResearchType);
        if (research == null) {
            return 0;
        }
        // The bonus comes from the table row whose type and project level match the league's
        // research, or 0 when no row matches.
        LeagueResearchData data = LeagueResearchDatas().FirstOrDefault(x => x.researchType == research.researchType && x.projectLevel == research.lv);
        return data == null ? 0 : data.value;
    }

    public LeagueFeastData getLeagueFeastDataNow() {
        // Rows without a level entry are skipped. Returns the first row whose level matches the
        // league's level, or null.
        return TeldatiaModuleManager.dataModule.LoadSourceData<LeagueFeastData>().FirstOrDefault(x => x.level != null && x.level.level == leagueLevel);
    }

    /// <summary>
    /// Forgets the guild, as after leaving it.
    /// </summary>
    public void ClearData() {
        // The asked-join and seen lists, feast time, task counts, research list and
        // lastSeenLogTime are left as they are.
        leagueId = 0;
        leagueLevel = 0;
        leagueName = null;
        leagueInfo = null;
        myInfo = new LeagueMyInfo();
        members.Clear();
        eventLogs.Clear();
    }

    public bool HasNewAskJoin {
        get { return hasNewAskJoin; }
        set { hasNewAskJoin = value; }
    }

    /// <summary>
    /// The time until the league battle's fight opens.
    /// </summary>
    public TimeSpan GetBattleStartTimeSpan {
        // With no battle state fetched yet, the span is zero.
        get { return battleOpenState == null ? TimeSpan.Zero : TeldatiaModuleManager.timeModule.GetDistance(battleOpenState.openTime); }
    }

    public LeagueBattleGetBattleOpenStatePacketRes.LeagueTimeState BattleTimeState {
        // Until the battle state arrives, the state reads as Join.
        get { return battleOpenState == null ? LeagueBattleGetBattleOpenStatePacketRes.LeagueTimeState.Join : battleOpenState.state; }
    }

    public bool IsJoinBattle {
        get { return battleOpenState != null && battleOpenState.isJoin; }
    }

    /// <summary>
    /// The time until the league battle's fight ends.
    /// </summary>
    public TimeSpan LeagueBattleTimeSpan() {
        // Measured to endTime, while GetBattleStartTimeSpan measures to openTime. Both are zero
        // when there is no state.
        return battleOpenState == null ? TimeSpan.Zero : TeldatiaModuleManager.timeModule.GetDistance(battleOpenState.endTime);
    }
}
