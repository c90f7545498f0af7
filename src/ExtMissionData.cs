/*
 * Extension methods that interpret a MissionData row: its kind (story, battle, repeatable), the
 * activity or daily entry it belongs to, its drop list, the player's progress packet and rank
 * flags, and the icon and opening hours shown for it. Most answers depend on the owning
 * MissionListData (belong) and the type tests in ExtMissionListData. Progress comes from the
 * mission service and may be null; the readers below treat a missing packet as zero.
 */
using System;
using System.Collections.Generic;
using System.Collections;

public static class ExtMissionData
{
    public enum StoryEndToType
    {
        /// <summary>沒有 Story</summary>
        NotStory = -1,
        /// <summary>這個任務進入劇情後返回到任務清單</summary>
        ToMissionList = 0,
        /// <summary>這個任務進入劇情後往下一場 Battle</summary>
        ToBattle = 1,
    }

    public static bool IsStoryType(this MissionData missionData)
    {
        // Only a positive story value counts; 0 and negative values mean no story.
        return missionData.story > 0;
    }

    public static bool IsBattleType(this MissionData missionData)
    {
        return missionData.battle != null;
    }

    public static bool IsStoryEndToBattle(this MissionData missionData)
    {
        // True only when storyToBattle equals 1 (ToBattle); -1 and 0 both give false.
        return missionData.storyToBattle.Equals((int)StoryEndToType.ToBattle);
    }

    /// <summary>任務是否可以無限制重複進入</summary>
    public static bool IsRepeat(this MissionData missionData)
    {
        // Repeatable lists are the explore types: codes 3, 101, 203 and 206 (normal) and 4 and 204
        // (hard).
        return ExtMissionListData.IsType_ExploreNormal(missionData.belong) || ExtMissionListData.IsType_ExploreHard(missionData.belong);
    }
    

    public static int GetRequireECoin(this MissionData missionData)
    {
        // The price comes from one global parameter and does not depend on the mission passed in.
        return (int)ParameterData.Find(ParameterEnum.CHALLENGE_TICKET_DIAMOND_PRICE);
    }

    /// <summary>
    /// 此任務是否是活動檔
    /// </summary>
    /// <param name="missionData"></param>
    /// <returns></returns>
    public static ActivityData GetActivityData(this MissionData missionData)
    {
        // The lookup uses the id of the node that owns this mission's list, so all missions in
        // lists under one node get the same activity.
        return TeldatiaModuleManager.dataModule.missionService.GetActivityDataByNodeId(missionData.belong.belong.id);
    }

    /// <summary>
    /// 此任務是否是活動檔
    /// </summary>
    /// <param name="missionData"></param>
    /// <returns></returns>
    public static bool IsMissionActivity(this MissionData missionData)
    {
        return missionData.GetActivityData() != null;
    }

    /// <summary>
    /// 此任務是否是日常檔
    /// </summary>
    /// <param name="missionData"></param>
    /// <returns></returns>
    public static DailyData GetDailyData(this MissionData missionData)
    {
        // Keyed by this mission's own list id, unlike GetActivityData, which goes one level up to
        // the node.
        return TeldatiaModuleManager.dataModule.missionService.GetDailyDataByMissionListId(missionData.belong.id);
    }

    /// <summary>
    /// 此任務是否是日常檔
    /// </summary>
    /// <param name="missionData"></param>
    /// <returns></returns>
    public static bool IsMissionDaily(this MissionData missionData)
    {
        return missionData.GetDailyData() != null;
    }

    #region 一些要判斷進行 Fog 處理的 Data

    /// <summary>
    /// 回傳此組 MissionData 的 Title
    /// </summary>
    /// <param name="missionData"></param>
    /// <returns></returns>
    public static string MissionTitle(this MissionData missionData)
    {
        // 若檔案類型是「羈絆委託」或「隨機遭遇戰」，當條件未達成時需顯示問號
        if (ExtMissionListData.IsType_Fetter(missionData.belong) || ExtMissionListData.IsType_Character(missionData.belong))
        {
            // Only Fetter and Character lists hide the title until their list preconditions are
            // met; MissionName below masks the name for every list type.
            return missionData.belong.IsFinishPrecondition() ? missionData.title : TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.MISSION_UNKNOWN);
        }
        return missionData.title;
    }

    /// <summary>
    /// 回傳此組 MissionData 的 Name
    /// </summary>
    /// <param name="missionData"></param>
    /// <returns></returns>
    public static string MissionName(this MissionData missionData)
    {
        return missionData.belong.IsFinishPrecondition() ? missionData.name : TeldatiaModuleManager.dataModule.GetGameText(GameTextEnum.MISSION_UNKNOWN);
    }
    #endregion

    /// <summary>
    /// 需告知此 MissionData 有無掉落物
    /// </summary>
    /// <param name="missionData"></param>
    /// <returns>null 表無掉落物</returns>
    public static List<ItemData> DropItem(this MissionData missionData)
    {
        if (missionData.battle == null)
        {
            TeldatiaDebug.LogWarning("ExtMissionData.DropItem()：此 MissionData「" + missionData.id + "」的 battle = null！");
            return null;
        }

        // An empty reward string, or the single value "-1", means no drops and returns null. This
        // differs from the empty list returned when every id is skipped.
        if (String.IsNullOrEmpty(missionData.battle.rewardInfo) || missionData.battle.rewardInfo.Equals("-1"))
        {
            return null;
        }

        // rewardInfo is a comma-separated id list. For example, "12,-1,30" skips -1 and looks up
        // 12 and 30, and any id the bag service cannot find is logged and left out. Int32.Parse
        // throws on a non-numeric entry.
        string[] idStrs = missionData.battle.rewardInfo.Split(new char[] { ',' });
        List<ItemData> items = new List<ItemData>();

        for (int i = 0; i < idStrs.Length; i++)
        {
            if (idStrs[i].Equals("-1"))
            {
                continue;
            }

            ItemData item = TeldatiaModuleManager.dataModule.bagService.GetItemDataById(Int32.Parse(idStrs[i]));
            if (item == null)
            {
                TeldatiaDebug.LogError("ExtMissionData.DropItem() : missionData.rewardInfo 含有不在Settings 內的 ItemId！missionData.id = " + missionData.id + ",ItemId = " + idStrs[i]);
            }
            else
            {
                items.Add(item);
            }
        }
        return items;
    }

    /// <summary>
    /// 回傳此任務的玩家進度
    /// </summary>
    /// <param name="missionData"></param>
    /// <returns></returns>
    public static Packet.Mission Mission(this MissionData missionData)
    {
        return TeldatiaModuleManager.dataModule.missionService.GetMissionProgress(missionData.id);
    }

    /// <summary>
    /// 回傳很困難任務下一次可進入挑戰的時間
    /// </summary>
    public static DateTime MissionNextBattleTime(this MissionData missionData)
    {
        Packet.MissionList missionList = missionData.belong.MissionList();
        // With no list progress, the time converted is 0.
        return TeldatiaModuleManager.timeModule.ConvertToLocalTime(missionList == null ? 0 : missionList.nextBattleTime);
    }

    /// <summary>
    /// 回傳某個任務領取的評價與否的陣列
    /// </summary>
    /// <param name="missionData"></param>
    /// <returns></returns>
    public static BitArray MissionRank(this MissionData missionData)
    {
        Packet.Mission mission = missionData.Mission();

        // The rank is split into bits, and the first three are kept as the three rank flags. On
        // little-endian platforms, rank 5 (binary 101) gives {true, false, true}, and
        // MissionRankCount then returns 2. A missing packet gives all false.
        BitArray bits = new BitArray(BitConverter.GetBytes(mission == null ? 0 : mission.rank));
        bool[] missionRank = new bool[] { bits[0], bits[1], bits[2] };
       
        return new BitArray(missionRank);
    }

    /// <summary>
    /// 回傳某個任務領取的評價的數量
    /// </summary>
    /// <param name="missionData"></param>
    /// <returns></returns>

    public static int MissionRankCount(this MissionData missionData)
    {
        BitArray missionRank = missionData.MissionRank();

        int count = 0;
        foreach (var b in missionRank)
        {
            if ((bool)b == true)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// 取出MissionObject上要用的Icon
    /// </summary>
    /// <returns>Icon Image名稱</returns>
    public static string MissionIconImg(this MissionData missionData)
    {
        // Checks run in order and the first match wins. DailyExploreNormal (101, 206) is tested
        // before ExploreNormal, which also contains those codes, so those lists get icon 09.
        // Unmatched types return an empty string; "01" yields "ImgMissionIcon_001".
        string iconNum = "-1";

        if (ExtMissionListData.IsType_Master(missionData.belong))
        {
            iconNum = "01";
        }
        else if (ExtMissionListData.IsType_Fetter(missionData.belong))
        {
            iconNum = "03";
        }
        else if (ExtMissionListData.IsType_Character(missionData.belong))
        {
            iconNum = "04";

        }
        else if (ExtMissionListData.IsType_DailyExploreNormal(missionData.belong))
        {
            iconNum = "09";

        }
        else if (ExtMissionListData.IsType_ExploreNormal(missionData.belong))
        {
            iconNum = "05";

        }
        else if (ExtMissionListData.IsType_ExploreHard(missionData.belong))
        {
            iconNum = "06";

        }
        else if (ExtMissionListData.IsType_Daily(missionData.belong))
        {
            iconNum = "07";

        }
        else if (ExtMissionListData.IsType_DailyTime(missionData.belong))
        {
            iconNum = "08";

        }
        else if (ExtMissionListData.IsType_Monster(missionData.belong))
        {
            iconNum = "10";
        }

        return iconNum == "-1" ? String.Empty : String.Format("ImgMissionIcon_0{0}", iconNum);
    }

    /// <summary>
    /// 每日任務開啟時間
    /// </summary>
    /// <param name="missionData"></param>
    /// <returns></returns>
    public static IntervalData[] MissionOpeningHours(this MissionData missionData)
    {
        // Only Daily and DailyTime lists have opening hours; other types, and a missing DailyData,
        // return null.
        if (ExtMissionListData.IsType_Daily(missionData.belong) || ExtMissionListData.IsType_DailyTime(missionData.belong))
        {
            DailyData dailyData = TeldatiaModuleManager.dataModule.missionService.GetDailyDataByMissionListId(missionData.belong.id);
            if (dailyData == null)
            {
                TeldatiaDebug.LogWarning("ExtMissionData.MissionOpeningHours()：Settings 找不到 CountryId = " + missionData.belong.belong.belong.id + "的 DailyData！");
                return null;
            }

            return dailyData.openingHours;
        }
        return null;
    }

    /// <summary>
    /// 確認是否有星星
    /// </summary>
    public static bool IsShowStar(this MissionData missionData)
    {
        // A mission without an owning list shows no star.
        return missionData.belong != null && missionData.belong.IsShowStar();
    }
}
