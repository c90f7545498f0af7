/*
 * Covers the player's league. It records the init packet and exposes league stats and feast state.
 * Join, search and member-role operations report an int result code through callbacks. Most server
 * actions come as a pair: a Send*Packet method that takes a callback, and an On*PacketRes method
 * that takes the response. Research, tasks, worship, level data and league-battle timing are here
 * too. Feast-open, feast-use, join and homepage-update events are registered as Actions.
 */
using System;
using System.Collections.Generic;
using Packet;

public interface ILeagueService
{
    void OnInitializePacket(LeagueInitPacket initPacket); // 記錄初始封包的內容
    int LeagueId { get; } // 當前 player 軍團 ID
    string LeagueName { get; } // 軍團名稱
    int LeagueLevel { get; } // 軍團等級
    bool HadFinishedEating { get; } // 是否已經吃過晚餐了
    DateTime FeastEndedTime { get; } //軍團晚餐結束時間
    bool IsFeastTimeClosed { get; } // 軍團晚餐是否結束
    bool IsFeastCanUsed { get; } // 軍團晚餐是否可以使用。 (System is open 並且 Player 沒吃過)
    int MemberCount { get; } // 軍團人數
    int Foundation { get; set; } // 公會資金
    long TotalContribution { get; }
    long Experience { get; }
    List<LeagueEventLog> GetEventLogToShow { get; }
    bool HasNewEventLog { get; set; } 

    // 檢查是否有加入軍團
    bool IsAlreadyJoin();

    // 新增軍團
    void CreateLeague(string name, Action<int> errorCode);

    // 送出擁有軍團的軍團基本資訊準備封包
    void GetInfoReady(Action<int> errorCode);

    // 送出沒有軍團的軍團基本資訊準備封包
    void GetDefaultJoinList(int index, Action<int, List<LeagueInfo>, List<LeagueInfo>> result);
    /// <summary>
    /// Searches by text and page index, while the default list above returns two LeagueInfo lists.
    /// </summary>
    void GetSearchJoinList(string searchMsg, int index, Action<int, List<LeagueInfo>> result);

    // 送出加入 leagueId 的軍團請求
    void AskForJoin(int leagueId, Action<int> errorCode);
    /// <summary>
    /// Cancels a request that AskForJoin sent for the same leagueId.
    /// </summary>
    void CancelForJoin(int leagueId, Action<int> errorCode);

    // 編輯軍團的描述文字
    string EditDescription { get;set; }

    // 編輯軍團的公告
    string Announcement { get; set; }

    /// <summary>
    /// The player's own rank, typed as Packet.LeagueMemberInfo.LeagueMemberClass.
    /// </summary>
    Packet.LeagueMemberInfo.LeagueMemberClass SelfClass { get; }

    // 檢查是否加入了 leagueId
    bool IsAlreadyAskJoin(int leagueId);

    // 取得成員列表
    void GetMemberList(Action<int, List<LeagueMemberInfo>> memberListCallback);
    void ExitView(); // 這是暫時的方法。

    void RegisterFeastOpenEvent(Action<long> feastOpenEvent); 
    /// <summary>
    /// Takes no handler, so it clears the single feast-open event set by RegisterFeastOpenEvent;
    /// RemoveFeastUseEvent works the same way.
    /// </summary>
    void RemoveFeastOpenEvent();

    void RegisterFeastUseEvent(Action<long> feastUseEvent);
    void RemoveFeastUseEvent();

    // 職位異動 API
    void TransferPresident(int memberId, Action<int> transferPresidentCallback);
    void AppointVicePresident(int memberId, Action<int> appointVicePresidentCallback);
    void ExitLeague(Action<int> exitLeagueCallback);
    void DisbandLeague(Action<int> disbandCallback);
    void DismissVicePresident(int memberId, Action<int> dismissViceCallback);
    void RemoveMember(int memberId, Action<int> removeMemberCallback);

    // 核准軍團加入請求
    void RegisterJoinAcceptRejectEvent(Action<int> joinEvent);
    /// <summary>
    /// Unlike the feast removers, this one takes the specific handler to remove.
    /// </summary>
    void RemoveJoinAcceptRejectEvent(Action<int> joinEvent);
    void GetJoinMemberList(Action<int, List<Packet.LeagueApplicantInfo>> getJoinMemberCallback);
    /// <summary>
    /// Accept and decline take only a playerId and have no callback; the outcome is reported to
    /// handlers registered through RegisterJoinAcceptRejectEvent.
    /// </summary>
    void AcceptAskJoin(int playerId);
    void DeclineAskJoin(int playerId);

    List<LeagueInvestmentData> GetWorshipList();
    /// <summary>
    /// Companion check for the list from GetWorshipList.
    /// </summary>
    bool CanWorship();

    /// <summary>
    /// [預留的升級功能]
    /// </summary>
    void SendLeagueUpgradeLvPacket(Action<int> i_LeagueUpgradeLvCallback);
    /// <summary>
    /// Receives the LeagueUpgradeLvPacketRes for SendLeagueUpgradeLvPacket, following the Send/On
    /// pairing.
    /// </summary>
    void OnLeagueUpgradeLvPacketRes(LeagueUpgradeLvPacketRes resPacket);

    /// <summary>
    /// 編輯軍團宣言和公告
    /// </summary>
    void SendEditDescriptionPacket(string description, Action<int> callback);
    /// <summary>
    /// Reports a bool, where the description edit above reports an int.
    /// </summary>
    void SendEditAnnouncementPacket(string announcement, Action<bool> callback);

    //執行任務
    void SendLeagueExecuteTaskPacket(long i_taskId, Action< int, Pack> i_getLeagueExecuteTaskCallback);
    /// <summary>
    /// Receives the response to SendLeagueExecuteTaskPacket; CanExecuteTask pairs with
    /// getRemainTaskTimes.
    /// </summary>
    void OnLeagueExecuteTaskPacketRes(LeagueExecuteTaskPacketRes resPacket); 
    bool CanExecuteTask();

    //研究清單
    void SendLeagueGetResearchListPacket(Action<int, List<LeagueResearch>> i_getLeagueResearchListCallback);
    void OnLeagueGetResearchListPacketRes(LeagueGetResearchListPacketRes resPacket);

    //研究研發
    void SendLeagueStudyResearchPacket(long i_researchId, LeagueStudyResearchPacket.StudyType i_Type,LeagueInvestmentData investmentData, System.Action<int, Packet.Pack> i_getLeagueStudyResearchCallback);
    void OnLeagueStudyResearchPacketRes(LeagueStudyResearchPacketRes resPacket);
    bool CanResearch();


    //開放軍團宴席與使用
    void SendLeagueOpenFeastPacket(System.Action<int> i_getLeagueFeastCallback);
    void OnLeagueOpenFeastPacketRes(Packet.LeagueOpenFeastPacketRes resPacket);
    /// <summary>
    /// The eat callback receives an int and a list of Packs.
    /// </summary>
    void SendLeagueEatFeastPacket(System.Action<int,List<Pack>> i_getLeagueEatFeastCallback);
    void OnLeagueEatFeastPacketRes(Packet.LeagueEatFeastPacketRes resPacket);



    //公會研發科技清單
    List<LeagueResearchData> getOpenLeagueResearchList();
    List<LeagueResearchData> getCloseLeagueResearchList();
    /// <summary>
    /// Looks up investment data by two int keys.
    /// </summary>
    LeagueInvestmentData getLeagueInvestmentData(int i_Investment, int i_investmentNumber);
    LeagueLevelData getLeagueLevelData(int i_levelID);
    /// <summary>
    /// Takes static research data together with the player's research progress.
    /// </summary>
    void setLeagueResearchStatic(LeagueResearchData[] i_LeagueResearchData, List<LeagueResearch> i_LeagueResearch);
    bool IsStudyResearch { get; } // 是否有研究中科技
    LeagueResearch[] getLeagueResearchList();
    /// <summary>
    /// The setter takes an array, mirroring the array returned by getLeagueResearchList.
    /// </summary>
    void setLeagueResearchList(LeagueResearch[] i_LeagueResearch);

    /// <summary>
    /// Worship is chosen by an int type and reports back with an int.
    /// </summary>
    void WorshipGoddess(int type, System.Action<int> callback);
    //公會等級相關功能
    LeagueLevelData GetLevelDataNow();
    /// <summary>
    /// GetLevelData takes a level number, while GetLevelDataNow needs no argument.
    /// </summary>
    LeagueLevelData GetLevelData(int level);

    //任務
    void SendLeagueGetTaskListPacket(LeagueGetTaskListPacket.GetTaskType type,Action< int, List<long>> i_getLeagueGetTaskListCallback);
    /// <summary>
    /// Takes a LeagueGetTaskListPacket.GetTaskType; the callback receives an int and a list of long
    /// ids.
    /// </summary>
    void OnLeagueGetTaskListPacketRes(LeagueGetTaskListPacketRes resPacket);
    int getRemainTaskTimes { get; }
    /// <summary>
    /// The research type here is given as an int.
    /// </summary>
    void SendLeagueBuyResearchPacket(int i_researchType,Action<int> i_getLeagueBuyResearchCallback);
    void OnLeagueBuyResearchPacketRes(LeagueBuyResearchPacketRes resPacket);


    /// <summary>
    /// Registers a parameterless homepage-update Action.
    /// </summary>
    void RegisterUpdateHomepageEvent(Action updateEvent);
    LeagueMissionData getLeagueMissionData(long i_MissionID);
    /// <summary>
    /// Returns an int for one research type.
    /// </summary>
    int getLeagueResearchPropertyAdd(LeagueEnum.eLeagueResearchType i_LeagueResearchType);

    LeagueFeastData getLeagueFeastDataNow();
    void ClearData();
    bool HasNewAskJoin { get; set; }



	// ---------------- 公會戰 -------------

	TimeSpan GetBattleStartTimeSpan { get; }
	/// <summary>
	/// The battle's time phase, taken from the open-state response packet.
	/// </summary>
	LeagueBattleGetBattleOpenStatePacketRes.LeagueTimeState BattleTimeState { get; }

	bool IsJoinBattle{ get; } 

	/// <summary>
	/// Returns a TimeSpan from a method, unlike the GetBattleStartTimeSpan property.
	/// </summary>
	TimeSpan LeagueBattleTimeSpan();
}
