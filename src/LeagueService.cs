using System;
using System.Collections.Generic;
using System.Linq;
using Packet;

/// <summary>
/// Keeps the guild the player belongs to and answers lookups on the guild tables.
/// </summary>
public class LeagueService : ServiceBase, ILeagueService {

    private int leagueId;
    private int leagueLevel;
    private string leagueName;

    public void OnInitializePacket(LeagueInitPacket initPacket) {
        leagueId = initPacket.leagueId;
        leagueName = initPacket.leagueName;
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
        get { throw new NotImplementedException(); }
    }

    public DateTime FeastEndedTime {
        get { throw new NotImplementedException(); }
    }

    public bool IsFeastTimeClosed {
        get { throw new NotImplementedException(); }
    }

    public bool IsFeastCanUsed {
        get { throw new NotImplementedException(); }
    }

    public int MemberCount {
        get { throw new NotImplementedException(); }
    }

    public int Foundation {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    public long TotalContribution {
        get { throw new NotImplementedException(); }
    }

    public long Experience {
        get { throw new NotImplementedException(); }
    }

    public List<LeagueEventLog> GetEventLogToShow {
        get { throw new NotImplementedException(); }
    }

    public bool HasNewEventLog {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    /// <summary>
    /// A guild id of 0 or less means the player has no guild.
    /// </summary>
    public bool IsAlreadyJoin() {
        return leagueId > 0;
    }

    public void CreateLeague(string name, Action<int> errorCode) {
        throw new NotImplementedException();
    }

    public void GetInfoReady(Action<int> errorCode) {
        throw new NotImplementedException();
    }

    public void GetDefaultJoinList(int index, Action<int, List<LeagueInfo>, List<LeagueInfo>> result) {
        throw new NotImplementedException();
    }

    public void GetSearchJoinList(string searchMsg, int index, Action<int, List<LeagueInfo>> result) {
        throw new NotImplementedException();
    }

    public void AskForJoin(int leagueId, Action<int> errorCode) {
        throw new NotImplementedException();
    }

    public void CancelForJoin(int leagueId, Action<int> errorCode) {
        throw new NotImplementedException();
    }

    public string EditDescription {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    public string Announcement {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    public LeagueMemberInfo.LeagueMemberClass SelfClass {
        get { throw new NotImplementedException(); }
    }

    public bool IsAlreadyAskJoin(int leagueId) {
        throw new NotImplementedException();
    }

    public void GetMemberList(Action<int, List<LeagueMemberInfo>> memberListCallback) {
        throw new NotImplementedException();
    }

    public void ExitView() {
        throw new NotImplementedException();
    }

    public void RegisterFeastOpenEvent(Action<long> feastOpenEvent) {
        throw new NotImplementedException();
    }

    public void RemoveFeastOpenEvent() {
        throw new NotImplementedException();
    }

    public void RegisterFeastUseEvent(Action<long> feastUseEvent) {
        throw new NotImplementedException();
    }

    public void RemoveFeastUseEvent() {
        throw new NotImplementedException();
    }

    public void TransferPresident(int memberId, Action<int> transferPresidentCallback) {
        throw new NotImplementedException();
    }

    public void AppointVicePresident(int memberId, Action<int> appointVicePresidentCallback) {
        throw new NotImplementedException();
    }

    public void ExitLeague(Action<int> exitLeagueCallback) {
        throw new NotImplementedException();
    }

    public void DisbandLeague(Action<int> disbandCallback) {
        throw new NotImplementedException();
    }

    public void DismissVicePresident(int memberId, Action<int> dismissViceCallback) {
        throw new NotImplementedException();
    }

    public void RemoveMember(int memberId, Action<int> removeMemberCallback) {
        throw new NotImplementedException();
    }

    public void RegisterJoinAcceptRejectEvent(Action<int> joinEvent) {
        throw new NotImplementedException();
    }

    public void RemoveJoinAcceptRejectEvent(Action<int> joinEvent) {
        throw new NotImplementedException();
    }

    public void GetJoinMemberList(Action<int, List<LeagueApplicantInfo>> getJoinMemberCallback) {
        throw new NotImplementedException();
    }

    public void AcceptAskJoin(int playerId) {
        throw new NotImplementedException();
    }

    public void DeclineAskJoin(int playerId) {
        throw new NotImplementedException();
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
        throw new NotImplementedException();
    }

    public void SendLeagueUpgradeLvPacket(Action<int> i_LeagueUpgradeLvCallback) {
        throw new NotImplementedException();
    }

    public void OnLeagueUpgradeLvPacketRes(LeagueUpgradeLvPacketRes resPacket) {
        throw new NotImplementedException();
    }

    public void SendEditDescriptionPacket(string description, Action<int> callback) {
        throw new NotImplementedException();
    }

    public void SendEditAnnouncementPacket(string announcement, Action<bool> callback) {
        throw new NotImplementedException();
    }

    public void SendLeagueExecuteTaskPacket(long i_taskId, Action<int, Pack> i_getLeagueExecuteTaskCallback) {
        throw new NotImplementedException();
    }

    public void OnLeagueExecuteTaskPacketRes(LeagueExecuteTaskPacketRes resPacket) {
        throw new NotImplementedException();
    }

    public bool CanExecuteTask() {
        throw new NotImplementedException();
    }

    public void SendLeagueGetResearchListPacket(Action<int, List<LeagueResearch>> i_getLeagueResearchListCallback) {
        throw new NotImplementedException();
    }

    public void OnLeagueGetResearchListPacketRes(LeagueGetResearchListPacketRes resPacket) {
        throw new NotImplementedException();
    }

    public void SendLeagueStudyResearchPacket(long i_researchId, LeagueStudyResearchPacket.StudyType i_Type, LeagueInvestmentData investmentData, Action<int, Pack> i_getLeagueStudyResearchCallback) {
        throw new NotImplementedException();
    }

    public void OnLeagueStudyResearchPacketRes(LeagueStudyResearchPacketRes resPacket) {
        throw new NotImplementedException();
    }

    public bool CanResearch() {
        throw new NotImplementedException();
    }

    public void SendLeagueOpenFeastPacket(Action<int> i_getLeagueFeastCallback) {
        throw new NotImplementedException();
    }

    public void OnLeagueOpenFeastPacketRes(LeagueOpenFeastPacketRes resPacket) {
        throw new NotImplementedException();
    }

    public void SendLeagueEatFeastPacket(Action<int, List<Pack>> i_getLeagueEatFeastCallback) {
        throw new NotImplementedException();
    }

    public void OnLeagueEatFeastPacketRes(LeagueEatFeastPacketRes resPacket) {
        throw new NotImplementedException();
    }

    public List<LeagueResearchData> getOpenLeagueResearchList() {
        throw new NotImplementedException();
    }

    public List<LeagueResearchData> getCloseLeagueResearchList() {
        throw new NotImplementedException();
    }

    public LeagueInvestmentData getLeagueInvestmentData(int i_Investment, int i_investmentNumber) {
        throw new NotImplementedException();
    }

    public LeagueLevelData getLeagueLevelData(int i_levelID) {
        throw new NotImplementedException();
    }

    public void setLeagueResearchStatic(LeagueResearchData[] i_LeagueResearchData, List<LeagueResearch> i_LeagueResearch) {
        throw new NotImplementedException();
    }

    public bool IsStudyResearch {
        get { throw new NotImplementedException(); }
    }

    public LeagueResearch[] getLeagueResearchList() {
        throw new NotImplementedException();
    }

    public void setLeagueResearchList(LeagueResearch[] i_LeagueResearch) {
        throw new NotImplementedException();
    }

    public void WorshipGoddess(int type, Action<int> callback) {
        throw new NotImplementedException();
    }

    public LeagueLevelData GetLevelDataNow() {
        throw new NotImplementedException();
    }

    public LeagueLevelData GetLevelData(int level) {
        throw new NotImplementedException();
    }

    public void SendLeagueGetTaskListPacket(LeagueGetTaskListPacket.GetTaskType type, Action<int, List<long>> i_getLeagueGetTaskListCallback) {
        throw new NotImplementedException();
    }

    public void OnLeagueGetTaskListPacketRes(LeagueGetTaskListPacketRes resPacket) {
        throw new NotImplementedException();
    }

    public int getRemainTaskTimes {
        get { throw new NotImplementedException(); }
    }

    public void SendLeagueBuyResearchPacket(int i_researchType, Action<int> i_getLeagueBuyResearchCallback) {
        throw new NotImplementedException();
    }

    public void OnLeagueBuyResearchPacketRes(LeagueBuyResearchPacketRes resPacket) {
        throw new NotImplementedException();
    }

    public void RegisterUpdateHomepageEvent(Action updateEvent) {
        throw new NotImplementedException();
    }

    public LeagueMissionData getLeagueMissionData(long i_MissionID) {
        throw new NotImplementedException();
    }

    public int getLeagueResearchPropertyAdd(LeagueEnum.eLeagueResearchType i_LeagueResearchType) {
        throw new NotImplementedException();
    }

    public LeagueFeastData getLeagueFeastDataNow() {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Forgets the guild, as after leaving it.
    /// </summary>
    public void ClearData() {
        leagueId = 0;
        leagueLevel = 0;
    }

    public bool HasNewAskJoin {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    public TimeSpan GetBattleStartTimeSpan {
        get { throw new NotImplementedException(); }
    }

    public LeagueBattleGetBattleOpenStatePacketRes.LeagueTimeState BattleTimeState {
        get { throw new NotImplementedException(); }
    }

    public bool IsJoinBattle {
        get { throw new NotImplementedException(); }
    }

    public TimeSpan LeagueBattleTimeSpan() {
        throw new NotImplementedException();
    }
}
