/*
 * Extension methods that classify a MissionListData by its numeric type code and derive its lock
 * state, progress and UI choices. Most categories accept a pair of codes, such as 0 and 200. Some
 * overlap: 101 and 206 are both ExploreNormal and DailyExploreNormal, so code that picks one
 * category tests DailyExploreNormal first. Progress values come from the Packet.MissionList the
 * mission service returns for the list id, with a missing packet read as zero. Unlock checks
 * combine the list's own preconditions with its owning node's lock state.
 */
using System;
using System.Linq;
using Packet;

public static class ExtMissionListData
{
    /// <summary>
    /// 關卡清單中 precondition 的類型
    /// </summary>
    public enum MissionListConditionType
    {
        /// <summary>concat conditionData to partnerId</summary>
        Partner = 0,
        /// <summary>concat conditionData to missionListId</summary>
        MissionList = 1,
        /// <summary>concat conditionData to playerLevel</summary>
        Level = 2
    }

    /// <summary>關卡在關卡清單中的類型</summary>
    public enum MissionListMasterType
    {
        First = 0,
        Last = 1,
        /// <summary>若 missionListGroup.length <= 2，則為 First或Last。only masterMissions</summary>
        Middle = -1,
    }

    /// <summary>
    /// 回傳 missionListData 的解鎖條件說明
    /// </summary>
    /// <returns></returns>
    public static string GetUnlockCondition(this MissionListData missionListData)
    {
        // A list with no preconditions shows the generic tip text instead of its own
        // preconditionDec.
        if (missionListData.precondition == null || missionListData.precondition.Length <= 0)
        {
            return TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.MISSION_UNLOCK_CONDITION_TIP_000);
        }

        return missionListData.preconditionDec;
    }

    /// <summary>
    /// 取 missionList 中 precondition 是否符合，回傳 True 表符合
    /// </summary>
    /// <returns></returns>
    public static bool IsFinishPrecondition(this MissionListData missionListData)
    {
        // No preconditions means unlocked. Otherwise every condition must hold: the loop returns
        // false at the first failing one and true only after all pass.
        if (missionListData.precondition == null || missionListData.precondition.Length <= 0)
        {
            return true;
        }

        bool finish = false;
        foreach (ConditionData condition in missionListData.precondition)
        {
            switch (condition.type)
            {
                case (int)MissionListConditionType.Partner:
                    // Met when the player owns the partner with the condition's partner id.
                    finish = TeldatiaModuleManager.dataModule.partnerService.GetMyPartnerByID(condition.partner.id) != null;
                    break;
                case (int)MissionListConditionType.MissionList:
                    // A condition that names no list is logged and fails.
                    if (condition.missionList == null)
                    {
                        TeldatiaDebug.LogWarning("ExtMissionListData.IsFinishPrecondition():前置條件 conditionData「" + condition.id +"」type == 1(missionList)，"+
                            "但條件中的missionList == null！請企劃檢查表格！！");
                        finish = false;
                    }
                    else
                    {
                        // Progress is read from the packet of the required list, not of the list
                        // being checked; no packet means not cleared.
                        Packet.MissionList missionList = condition.missionList.MissionList();
                        if (missionList == null)
                        {
                            finish = false;
                        }
                        else
                        {
                            // The required list must be fully cleared, with progress at least its
                            // missionGroup length, such as 5 of 5.
                            finish = missionList.progress >= condition.missionList.missionGroup.Length;
                        }
                        break;
                    }
                    break;
                case (int)MissionListConditionType.Level:
                    // Met when the player level is at least the required level.
                    finish = TeldatiaModuleManager.dataModule.playerService.Level >= condition.level;
                    break;
                default:
                    // Any other type code aborts the whole check with NotSupportedException
                    // instead of being skipped.
                    throw new NotSupportedException("尚未定義的前置條件類型：" + condition.type);
            }

            if (finish == false)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>類型為主線</summary> 
    public static bool IsType_Master(this MissionListData missionListData)
    {
        switch (missionListData.type)
        {
            case 0:
            case 200:
                return true;
            default:
                return false;
        }
    }

    /// <summary>類型為羈絆委託 </summary>
    public static bool IsType_Fetter(this MissionListData missionListData)
    {
        switch (missionListData.type)
        {
            case 1:
            case 201:
                return true;
            default:
                return false;
        }
    }
    
    /// <summary>類型為隨機遭遇戰</summary>
    public static bool IsType_Character(this MissionListData missionListData)
    {
        switch (missionListData.type)
        {
            case 2:
            case 202:
                return true;
            default:
                return false;
        }
    }

    /// <summary>類型為異常流失對策戰</summary>
    public static bool IsType_Monster(this MissionListData missionListData)
    {
        // Monster lists use the single code 5, with no 200-range twin.
        return missionListData.type == 5;
    }
    
    /// <summary>類型為探索戰</summary>
    public static bool IsType_ExploreNormal(this MissionListData missionListData)
    {
        switch (missionListData.type)
        {
            // 101 and 206 also match IsType_DailyExploreNormal, so these lists count as both.
            case 203:
            case 206:
            case 3:
            case 101:
                return true;
            default:
                return false;
        }
    }
    
    /// <summary>類型為探索戰(困難)</summary>
    public static bool IsType_ExploreHard(this MissionListData missionListData)
    {
        switch (missionListData.type)
        {
            case 4:
            case 204:
                return true;
            default:
                return false;
        }
    }

    /// <summary>類型為日常任務</summary>
    public static bool IsType_Daily(this MissionListData missionListData)
    {
        switch (missionListData.type)
        {
            case 100:
            case 205:
                return true;
            default:
                return false;
        }
    }

    /// <summary>類型為日常異常探索戰</summary>
    public static bool IsType_DailyExploreNormal(this MissionListData missionListData)
    {
        switch (missionListData.type)
        {
            case 101:
            case 206:
                return true;
            default:
                return false;
        }
    }

    /// <summary>類型為(收到日常任務通知，追加期間限定ω任務)     </summary>
    public static bool IsType_DailyTime(this MissionListData missionListData)
    {
        switch (missionListData.type)
        {
            case 102:
            case 207:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// 其 MissionListData 羈絆委託、隨機遭遇是否為隱藏型
    /// </summary>
    /// <returns></returns>
    public static bool IsHiddenMission(this MissionListData missionListData)
    {
        // Only Master, Fetter, Character and Monster lists can be hidden, and only once cleared:
        // progress must be positive and reach the missionGroup length, such as 3 of 3.
        if (missionListData.IsType_Master() || missionListData.IsType_Fetter() || missionListData.IsType_Character() || missionListData.IsType_Monster())
        {
            Packet.MissionList missionList = missionListData.MissionList();
            if (missionList == null || missionList.progress <= 0)
            {
                return false;
            }
            return missionList.progress >= missionListData.missionGroup.Length;
        }
        return false;
    }

    /// <summary>
    /// 此 missionListData 是否為「不可選擇、選後跳教學」的狀態
    /// </summary>
    public static bool IsLockMission(this MissionListData missionListData)
    {
        // Locked when the list's own preconditions fail or when its owning node is still locked
        // according to NodeData.IsLock.
        return missionListData.IsFinishPrecondition() == false || missionListData.belong.IsLock();
    }

    /// <summary>
    /// 若此MissionList要進入 MissionSnsView 需告知「冒險者留言」要顯示 MissionListData.unlockDescription還是 MissionList 內的 話，可開啟此方法
    /// </summary>
    /// <param name="missionListData"></param>
    /// <returns></returns>
    public static bool IsNeedRemind(this MissionListData missionListData)
    {
        // Explore lists never need the remind; every other type, including unknown codes, does.
        if (IsType_ExploreNormal(missionListData) || IsType_ExploreHard(missionListData))
        {
            return false;
        }
        return true;
    }

    #region 顯示於 MissionSns UI 上的東西

    /// <summary>
    /// 判斷 missionListData 的type，再回傳需要顯示的 Image。若無則為「」
    /// </summary>
    public static string TypeToImg(this MissionListData missionListData)
    {
        int imgId = -1;

        // First match wins, in the same order as MissionIconImg, so 101 and 206 get 8. Monster
        // lists have no image here and return an empty string; imgId 8 gives "ImgEventTltle_008".
        if (IsType_Master(missionListData))
        {
            imgId = 0;
        }
        else if (IsType_Fetter(missionListData))
        {
            imgId = 2;
        }
        else if (IsType_Character(missionListData))
        {
            imgId = 3;
        }
        else if (IsType_DailyExploreNormal(missionListData))
        {
            imgId = 8;
        }
        else if (IsType_ExploreNormal(missionListData))
        {
            imgId = 4;
        }
        else if (IsType_ExploreHard(missionListData))
        {
            imgId = 5;
        }
        else if (IsType_Daily(missionListData))
        {
            imgId = 6;
        }
        else if (IsType_DailyTime(missionListData))
        {
            imgId = 7;
        }
        return imgId < 0 ? String.Empty : String.Format("ImgEventTltle_00{0}", imgId);
    }
    #endregion

    #region MissionListView 的星星
    /// <summary>
    /// 確認此 MissionList 的 missionData 是否需顯示星等
    /// </summary>
    public static bool IsShowStar(this MissionListData missionListData)
    {
        // Stars are shown exactly for the explore types, which are also the lists
        // IsShowMissionProgress hides the progress bar for.
        if (missionListData.IsType_ExploreNormal() || missionListData.IsType_ExploreHard())
        {
            return true;
        }
        return false;
    }
    #endregion

    /// <summary>
    /// 進度條是否顯示
    /// </summary>
    /// <param name="missionListData"></param>
    /// <returns>有進度條回傳 true，反亦然</returns>
    public static bool IsShowMissionProgress(this MissionListData missionListData)
    {
        if (missionListData.IsType_ExploreNormal() || missionListData.IsType_ExploreHard())
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 此MissionListData是否該開啟 RaidView
    /// </summary>
    /// <param name="missionListData"></param>
    /// <returns></returns>
    public static bool IsOpenRaid(this MissionListData missionListData)
    {
        // A list on a Grid node never opens the raid view, even when it is an explore type.
        if (missionListData.belong.IsNodeType_Grid())
        {
            return false;
        }

        if (missionListData.IsType_ExploreNormal() || missionListData.IsType_ExploreHard())
        {
            return true;
        }

        return false;
    }

    #region 此檔的進度內容

    /// <summary>
    /// 回傳此 MissionList 含著幾個 missionData
    /// </summary>
    public static int MissionScheduleLength(this MissionListData missionListData)
    {
        // A missing missionGroup counts as zero missions, so IsMissionComplete treats such a list
        // as complete even with no progress (0 >= 0).
        if (missionListData.missionGroup == null)
        {
            TeldatiaDebug.LogWarning("ExtMissionListData.MissionScheduleLength()：此MissionListData「" + missionListData.id + "」的missionGroup " +
                "在表格中沒有值！");
            return 0;
        }

        return missionListData.missionGroup.Length;
    }

    /// <summary>
    /// 從 PlayerPrefs 回去存的資料
    /// </summary>
    public static Packet.MissionList MissionList(this MissionListData missionListData)
    {
        // Returns the list's progress packet from the mission service by list id, which may be
        // null. Every progress reader below goes through this call.
        return TeldatiaModuleManager.dataModule.missionService.GetMissionListProgress(missionListData.id);
    }

    /// <summary>
    /// 此檔案進度
    /// </summary>
    public static int MissionProgress(this MissionListData missionListData)
    {
        Packet.MissionList missionList = missionListData.MissionList();
        // No progress packet means progress 0.
        return missionList == null ? 0 : missionList.progress;
    }

    /// <summary>
    /// 此 MissionList 是否全破
    /// </summary>
    /// <returns>false 表未全破</returns>
    public static bool IsMissionComplete(this MissionListData missionListData)
    {
        // Compares cleared missions with the list's size: progress 4 of a 5-mission group is
        // incomplete, and 5 is complete.
        return missionListData.MissionProgress() >= missionListData.MissionScheduleLength();
    }

    /// <summary>
    /// 此 MissionList 已重置多少次
    /// </summary>
    public static int MissionResetCount(this MissionListData missionListData)
    {
        Packet.MissionList missionList = missionListData.MissionList();
        return missionList == null ? 0 : missionList.resetCount;
    }

    /// <summary>
    /// 回傳重置此MissionList需要的Diamond數
    /// </summary>
    public static int GetResetCost(this MissionListData missionListData)
    {
        Packet.MissionList missionList = missionListData.MissionList();
        int resetCount = missionList == null ? 0 : missionList.resetCount;

        // Reset costs are looked up by the next reset number: with 2 resets done, the row with
        // resetTimes 3 is used. If there is none, the row with resetTimes 0 supplies the cost, and
        // that row must exist or the dereference throws.
        ResetMissionCostData resetMissionCostData = TeldatiaModuleManager.dataModule.LoadSourceData<ResetMissionCostData>()
            .FirstOrDefault(x => x.resetTimes == resetCount + 1);
        if (resetMissionCostData == null)
        {
            return TeldatiaModuleManager.dataModule.LoadSourceData<ResetMissionCostData>().FirstOrDefault(x => x.resetTimes == 0).resetCost;
        }
        return resetMissionCostData.resetCost;
    }

    /// <summary>
    /// 這個 MissionList 已完成幾次
    /// </summary>
    public static int MissionCompleteTimes(this MissionListData missionListData)
    {
        Packet.MissionList missionList = missionListData.MissionList();
        return missionList == null ? 0 : missionList.completeTimes;
    }

    /// <summary>
    /// 此檔案是否已重置到最大上限
    /// </summary>
    /// <returns>false 表未到最大值</returns>
    public static bool IsResetMax(this MissionListData missionListData)
    {
        // The ceiling is the hardMissionResetTimes value of the player's current VIP data.
        return missionListData.MissionResetCount() >= TeldatiaModuleManager.dataModule.playerService.vipData.hardMissionResetTimes;
    }

    /// <summary>
    /// 回傳需求Diamond數
    /// </summary>
    public static long MissionBonusCount(this MissionListData missionListData)
    {
        Packet.MissionList missionList = missionListData.MissionList();
        return missionList == null ? 0 : 0;
    }

    /// <summary>
    /// 此檔案否已領取完成獎勵
    /// </summary>
    /// <returns>true 表已領完獎勵</returns>
    public static bool IsBonusReceive(this MissionListData missionListData)
    {
        Packet.MissionList missionList = missionListData.MissionList();
        // Only bonusReceive 1 counts as received; a missing packet means not received.
        return missionList == null ? false : missionList.bonusReceive == 1;
    }
    #endregion

    #region 分線Node
    /// <summary>
    /// 回傳幾號要被排列在分線Node的前面。數字介於1~2號，號碼越小則排越前面。0 表前面，1 表排第二順位，2 表排最後面
    /// </summary>
    /// <param name="missionListData"></param>
    /// <returns></returns>
    public static int BranchSortType(this MissionListData missionListData)
    {
        // Order matters. A list whose bonus is taken, or that is hidden, sorts first (0) even if
        // it is also locked. Locked lists sort last (2), and the rest get 1.
        if (missionListData.IsBonusReceive() || missionListData.IsHiddenMission())
        {
            return 0;
        }

        if (missionListData.IsLockMission())
        {
            return 2;
        }

        return 1;
    }
    #endregion
}
