/*
 * Classifies NodeData by its integer type against the NodeType values and answers per-node
 * questions: which mission lists are Master ones, whether the node is still locked, and the player
 * level its single mission list requires. Lock state comes from the unlock list the mission
 * service keeps for the node's owner id.
 */
using System.Collections.Generic;
using System.Linq;

public static class ExtNodeData
{
    /// <summary>
    /// Values match NodeData.type, and each IsNodeType_ method below tests for exactly one of them.
    /// </summary>
    public enum NodeType
    {
        /// <summary>分線Node(主要節點)</summary>
        Large = 0,
        /// <summary>副線節點(生成於分線Node上)</summary>
        Monster = 1,
        /// <summary>每日任務(生成於副線節點)</summary>
        Daily = 2,
        /// <summary>活動任務(生成於副線節點)</summary>
        Activity = 3,
        /// <summary>地區篇連動任務(改換StoryCharacter)</summary>
        Grid = 4,
        Cobattle = 5,
    }

    /// <summary>
    /// 回傳可辨別患有NodeType的方法
    /// </summary>
    /// <param name="nodeData"></param>
    /// <returns></returns>
    public static bool IsNodeType_Large(this NodeData nodeData)
    {
        return nodeData.type == (int)NodeType.Large;
    }

    /// <summary>
    /// 回傳可辨別患有NodeType的方法
    /// </summary>
    /// <param name="nodeData"></param>
    /// <returns></returns>
    public static bool IsNodeType_Monster(this NodeData nodeData)
    {
        return nodeData.type == (int)NodeType.Monster;
    }

    /// <summary>
    /// 回傳可辨別患有NodeType的方法
    /// </summary>
    /// <param name="nodeData"></param>
    /// <returns></returns>
    public static bool IsNodeType_Daily(this NodeData nodeData)
    {
        return nodeData.type == (int)NodeType.Daily;
    }

    /// <summary>
    /// 回傳可辨別患有NodeType的方法
    /// </summary>
    /// <param name="nodeData"></param>
    /// <returns></returns>
    public static bool IsNodeType_Activity(this NodeData nodeData)
    {
        return nodeData.type == (int)NodeType.Activity;
    }

    /// <summary>
    /// 回傳可辨別患有NodeType的方法
    /// </summary>
    /// <param name="nodeData"></param>
    /// <returns></returns>
    public static bool IsNodeType_Grid(this NodeData nodeData)
    {
        return nodeData.type == (int)NodeType.Grid;
    }

    /// <summary>
    /// 回傳可辨別患有NodeType的方法
    /// </summary>
    /// <param name="nodeData"></param>
    /// <returns></returns>
    public static bool IsNodeType_Cobattle(this NodeData nodeData)
    {
        return nodeData.type == (int)NodeType.Cobattle;
    }

    /// <summary>
    /// 回傳要出現在主線節點的 missionData
    /// </summary>
    /// <param name="nodeData"></param>
    /// <returns></returns>
    public static List<MissionListData> GetMasterMissions(this NodeData nodeData)
    {
        // Keeps the order of missionListGroup and filters it to types 0 and 200.
        return nodeData.missionListGroup.Where(x => x.IsType_Master()).ToList();
    }
    
    /// <summary>
    /// 回傳可辨別此Node是否是未解鎖狀態的方法
    /// </summary>
    /// <returns></returns>
    public static bool IsLock(this NodeData nodeData)
    {
        // Only Large and Monster nodes can be locked; every other type reports unlocked. Such a
        // node is locked when its owner has no unlock list, or when that list holds no node with
        // the same id.
        if (nodeData.IsNodeType_Large() || nodeData.IsNodeType_Monster())
        {
            List<NodeData> unlockNodes = TeldatiaModuleManager.dataModule.missionService.GetUnlockNodeList(nodeData.belong.id);
            if (unlockNodes == null)
            {
                return true;
            }
            return unlockNodes.FirstOrDefault(x => x.id == nodeData.id) == null;
            
        }
        return false;
    }

    /// <summary>
    /// Node 開啟等級
    /// </summary>
    /// <returns></returns>
    public static int OpenLevel(this NodeData nodeData)
    {
        // Large nodes report level 0, as do nodes without exactly one mission list and nodes whose
        // list has no preconditions.
        if (nodeData.IsNodeType_Large())
        {
            return 0;
        }

        if (nodeData.missionListGroup == null || nodeData.missionListGroup.Length != 1)
        {
            return 0;
        }

        if (nodeData.missionListGroup[0].precondition == null || nodeData.missionListGroup[0].precondition.Length <= 0)
        {
            return 0;
        }
        
        // Returns the level of the first Level-type precondition and ignores Partner and
        // MissionList ones. For example, preconditions [Partner, Level 15, Level 20] give 15, and
        // no Level entry gives 0.
        foreach(var item in nodeData.missionListGroup[0].precondition)
        {
            if (item.type != (int)ExtMissionListData.MissionListConditionType.Level)
            {
                continue;
            }
            return item.level;
        }
        return 0;
    }
}
