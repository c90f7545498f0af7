/*
 * Base class for a staggered six-neighbour grid map that builds, pools and positions grid objects
 * and finds road paths between cells. CreateGridMap first recycles any previous grids into a pool.
 * It then builds a new GridMap, loads the grid prefab if needed, and fills one slot per cell,
 * using null where a cell was not requested, so the list index always equals the cell index.
 * SetupGrid then runs the subclass's OnStart, which expects those grids to exist. GetRoadPath runs
 * the pathfinder over GridMap, whose FindNeighbors decides each cell's links from its grid
 * object's NodeID and GridType.
 */
using CellularChessBoard.Algorithm;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class MissionGridMapAbstract : MonoBehaviour
{
    public const char SPLIT_CHAR = '~'; // 地格資訊切割符號
    /// <summary>
    /// Map subclass whose neighbour rules come from the grid objects in mapGrids, so mapGrids must
    /// be filled before any pathfinding.
    /// </summary>
    public class GridMap : Map
    {
        public List<MissionGridObjectAbstract> mapGrids;

        public GridMap(int rows, int cols) : base(rows, cols) { }

        public override int[] FindNeighbors(int index)
        {
            // Cells without a grid object connect to nothing, so paths never pass through them.
            if (mapGrids[index] == null)
                return new List<int>().ToArray();

            int type = mapGrids[index].GridType;
            long mapid = mapGrids[index].NodeID;

            List<int> ret = new List<int>();
            int up = GetNextNodeIndex(index, Edge.Up);
            int left_up = GetNextNodeIndex(index, Edge.LeftUp);
            int left_down = GetNextNodeIndex(index, Edge.LeftDown);
            int down = GetNextNodeIndex(index, Edge.Down);
            int right_down = GetNextNodeIndex(index, Edge.RightDown);
            int right_up = GetNextNodeIndex(index, Edge.RightUp);

            // Cells that carry a node, or any cell while FindAllNeighbors is set, link in all six
            // directions.
            if (mapid > 0L || MissionActiveRoadTool.FindAllNeighbors)
            {
                ret.Add(up);
                ret.Add(left_up);
                ret.Add(left_down);
                ret.Add(down);
                ret.Add(right_down);
                ret.Add(right_up);

                return ret.ToArray();
            }

            // Types -1 to -9 each link exactly two directions (for example, -5 links up and down),
            // 0 links nothing, and any other type links all six.
            switch (type)
            {
                case -1: ret.Add(left_down); ret.Add(right_up); break;
                case -2: ret.Add(left_down); ret.Add(right_down); break;
                case -3: ret.Add(left_up); ret.Add(right_down); break;
                case -4: ret.Add(left_up); ret.Add(down); break;
                case -5: ret.Add(up); ret.Add(down); break;
                case -6: ret.Add(left_down); ret.Add(up); break;
                case -7: ret.Add(left_up); ret.Add(right_up); break;
                case -8: ret.Add(up); ret.Add(right_down); break;
                case -9: ret.Add(down); ret.Add(right_up); break;
                case 0: break;
                default:
                    ret.Add(up);
                    ret.Add(left_up);
                    ret.Add(left_down);
                    ret.Add(down);
                    ret.Add(right_down);
                    ret.Add(right_up);
                    break;
            }

            return ret.ToArray();
        }
    }

    /// <summary>
    /// Replaced on every CreateGridMap call, and null until the first build.
    /// </summary>
    protected GridMap map;

    protected int Rows { get; private set; }

    protected int Cols { get; private set; }

    protected List<MissionGridObjectAbstract> MapGrids
    {
        get
        {
            if (map == null)
                return null;

            return map.mapGrids;
        }
    }

    /// <summary>
    /// Deactivated grid objects from earlier builds, reused before new ones are instantiated;
    /// RecycleGrid creates the pool.
    /// </summary>
    private Stack<MissionGridObjectAbstract> gridPool;

    [SerializeField] private GameObject gridPrefab = null;
    [SerializeField] private string gridPrefabAssetID = string.Empty;
    [SerializeField] private Transform gridsParent = null;

    /// <summary>
    /// 產生地格.
    /// </summary>
    /// <param name="rows">Rows.</param>
    /// <param name="cols">Columns.</param>
    /// <param name="createIndex">產生地格的編號.(預設全地圖)</param>
    /// <param name="endFunc">產生後處理.</param>
    public IEnumerator CreateGridMap(int rows = 10, int cols = 19, List<int> createIndex = null, Action endFunc = null)
    {
        RecycleGrid();

        map = new GridMap(rows, cols);
        Rows = rows;
        Cols = cols;

        // The prefab is loaded by asset ID only when none is assigned, and the coroutine waits for
        // that load before creating any grid.
        if (!string.IsNullOrEmpty(gridPrefabAssetID) && gridPrefab == null)
        {
            yield return ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset(gridPrefabAssetID, prefab =>
            {
                gridPrefab = prefab;
            }));
        }

        map.mapGrids = new List<MissionGridObjectAbstract>();
        // Origin of the top-left cell, placed so the grid is centred on X: with 19 columns it is x
        // = -765, and column 18 lands at -765 + 18 * 85 = 765.
        Vector3 startPos = new Vector3(-(cols - 1) * 42.5f, 0, (rows - 1) * 49.5f);

        for (int i = 0; i < map.total; i++)
        {
            // Unrequested cells still get a null slot, so mapGrids stays indexed by cell number.
            if (createIndex != null && !createIndex.Contains(i))
            {
                map.mapGrids.Add(null);
                continue;
            }
            // 地格位置
            float x = startPos.x + map.ParseColumnIndex(i) * 2 * 42.5f;
            // Each row steps 99 units down Z, and cells where IsEven is true drop a further 49.5
            // (half a row), which staggers the columns.
            float z = startPos.z - map.ParseRowIndex(i) * 2 * 49.5f + (map.IsEven(i) ? -49.5f : 0);

            MissionGridObjectAbstract grid;
            // gridPool is non-null here because RecycleGrid ran at the start of this coroutine.
            if(gridPool.Count > 0)
            {
                grid = gridPool.Pop();
                CreateUtils.SetParent(grid.transform, gridsParent, new Vector3(x, 0, z));
                grid.gameObject.SetActive(true);
            }
            else
            {
                GameObject gridObject = CreateUtils.CreateByPrefab(gridPrefab, gridsParent, new Vector3(x, 0, z)); // 產生地格
                grid = gridObject.GetComponent<MissionGridObjectAbstract>();
            }
            
            // Pooled objects are re-initialized with their new index, the same as new ones.
            grid.Initialize(i);
            map.mapGrids.Add(grid);
        }

        if (endFunc != null)
            endFunc();
        
        yield return null;
    }

    public IEnumerator SetupGrid(object param = null)
    {
        // Call this only after CreateGridMap has finished, because subclasses read MapGrids in
        // OnStart.
        yield return StartCoroutine(OnStart(param));
    }

    protected abstract IEnumerator OnStart(object param);
    
    /// <summary>
    /// Deactivates and pools every existing grid object, skipping null slots, then drops the map.
    /// </summary>
    private void RecycleGrid()
    {
        if (gridPool == null)
            gridPool = new Stack<MissionGridObjectAbstract>();
        
        if (map != null)
        {
            foreach (MissionGridObjectAbstract mapObject in map.mapGrids)
            {
                if (mapObject == null)
                    continue;
                
                mapObject.gameObject.SetActive(false);
                gridPool.Push(mapObject);
            }
            
            map = null;
        }
    }

    public List<int> GetRoadPath(int indexA, int indexB)
    {
        Pathfinding path = new Pathfinding(map);
        int[] indexs = path.Find(indexA, indexB);
        List< int> roadPath = new List<int>();
        // Drops the first and last entries, which are the two endpoints, so a path 3,4,5,6 gives
        // 4,5 and a path of two or fewer cells gives an empty list.
        for (int i = 1; i < indexs.Length - 1; i++)
        {
            roadPath.Add(indexs[i]);
        }
        return roadPath;
    }
}
