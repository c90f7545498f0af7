/*
 * Handles story missions and battles. It records the current battle type, id and result, and it
 * builds battle entry from MissionData, a team and a helper id. It merges battle result packets
 * and updates progress through an IEnumerator. Lookups cover static kingdom, country, node,
 * mission-list and mission data by long id. Server progress is fetched per country, node or
 * mission list. Unlock, prompt-count and story-list queries work by country or node, and the last
 * visited ids are tracked for returning to the map.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Packet;

public interface IMissionService
{
    BattleType BattleType { get; set; }
    MissionType BattleMissionType { get; set; }
    long BattleID { get; set; }
    BattleResult BattleResult { get; set; }

    /// <summary>
    /// The isTutorial flag defaults to false.
    /// </summary>
    void SaveBattleDetail(BattleType _battleType, bool isTutorial = false);
    void BackToStageView(MissionData missionData);
    /// <summary>
    /// Team members are long ids and the helper is an int id.
    /// </summary>
    void ChangeViewToBattle(MissionData missionData, List<long> teamMembers, int battleHelperId);
    void BattleBreak();
    /// <summary>
    /// The missionData argument defaults to null, so it can be omitted.
    /// </summary>
    void BattleFinish(bool isLose, MissionData missionData = null);
    /// <summary>
    /// Also takes an isLose flag and an optional end Action that defaults to null.
    /// </summary>
    IEnumerator UpdateProgress(MissionListData missionListData, bool isLose, Action endFunc = null);

    void MergeBattleResultPacketRes(BattleResultPacketRes battleResultPacketRes);

    /// <summary>
    /// Takes the outgoing BattlePacket; the method below takes the matching BattlePacketRes.
    /// </summary>
    void SaveBattlePacketToBattleService(BattlePacket bp);
    void SaveBattlePacketResToBattleService(BattlePacketRes bpr);

    List<KingdomData> GetKingdomDataList();
	List<CountryData> GetCountryDataList();
	List<NodeData> GetNodeDataList();
	List<ActivityData> GetActivityDataList();
	List<DailyData> GetDailyDataList();

    /// <summary>
    /// Daily data is found by mission-list id, while activity data is found by node id.
    /// </summary>
    DailyData GetDailyDataByMissionListId(long missionListId);
	ActivityData GetActivityDataByNodeId(long nodeId);

    CountryData GetCountryData(long countryId);
	NodeData GetNodeData(long nodeId);
    MissionListData GetMissionListData(long missionListId);
    MissionData GetMissionData(long missionId);
    
    Partner GetTeamLeaderPartner();

    void SaveLastNodeId(long nodeId);//儲存路線地圖畫面，最頂層的關卡id
	void SaveLastSmallNodeId(long smallNodeId);//儲存進入關卡後，最頂層上一層的關卡id
    /// <summary>
    /// Returns node data for an int node type.
    /// </summary>
    NodeData GetLastNodeData(int nodeType);

    /// <summary>
    /// The id is settable, while LastCountryData has only a getter.
    /// </summary>
    long LastCountryID { get; set; }
    CountryData LastCountryData { get; }
    
    bool IsMissionProgressInit { get; }
    /// <summary>
    /// Paired with the IsMissionProgressInit flag.
    /// </summary>
    void MissionProgressInit();
    
    /// <summary>
    /// 用 KingdomPage，Node 的時候，重新抓取 progress 資料
    /// </summary>
    /// <returns></returns>
    IEnumerator GetCountryPacket(long _countryId, int _type);
    IEnumerator GetNodePacket(long _nodeId);
    IEnumerator GetMissionListPacket(long _missionListId);

    /// <summary>
    /// 取得關卡"所有"進度列表
    /// </summary>
    List<long> CountryProgressIdList { get; }
    
    /// <summary>
    /// Returns the server progress record, typed Packet.MissionList, not the static
    /// MissionListData.
    /// </summary>
    Packet.MissionList GetMissionListProgress(long _missionListId);
    Packet.Mission GetMissionProgress(long _missionId);

    List<CountryData> GetUnlockCountry(long kingdomId);
    List<NodeData> GetUnlockNodeList(long _countryId);
	/// <summary>
	/// A separate list for nodes on the same large node, beside GetUnlockNodeList.
	/// </summary>
	List<NodeData> GetUnlockLargeNodeList(long _countryId);//解鎖同條(大節點)的關卡
    List<NodeData> GetUnlockMonsterNodeList(long countryId);
    bool IsCountryLock(long countryId);
    
    /// <summary>
    /// The check is made against a country id; MasterCountryID, MasterNodeID and
    /// CurrentMasterMission give the related position.
    /// </summary>
    bool IsMasterInCountry(long countryId);
    long MasterCountryID { get; }
    long MasterNodeID { get; }
    MissionListData CurrentMasterMission { get; }
    
    int GetCountryPromptCount(long countryId);
    /// <summary>
    /// Counts prompts for a node given as NodeData rather than as an id.
    /// </summary>
    int GetNodePromptCount(NodeData nodeData);
    
	/// <summary>
	/// The second parameter decides whether hidden missions are returned, and unlike the overloads
	/// below it has no default.
	/// </summary>
	List<MissionData> GetShowActivityMissionDatas(NodeData nodeData, bool returnHidde);
    List<MissionData> GetShowDailyMissionDatas();
    List<MissionData> GetShowMissionDatas(long nodeId, bool returnHidden = false);
    
    /// <summary>
    /// 顯示在 Pane 上，可以進入的 Mission
    /// </summary>
    List<MissionListData> GetMainStory(long countryId);

    /// <summary>
    /// 顯示在 Pane 上，可以進入的 Mission
    /// </summary>
    List<MissionListData> GetBranchStory(long countryId);

    /// <summary>
    /// 顯示在 Pane 上，可以進入的 Mission
    /// </summary>
    List<MissionListData> GetNormalStory(long countryId);

    /// <summary>
    /// 顯示在 Pane 上，可以進入的 Mission
    /// </summary>
    List<MissionListData> GetDifficultStory(long countryId);

    /// <summary>
    /// 顯示在 Pane 上，可以進入的 Mission
    /// </summary>
    MissionData GetShowMissionData(MissionListData missionListData, bool returnHidden = false);

    /// <summary>
    /// Stores a bool status together with a MissionCountryView.mainMissionType, read back by the
    /// next two methods.
    /// </summary>
    void SaveMainMissionListStatus(bool status, MissionCountryView.mainMissionType type);
    bool GetMainMissionListStatus();
    /// <summary>
    /// The type is read back as an int.
    /// </summary>
    int GetMainMissionListType();


    /// <summary>
    /// Marks one activity read by id; IsNewActivityMission checks that id and
    /// CheckHaveNewActivityMission covers them all.
    /// </summary>
    void ActivityMissionHaveRead(long ActivityId);

    bool IsNewActivityMission(long ActivityId);
    bool CheckHaveNewActivityMission();
}
