using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Packet;

/// <summary>
/// Story missions. Definitions come from the tables; the player's progress is kept as the
/// country records the server sends, and a node is unlocked when its country record holds it.
/// </summary>
public class MissionService : ServiceBase, IMissionService
{
    private const string MAIN_MISSION_LIST_STATUS = "MainMissionListStatus";
    private const string MAIN_MISSION_LIST_TYPE = "MainMissionListType";
    private const string ACTIVITY_MISSION_READ = "ActivityMissionRead";

    private bool isMissionProgressInit = false;
    private Dictionary<long, Country> countryProgress = new Dictionary<long, Country>();

    public BattleType BattleType
    {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    public MissionType BattleMissionType { get; set; }

    public long BattleID
    {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    public BattleResult BattleResult
    {
        get { throw new NotImplementedException(); }
        set { throw new NotImplementedException(); }
    }

    public void SaveBattleDetail(BattleType _battleType, bool isTutorial = false)
    {
        throw new NotImplementedException();
    }

    public void BackToStageView(MissionData missionData)
    {
        throw new NotImplementedException();
    }

    public void ChangeViewToBattle(MissionData missionData, List<long> teamMembers, int battleHelperId)
    {
        throw new NotImplementedException();
    }

    public void BattleBreak()
    {
        throw new NotImplementedException();
    }

    public void BattleFinish(bool isLose, MissionData missionData = null)
    {
        throw new NotImplementedException();
    }

    public IEnumerator UpdateProgress(MissionListData missionListData, bool isLose, Action endFunc)
    {
        throw new NotImplementedException();
    }

    public void MergeBattleResultPacketRes(BattleResultPacketRes battleResultPacketRes)
    {
        throw new NotImplementedException();
    }

    public void SaveBattlePacketToBattleService(BattlePacket bp)
    {
        throw new NotImplementedException();
    }

    public void SaveBattlePacketResToBattleService(BattlePacketRes bpr)
    {
        throw new NotImplementedException();
    }

    public List<KingdomData> GetKingdomDataList()
    {
        return TeldatiaModuleManager.dataModule.LoadSourceData<KingdomData>().ToList();
    }

    public List<CountryData> GetCountryDataList()
    {
        throw new NotImplementedException();
    }

    public List<NodeData> GetNodeDataList()
    {
        return TeldatiaModuleManager.dataModule.LoadSourceData<NodeData>().ToList();
    }

    /// <summary>
    /// Activities whose state is not 0.
    /// </summary>
    public List<ActivityData> GetActivityDataList()
    {
        return TeldatiaModuleManager.dataModule.LoadSourceData<ActivityData>().Where(x => x.state != 0).ToList();
    }

    public List<DailyData> GetDailyDataList()
    {
        throw new NotImplementedException();
    }

    public DailyData GetDailyDataByMissionListId(long missionListId)
    {
        return TeldatiaModuleManager.dataModule.LoadSourceData<DailyData>().FirstOrDefault(x => x.missionListData.id == missionListId);
    }

    public ActivityData GetActivityDataByNodeId(long nodeId)
    {
        return TeldatiaModuleManager.dataModule.LoadSourceData<ActivityData>().FirstOrDefault(x => x.nodeData.id == nodeId);
    }

    public CountryData GetCountryData(long countryId)
    {
        return TeldatiaModuleManager.dataModule.LoadSourceData<CountryData>().FirstOrDefault(x => x.id == countryId);
    }

    public NodeData GetNodeData(long nodeId)
    {
        return TeldatiaModuleManager.dataModule.LoadSourceData<NodeData>().FirstOrDefault(x => x.id == nodeId);
    }

    public MissionListData GetMissionListData(long missionListId)
    {
        throw new NotImplementedException();
    }

    public MissionData GetMissionData(long missionId)
    {
        return TeldatiaModuleManager.dataModule.LoadSourceData<MissionData>().FirstOrDefault(x => x.id == missionId);
    }

    public Partner GetTeamLeaderPartner()
    {
        return TeldatiaModuleManager.dataModule.teamService.GetLeader();
    }

    /// <summary>
    /// Saving a node forgets the small node saved before it.
    /// </summary>
    public void SaveLastNodeId(long nodeId)
    {
        TeldatiaModuleManager.playerPrefsModule.SetLong(Constants.MissionPlayerPrefs.LAST_NODE_ID, nodeId);
        TeldatiaModuleManager.playerPrefsModule.DeleteKey(Constants.MissionPlayerPrefs.LAST_SMALL_NODE_ID);
    }

    public void SaveLastSmallNodeId(long smallNodeId)
    {
        TeldatiaModuleManager.playerPrefsModule.SetLong(Constants.MissionPlayerPrefs.LAST_SMALL_NODE_ID, smallNodeId);
    }

    /// <summary>
    /// 0 gives the last node, 1 the last small node, 2 the small node if one was saved after the
    /// last node, else the last node. Null when nothing was saved.
    /// </summary>
    public NodeData GetLastNodeData(int nodeType)
    {
        long nodeId = TeldatiaModuleManager.playerPrefsModule.GetLong(Constants.MissionPlayerPrefs.LAST_NODE_ID);
        long smallNodeId = TeldatiaModuleManager.playerPrefsModule.GetLong(Constants.MissionPlayerPrefs.LAST_SMALL_NODE_ID);
        switch (nodeType)
        {
            case 0:
                return GetNodeData(nodeId);
            case 1:
                return GetNodeData(smallNodeId);
            case 2:
                return GetNodeData(smallNodeId != 0 ? smallNodeId : nodeId);
            default:
                return null;
        }
    }

    public long LastCountryID
    {
        get { return TeldatiaModuleManager.playerPrefsModule.GetLong(Constants.MissionPlayerPrefs.LAST_COUNTRY_ID); }
        set { TeldatiaModuleManager.playerPrefsModule.SetLong(Constants.MissionPlayerPrefs.LAST_COUNTRY_ID, value); }
    }

    /// <summary>
    /// Before any country was saved, the first country of the table.
    /// </summary>
    public CountryData LastCountryData
    {
        get
        {
            CountryData countryData = GetCountryData(LastCountryID);
            if (countryData == null)
            {
                countryData = TeldatiaModuleManager.dataModule.LoadSourceData<CountryData>().FirstOrDefault();
            }
            return countryData;
        }
    }

    public bool IsMissionProgressInit
    {
        get { return isMissionProgressInit; }
    }

    public void MissionProgressInit()
    {
        throw new NotImplementedException();
    }

    public IEnumerator GetCountryPacket(long _countryId, int _type)
    {
        throw new NotImplementedException();
    }

    public IEnumerator GetNodePacket(long _nodeId)
    {
        throw new NotImplementedException();
    }

    public IEnumerator GetMissionListPacket(long _missionListId)
    {
        throw new NotImplementedException();
    }

    public List<long> CountryProgressIdList
    {
        get { throw new NotImplementedException(); }
    }

    public MissionList GetMissionListProgress(long _missionListId)
    {
        return countryProgress.Values.SelectMany(x => x.nodeArray).SelectMany(x => x.missionListArray).FirstOrDefault(x => x.missionListId == _missionListId);
    }

    /// <summary>
    /// Only the current mission of each list has a record.
    /// </summary>
    public Mission GetMissionProgress(long _missionId)
    {
        return countryProgress.Values.SelectMany(x => x.nodeArray).SelectMany(x => x.missionListArray)
            .Select(x => x.mission).FirstOrDefault(x => x != null && x.missionId == _missionId);
    }

    public List<CountryData> GetUnlockCountry(long kingdomId)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// The nodes of the country's progress record; null when the country has none.
    /// </summary>
    public List<NodeData> GetUnlockNodeList(long _countryId)
    {
        Country country;
        if (!countryProgress.TryGetValue(_countryId, out country))
        {
            return null;
        }
        return country.nodeArray.Select(x => GetNodeData(x.nodeId)).Where(x => x != null).ToList();
    }

    public List<NodeData> GetUnlockLargeNodeList(long _countryId)
    {
        throw new NotImplementedException();
    }

    public List<NodeData> GetUnlockMonsterNodeList(long countryId)
    {
        List<NodeData> unlockNodes = GetUnlockNodeList(countryId);
        if (unlockNodes == null)
        {
            return null;
        }
        return unlockNodes.Where(x => x.IsNodeType_Monster()).ToList();
    }

    /// <summary>
    /// Locked below the country's level, or while the country has no progress record.
    /// </summary>
    public bool IsCountryLock(long countryId)
    {
        return TeldatiaModuleManager.dataModule.playerService.Level < GetCountryData(countryId).level || !countryProgress.ContainsKey(countryId);
    }

    public bool IsMasterInCountry(long countryId)
    {
        return MasterCountryID == countryId;
    }

    /// <summary>
    /// -1 when no main story list is in progress.
    /// </summary>
    public long MasterCountryID
    {
        get
        {
            MissionListData master = CurrentMasterMission;
            return master == null ? -1 : master.belong.belong.id;
        }
    }

    public long MasterNodeID
    {
        get
        {
            MissionListData master = CurrentMasterMission;
            return master == null ? -1 : master.belong.id;
        }
    }

    /// <summary>
    /// The first main story list, by id, that has progress and is not yet complete.
    /// </summary>
    public MissionListData CurrentMasterMission
    {
        get
        {
            return TeldatiaModuleManager.dataModule.LoadSourceData<MissionListData>()
                .Where(x => x.type == (int)Constants.MissionPlayerPrefs.MissionListType.Master && x.MissionList() != null && !x.IsMissionComplete())
                .OrderBy(x => x.id).FirstOrDefault();
        }
    }

    public int GetCountryPromptCount(long countryId)
    {
        return GetCountryData(countryId).nodeGroup.Sum(x => GetNodePromptCount(x));
    }

    /// <summary>
    /// Lists of the node that can be entered and are not yet complete.
    /// </summary>
    public int GetNodePromptCount(NodeData nodeData)
    {
        return nodeData.missionListGroup.Count(x => !x.IsLockMission() && !x.IsMissionComplete());
    }

    public List<MissionData> GetShowActivityMissionDatas(NodeData nodeData, bool returnHidde)
    {
        throw new NotImplementedException();
    }

    public List<MissionData> GetShowDailyMissionDatas()
    {
        throw new NotImplementedException();
    }

    public List<MissionData> GetShowMissionDatas(long nodeId, bool returnHidden = false)
    {
        return GetNodeData(nodeId).missionListGroup.Select(x => GetShowMissionData(x, returnHidden)).Where(x => x != null).ToList();
    }

    public List<MissionListData> GetMainStory(long countryId)
    {
        return GetCountryMissionLists(countryId, x => x.IsType_Master());
    }

    public List<MissionListData> GetBranchStory(long countryId)
    {
        return GetCountryMissionLists(countryId, x => x.IsType_Fetter() || x.IsType_Character());
    }

    public List<MissionListData> GetNormalStory(long countryId)
    {
        return GetCountryMissionLists(countryId, x => x.IsType_ExploreNormal());
    }

    public List<MissionListData> GetDifficultStory(long countryId)
    {
        return GetCountryMissionLists(countryId, x => x.IsType_ExploreHard());
    }

    /// <summary>
    /// The country's lists of one kind, in sequence order.
    /// </summary>
    private List<MissionListData> GetCountryMissionLists(long countryId, Func<MissionListData, bool> kind)
    {
        return GetCountryData(countryId).nodeGroup.SelectMany(x => x.missionListGroup).Where(kind)
            .OrderBy(x => x.sequence).ThenBy(x => x.id).ToList();
    }

    /// <summary>
    /// The mission at the list's progress, or its last mission once the list is complete. A hidden
    /// list gives null unless returnHidden is set.
    /// </summary>
    public MissionData GetShowMissionData(MissionListData missionListData, bool returnHidden = false)
    {
        if (!returnHidden && missionListData.IsHiddenMission())
        {
            return null;
        }
        int index = Math.Min(missionListData.MissionProgress(), missionListData.missionGroup.Length - 1);
        return missionListData.missionGroup[index];
    }

    public void SaveMainMissionListStatus(bool status, MissionCountryView.mainMissionType type)
    {
        TeldatiaModuleManager.playerPrefsModule.SetBool(MAIN_MISSION_LIST_STATUS, status);
        TeldatiaModuleManager.playerPrefsModule.SetInt(MAIN_MISSION_LIST_TYPE, (int)type);
    }

    public bool GetMainMissionListStatus()
    {
        return TeldatiaModuleManager.playerPrefsModule.GetBool(MAIN_MISSION_LIST_STATUS);
    }

    public int GetMainMissionListType()
    {
        return TeldatiaModuleManager.playerPrefsModule.GetInt(MAIN_MISSION_LIST_TYPE);
    }

    public void ActivityMissionHaveRead(long ActivityId)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// An activity is new until it is marked read.
    /// </summary>
    public bool IsNewActivityMission(long ActivityId)
    {
        return !TeldatiaModuleManager.playerPrefsModule.GetLongArray(ACTIVITY_MISSION_READ).Contains(ActivityId);
    }

    public bool CheckHaveNewActivityMission()
    {
        return GetActivityDataList().Any(x => IsNewActivityMission(x.id));
    }
}
