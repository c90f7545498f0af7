/*
 * Works out, from a per-cell list of node IDs, which map cells to show as open road and which
 * small nodes to disable. Both public methods follow the same steps: collect the cell indexes of
 * large nodes whose lock state matches, pair every two of them, ask the map for the cells between
 * each pair, and drop any pair whose path passes through another large node. GetActiveRoadIndex
 * keeps the road cells between unlocked large nodes. GetDisableSmallNodeIndex keeps only the cells
 * that hold a node between locked ones. Node data comes from the mission service, and IDs it does
 * not know are logged and skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MissionActiveRoadTool : MonoBehaviour
{
    /// <summary>
    /// When true, the grid map's FindNeighbors links every cell in all six directions and ignores
    /// road shapes.
    /// </summary>
    public static bool FindAllNeighbors;

    /// <summary>前端依據地圖編輯器填的grid.NodeID去算出開啟的路線哪些格子要開啟。</summary>
    public static List<int> GetActiveRoadIndex(List<long> data, MissionGridMapAbstract map)
    {
        // Cell indexes to open, each listed at most once, in the order they are found.
        List<int> roadActiveIndexs = new List<int>();
        List<int> largeNodeIndexs = new List<int>(); // 取出関卡的地圖編號
        for (int i = 0; i < data.Count; i++)
        {
            // IDs of zero or below mark cells that hold no node.
            if (data[i] <= 0L)
                continue;

            NodeData nodeData = TeldatiaModuleManager.dataModule.missionService.GetNodeData(data[i]);
            if (nodeData == null)
            {
                TeldatiaDebug.LogWarning("MissionActiveRoadTool.GetActiveRoadIndex()：表格上找不到此Node「" + data[i] + "」，請檢查表格或地圖編輯器。");
                continue;
            }

            if (!nodeData.IsNodeType_Large())
                continue;

            // 檢查関卡是否解鎖
            if (nodeData.IsLock())
                continue;

            // Stores the cell index rather than the node ID, so it can be passed to GetRoadPath.
            largeNodeIndexs.Add(i);
        }

        // 兩兩關卡匹配.
        List<Vector2> rorRoadPaths = new List<Vector2>();
        // Builds every unordered pair once: with large nodes at cells 3, 7 and 12 this yields
        // (3,7), (3,12) and (7,12).
        for (int i = 0; i < largeNodeIndexs.Count - 1; i++)
            for (int j = i + 1; j < largeNodeIndexs.Count; j++)
                rorRoadPaths.Add(new Vector2(largeNodeIndexs[i], largeNodeIndexs[j]));

        foreach (Vector2 x in rorRoadPaths)
        {
            // The endpoints are excluded, so only the cells strictly between the two nodes come
            // back.
            List<int> rows = map.GetRoadPath((int)x.x, (int)x.y); // 取得A-B兩関之間的所有連接格子。
            bool isKeepRoad = false;

            //檢查兩関中間的路是否有關卡
            var haveLargeNode = rows.Where(t => data[t] > 0L);
            // A path that runs through a third large node is skipped entirely, so only direct
            // links between two large nodes open road cells.
            if (haveLargeNode.Count() > 0)
            {
                foreach (int t in haveLargeNode)
                {
                    NodeData nodeData = TeldatiaModuleManager.dataModule.missionService.GetNodeData(data[t]);
                    if (nodeData == null)
                    {
                        TeldatiaDebug.LogWarning("MissionActiveRoadTool.GetActiveRoadIndex()：表格上找不到此Node「" + data[t] + "」，請檢查表格或地圖編輯器。");
                        continue;
                    }

                    if (nodeData.IsNodeType_Large())
                    {
                        isKeepRoad = true;
                        break;
                    }
                }
            }

            if (isKeepRoad)
                continue;

            foreach (int t in rows)
            {
                // Pairs can share cells, and the Contains check keeps each index only once.
                if (roadActiveIndexs.Contains(t))
                    continue;

                roadActiveIndexs.Add(t);
            }
        }

        return roadActiveIndexs;
    }

    /// <summary>關卡未解鎖下的小關卡.</summary>
    public static List<int> GetDisableSmallNodeIndex(List<long> data, MissionGridMapAbstract map)
    {
        // Indexes of node-holding cells on direct paths between locked large nodes.
        List<int> smallIndex = new List<int>(); // 要關閉小關卡的編號
        List<int> largeIndex = new List<int>(); // 取出關卡的地圖編號

        for (int i = 0; i < data.Count; i++)
        {
            if (data[i] <= 0L)
                continue;

            NodeData nodeData = TeldatiaModuleManager.dataModule.missionService.GetNodeData(data[i]);
            if (nodeData == null)
            {
                TeldatiaDebug.LogWarning("MissionActiveRoadTool.GetDisableSmallNodeIndex()：表格上找不到此Node「" + data[i] + "」，請檢查表格或地圖編輯器。");
                continue;
            }

            if (!nodeData.IsNodeType_Large())
                continue;

            // 檢查関卡是否解鎖
            if (!nodeData.IsLock())
                continue;

            // Only locked large nodes reach this point, the reverse of the filter in
            // GetActiveRoadIndex.
            largeIndex.Add(i);
        }

        // 兩兩關卡匹配
        List<Vector2> rorRoadPaths = new List<Vector2>();
        for (int i = 0; i < largeIndex.Count - 1; i++)
            for (int j = i + 1; j < largeIndex.Count; j++)
                rorRoadPaths.Add(new Vector2(largeIndex[i], largeIndex[j]));

        foreach (Vector2 x in rorRoadPaths)
        {
            List<int> rows = map.GetRoadPath((int)x.x, (int)x.y); // 取得A-B兩関之間的所有連接格子。
            bool isKeepRoad = false;

            //檢查兩関中間的路是否有關卡
            var haveLargeNode = rows.Where(t => data[t] > 0L);
            if (haveLargeNode.Count() > 0)
            {
                foreach (int t in haveLargeNode)
                {
                    NodeData nodeData = TeldatiaModuleManager.dataModule.missionService.GetNodeData(data[t]);
                    if (nodeData == null)
                    {
                        TeldatiaDebug.LogWarning("MissionActiveRoadTool.GetDisableSmallNodeIndex()：表格上找不到此Node「" + data[t] + "」，請檢查表格或地圖編輯器。");
                        continue;
                    }
                    if (nodeData.IsNodeType_Large())
                    {
                        isKeepRoad = true;
                        break;
                    }
                }
            }

            if (isKeepRoad)
                continue;

            foreach (int t in rows)
            {
                if (smallIndex.Contains(t))
                    continue;

                // Unlike the road list, empty road cells are left out, so only cells holding a
                // node ID are disabled.
                if (data[t] <= 0L)
                    continue;

                smallIndex.Add(t);
            }
        }

        return smallIndex;
    }
}
