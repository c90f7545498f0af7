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

    public BattleType BattleType { get; set; }

    public MissionType BattleMissionType { get; set; }

    public long BattleID { get; set; }

    public BattleResult BattleResult { get; set; }

    private List<long> battleTeam = new List<long>();
    private int battleHelperId = -1;

    public void SaveBattleDetail(BattleType _battleType, bool isTutorial = false)
    {
        BattleType = _battleType;
    }

    /// <summary>
    /// Back from a battle to the view its mission was chosen in: the daily or activity board, or
    /// the mission map.
    /// </summary>
    public void BackToStageView(MissionData missionData)
    {
        BackToStageView(missionData, null);
    }

    private void BackToStageView(MissionData missionData, Action endFunc)
    {
        string viewName = Constants.ViewAssetID.MISSION_COUNTRY_VIEW;
        if (missionData != null && missionData.IsMissionDaily())
        {
            viewName = Constants.ViewAssetID.MISSION_DAILY_VIEW;
        }
        else if (missionData != null && missionData.IsMissionActivity())
        {
            viewName = Constants.ViewAssetID.MISSION_ACTIVITY_VIEW;
        }
        ViewManager.LoadView(viewName, null, null, endFunc);
    }

    /// <summary>
    /// Sets the team (slot 3 is the battle helper's partner), asks the server for the battle and
    /// opens the battle view with its answer.
    /// </summary>
    public void ChangeViewToBattle(MissionData missionData, List<long> teamMembers, int battleHelperId)
    {
        IBattleService battleService = dataModule.battleService;
        battleService.ClearData();
        battleService.mMissionData = missionData;
        battleTeam = new List<long>(teamMembers);
        this.battleHelperId = battleHelperId;
        BattleMissionType = missionData.IsMissionDaily() ? MissionType.Daily : missionData.IsMissionActivity() ? MissionType.Activity : MissionType.Normal;

        Partner[] team = new Partner[TeamService.FriendTeamIndex + 1];
        for (int i = 0; i < teamMembers.Count && i < TeamService.FriendTeamIndex; i++)
        {
            team[i] = dataModule.partnerService.GetMyPartnerByID(teamMembers[i]);
        }
        battleService.UsedBattleHelper = battleService.BattleHelpers == null ? null : battleService.BattleHelpers.FirstOrDefault(x => x.id == battleHelperId);
        if (battleService.UsedBattleHelper != null)
        {
            team[TeamService.FriendTeamIndex] = battleService.UsedBattleHelper.partner;
        }
        dataModule.teamService.team = team;

        BattlePacket battlePacket = new BattlePacket() { missionId = missionData.id, battleHelperId = battleHelperId };
        battlePacket.partnerIds.AddRange(teamMembers);
        SaveBattlePacketToBattleService(battlePacket);
        View.SendPacketToServer<BattlePacketRes>(battlePacket, res =>
        {
            SaveBattlePacketResToBattleService(res);
            BattleID = res.battleId;
            ViewManager.LoadView(Constants.ViewAssetID.BATTLE_VIEW, null, new CommonBattleInfo(CommonBattleType.Mission, missionData));
        }, true);
    }

    /// <summary>
    /// Leaves the battle before its end: it counts as lost.
    /// </summary>
    public void BattleBreak()
    {
        BattleResultPacket battleResultPacket = new BattleResultPacket() { battleId = BattleID, result = 0, rank = 0 };
        View.SendPacketToServer<BattleResultPacketRes>(battleResultPacket, res =>
        {
            BattleID = 0;
            BackToStageView(dataModule.battleService.mMissionData);
        }, true);
    }

    /// <summary>
    /// Leaves the battle report: fights the given mission again with the same team, or goes back
    /// to where the mission was chosen, where a lost battle opens the guide to growing stronger.
    /// </summary>
    public void BattleFinish(bool isLose, MissionData missionData = null)
    {
        MissionData lastMission = dataModule.battleService.mMissionData;
        if (missionData != null)
        {
            ChangeViewToBattle(missionData, battleTeam, battleHelperId);
            return;
        }
        dataModule.battleService.ClearData();
        BackToStageView(lastMission, isLose ? (Action)GuideWindow.OpenBattleFailGuideWindow : null);
    }

    /// <summary>
    /// A mission won moves its list's progress past it; the stars earned in the battle add to the
    /// mission's rank. A lost one changes nothing.
    /// </summary>
    public IEnumerator UpdateProgress(MissionListData missionListData, bool isLose, Action endFunc = null)
    {
        if (!isLose)
        {
            MissionData missionData = dataModule.battleService.mMissionData;
            if (missionData == null || missionData.belong != missionListData)
            {
                missionData = GetShowMissionData(missionListData, true);
            }
            MissionList missionList = GetMissionListProgress(missionListData.id);
            if (missionList == null)
            {
                missionList = new MissionList() { missionListId = missionListData.id };
                AddMissionListProgress(missionListData, missionList);
            }
            int rank = missionList.mission != null && missionList.mission.missionId == missionData.id ? missionList.mission.rank : 0;
            rank |= dataModule.battleService.mBattleResultPacketRes == null ? 0 : dataModule.battleService.mBattleRank;
            missionList.progress = Math.Min(Math.Max(missionList.progress, missionData.progress + 1), missionListData.missionGroup.Length);
            missionList.completeTimes++;
            MissionData next = GetShowMissionData(missionListData, true);
            missionList.mission = new Mission() { missionId = next.id, rank = next == missionData ? rank : 0 };
        }
        yield return null;
        if (endFunc != null)
        {
            endFunc();
        }
    }

    private void RemoveMissionListProgress(long missionListId)
    {
        foreach (Node node in countryProgress.Values.SelectMany(x => x.nodeArray))
        {
            node.missionListArray.RemoveAll(x => x.missionListId == missionListId);
        }
    }

    /// <summary>
    /// A list with no record yet goes under its node's record, made if missing.
    /// </summary>
    private void AddMissionListProgress(MissionListData missionListData, MissionList missionList)
    {
        Country country;
        long countryId = missionListData.belong.belong.id;
        if (!countryProgress.TryGetValue(countryId, out country))
        {
            country = new Country() { countryId = countryId };
            countryProgress[countryId] = country;
        }
        Node node = country.nodeArray.FirstOrDefault(x => x.nodeId == missionListData.belong.id);
        if (node == null)
        {
            node = new Node() { nodeId = missionListData.belong.id };
            country.nodeArray.Add(node);
        }
        node.missionListArray.Add(missionList);
    }

    public void MergeBattleResultPacketRes(BattleResultPacketRes battleResultPacketRes)
    {
        dataModule.battleService.mBattleResultPacketRes = battleResultPacketRes;
        dataModule.storeService.SaveTravelStoreEndTime(battleResultPacketRes);
    }

    public void SaveBattlePacketToBattleService(BattlePacket bp)
    {
        dataModule.battleService.mBattlePacket = bp;
    }

    public void SaveBattlePacketResToBattleService(BattlePacketRes bpr)
    {
        dataModule.battleService.mBattlePacketRes = bpr;
    }

    public List<KingdomData> GetKingdomDataList()
    {
        return TeldatiaModuleManager.dataModule.LoadSourceData<KingdomData>().ToList();
    }

    public List<CountryData> GetCountryDataList()
    {
        return TeldatiaModuleManager.dataModule.LoadSourceData<CountryData>().ToList();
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
        return TeldatiaModuleManager.dataModule.LoadSourceData<DailyData>().ToList();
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
        return TeldatiaModuleManager.dataModule.LoadSourceData<MissionListData>().FirstOrDefault(x => x.id == missionListId);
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

    /// <summary>
    /// Asks the server for the player's whole progress; the progress kept so far is replaced.
    /// </summary>
    public void MissionProgressInit()
    {
        View.SendPacketToServer<MissionProgressInitPacketRes>(new MissionProgressInitPacket(), res =>
        {
            countryProgress.Clear();
            foreach (Country country in res.kingdoms.SelectMany(x => x.countryArray))
            {
                countryProgress[country.countryId] = country;
            }
            isMissionProgressInit = true;
        }, false);
    }

    /// <summary>
    /// Fetches one country's progress again: each list the answer holds replaces the one kept;
    /// the lists it does not hold stay as they are.
    /// </summary>
    public IEnumerator GetCountryPacket(long _countryId, int _type)
    {
        return View.SendPacketAndWait<FindCountryPacketRes>(new FindCountryPacket() { countryId = _countryId }, res =>
        {
            if (!countryProgress.ContainsKey(res.country.countryId))
            {
                countryProgress[res.country.countryId] = new Country() { countryId = res.country.countryId };
            }
            foreach (Node node in res.country.nodeArray)
            {
                foreach (MissionList missionList in node.missionListArray)
                {
                    MissionListData missionListData = GetMissionListData(missionList.missionListId);
                    if (missionListData != null)
                    {
                        RemoveMissionListProgress(missionList.missionListId);
                        AddMissionListProgress(missionListData, missionList);
                    }
                }
            }
        });
    }

    /// <summary>
    /// Fetches one node's progress again; the node's record in its country is replaced.
    /// </summary>
    public IEnumerator GetNodePacket(long _nodeId)
    {
        return View.SendPacketAndWait<FindNodePacketRes>(new FindNodePacket() { nodeId = _nodeId }, res =>
        {
            Country country = countryProgress.Values.FirstOrDefault(x => x.nodeArray.Any(n => n.nodeId == _nodeId));
            if (country != null)
            {
                country.nodeArray.RemoveAll(x => x.nodeId == _nodeId);
                country.nodeArray.Add(res.node);
            }
        });
    }

    /// <summary>
    /// Fetches one list's progress again; its record in its node is replaced.
    /// </summary>
    public IEnumerator GetMissionListPacket(long _missionListId)
    {
        return View.SendPacketAndWait<FindMissionListPacketRes>(new FindMissionListPacket() { missionListId = _missionListId }, res =>
        {
            Node node = countryProgress.Values.SelectMany(x => x.nodeArray).FirstOrDefault(x => x.missionListArray.Any(l => l.missionListId == _missionListId));
            if (node != null)
            {
                node.missionListArray.RemoveAll(x => x.missionListId == _missionListId);
                node.missionListArray.Add(res.missionList);
            }
        });
    }

    public List<long> CountryProgressIdList
    {
        get { return countryProgress.Keys.ToList(); }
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

    /// <summary>
    /// The kingdom's countries that are not locked.
    /// </summary>
    public List<CountryData> GetUnlockCountry(long kingdomId)
    {
        return TeldatiaModuleManager.dataModule.LoadSourceData<CountryData>().Where(x => x.belong != null && x.belong.id == kingdomId && !IsCountryLock(x.id)).ToList();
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
        List<NodeData> unlockNodes = GetUnlockNodeList(_countryId);
        if (unlockNodes == null)
        {
            return null;
        }
        return unlockNodes.Where(x => x.IsNodeType_Large()).ToList();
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
        return GetShowMissionDatas(nodeData.id, returnHidde);
    }

    /// <summary>
    /// The missions of the daily lists open now.
    /// </summary>
    public List<MissionData> GetShowDailyMissionDatas()
    {
        return GetDailyDataList().Where(x => x.openingHours == null || x.openingHours.Length == 0 || x.openingHours.IsOpening())
            .Select(x => GetShowMissionData(x.missionListData)).Where(x => x != null).ToList();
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
        if (IsNewActivityMission(ActivityId))
        {
            List<long> read = TeldatiaModuleManager.playerPrefsModule.GetLongArray(ACTIVITY_MISSION_READ).ToList();
            read.Add(ActivityId);
            TeldatiaModuleManager.playerPrefsModule.SetLongArray(ACTIVITY_MISSION_READ, true, read.ToArray());
        }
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
