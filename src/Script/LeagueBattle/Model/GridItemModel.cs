/*
 * State of one board cell: its map attributes, its server-reported state and partner count, and
 * its neighbours. GridMapModel creates each cell and calls initNeightBor, which must run before
 * IsCanAtk. SetGridData overwrites the state from server data, and the query methods decide
 * whether the cell can be attacked or defended and how a fight ended.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.LeagueBattle.Model;
using CellularChessBoard.Algorithm;
using Packet;


namespace Script.LeagueBattle.Model
{
    public class GridItemModel
    {
        /// <summary>
        /// SetGridData casts the server's state number straight to this enum, so the value order
        /// must match; GameTextManager relies on 3, 4 and 5 being Enemy, Self and NoBody.
        /// </summary>
        public enum State : int
        {
            StartPos = 0,
            EnemyStartPos,
            Monster,
            Enemy,
            Self,
            NoBody,
            Fighting
        }

        public int gridType;
        public int gridNodeDataId;
        public int gridClass;
        public State gridState;
        public int gridIndex;
        public int teamMaxCount;
        public int myPartnerNumbers;
        private List<GridItemModel> neighbor;

        private global::Assets.Scripts.LeagueBattle.Model.GridMapModel mapModel;
        public global::Assets.Scripts.LeagueBattle.Model.TimeRange coolTime;

        TerritoryWarData twd;

        public GridItemModel(global::Assets.Scripts.LeagueBattle.Model.GridMapModel mapModel, TerritoryWarData twd, int gridIndex)
        {
            this.mapModel = mapModel;
            this.gridIndex = gridIndex;
            this.twd = twd;
            // Cells start as Monster until server data arrives.
            this.gridState = State.Monster;
        }

        public void SetGridData(LeagueBattleGridData data)
        {
            this.gridState = (State)data.state;
            this.myPartnerNumbers = data.myPartnerNumbers;
        }

        public MissionData GetPvpMissionData()
        {
            return TeldatiaModuleManager.dataModule.missionService.GetMissionData(twd.pvpMissionId);
        }

        public MissionData GetPveMissionData()
        {
            return TeldatiaModuleManager.dataModule.missionService.GetMissionData(twd.pveMissionId);
        }


        public void initNeightBor()
        {
            neighbor = mapModel.FindNeighborModels(gridIndex);
        }

        public bool IsStartPos()
        {
            return this.gridState == State.EnemyStartPos || this.gridState == State.StartPos;
        }
        public bool IsFighting()
        {
            return this.gridState == State.Fighting;
        }

        public bool IsCanAtk()
        {
            // A Monster or Enemy cell can be attacked only when a linked neighbour is StartPos or
            // Self; EnemyStartPos neighbours do not count.
            if (gridState == State.Monster || gridState == State.Enemy)
            {
                foreach (GridItemModel g in neighbor)
                {
                    if (g.gridState == State.StartPos || g.gridState == State.Self)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool IsCanDef()
        {
            if(gridState == State.Self)
            {
                // coolTime is not assigned in this class, so it must be set before this is called
                // on a Self cell.
                return coolTime.IsArriver();
            }
            return false;
        }

        public int GetMyPartnerCount()
        {
            return myPartnerNumbers;
        }

        public int IsDefOk(int oldState)
        {
            // Compares the earlier state with the current one: a cell that was Fighting and is now
            // Enemy gives -1, one that is now Self gives 1, and anything else gives 0.
            if (oldState == (int)State.Fighting)
            {
                if (gridState == State.Enemy)
                {
                    return -1;
                }
                else if (gridState == State.Self)
                {
                    return 1;
                }
            }
            return 0;
        }
    }
}
