/*
 * Central store of the league battle. The controller's answers come in through the Set methods,
 * and broadcast packets through TempData.packetList, which Update drains each frame. Every change
 * is pushed to observers with notify, as an MVEventArgs naming what changed, so views redraw from
 * these notices rather than by polling. The selection is shared through the static
 * selectGridIndex, and fightState is a static copy of the last fight state's value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.LeagueBattle.Event;
using Packet;
using Script.LeagueBattle.Model;

namespace Assets.Scripts.LeagueBattle.Model
{
    /// <summary>
    /// The league battle's state: the phase times, the grid map, the fight and ranking answers. It
    /// takes the queued broadcasts each frame and tells its observers what changed.
    /// </summary>
    public class LeagueBattleModel : BaseComponet
    {
        /// <summary>
        /// Static, so every reader shares one selected grid index.
        /// </summary>
        public static int selectGridIndex;
        public static int fightState;

        public GameTimeModel gameTime;
        public GridMapModel mapModel;
        public int selectFlagIndex;
        public List<long> fightPartner = new List<long>();
        /// <summary>
        /// Fight actions in the order they arrived; FightActionView lists them back to front.
        /// </summary>
        public List<EventActionData> eventList = new List<EventActionData>();

        public long SelectTeamId { get; set; }

        private LeagueBattleGetBattleOpenStatePacketRes openState;
        private LeagueBattleGetFightStatePacketRes fightStateRes;
        private LeagueBattleGetGridStatePacketRes selectGridData;
        private LeagueBattleGetRankingPacketRes rankData;
        private WpModel wpModel = new WpModel();
        private GiftModel giftModel = new GiftModel();
        private bool showTeamTip;

        void Awake()
        {
            mapModel = new GridMapModel();
        }

        void Update()
        {
            // gameTime exists only after SetOpenState, so the clock and its per-frame GameTime
            // notice start from then.
            if (gameTime != null)
            {
                gameTime.Update();
                notify(MVEventArgs.GetInstance(MVEventArgs.Action.GameTime, gameTime));
            }
            // The queue is copied and cleared before handling, so the loop never walks a list that
            // changes under it and each packet is handled once.
            object[] packets = TempData.packetList.ToArray();
            TempData.packetList.Clear();
            foreach (object packet in packets)
            {
                Receive(packet);
            }
        }

        private void Receive(object packet)
        {
            BaseComponet control = BaseApp.GetControl(gameObject);
            // Packets of any other type are dropped without a notice.
            if (packet is LeagueBattleScoreBcPacket)
            {
                LeagueBattleScoreBcPacket score = (LeagueBattleScoreBcPacket)packet;
                if (fightStateRes != null)
                {
                    // The score is also kept inside the fight state, so a later GetFightState
                    // reads the new score.
                    fightStateRes.score = score;
                }
                TempData.myScore = score.myScore;
                TempData.myResource = score.myResource;
                TempData.enemyResource = score.enemyResource;
                notify(MVEventArgs.GetInstance(MVEventArgs.Action.ScoreBC, score));
                // The control hears of the score too, after the observers.
                control.OnNotification(control, NormalPackEventArgs<LeagueBattleScoreBcPacket>.GetInstance(score));
            }
            else if (packet is LeagueBattleFlagBcPacket)
            {
                LeagueBattleFlagBcPacket flag = (LeagueBattleFlagBcPacket)packet;
                // Flags are keyed by flagIndex. An existing flag is removed, with an UnFlag notice
                // for its old grid, before the new one is added. Without a fight state, only the
                // Flag notice goes out.
                LeagueBattleFlagBcPacket old = fightStateRes == null ? null : fightStateRes.flagDatas.FirstOrDefault(x => x.flagIndex == flag.flagIndex);
                if (old != null)
                {
                    fightStateRes.flagDatas.Remove(old);
                    notify(MVEventArgs.GetInstance(MVEventArgs.Action.UnFlag, old.flagIndex, old.gridIndex));
                }
                if (fightStateRes != null)
                {
                    fightStateRes.flagDatas.Add(flag);
                }
                notify(MVEventArgs.GetInstance(MVEventArgs.Action.Flag, flag));
            }
            else if (packet is LeagueBattleFightActionPacketBc)
            {
                EventActionData action = new EventActionData((LeagueBattleFightActionPacketBc)packet);
                eventList.Add(action);
                notify(MVEventArgs.GetInstance(MVEventArgs.Action.FightAction, action));
            }
            else if (packet is LeagueBattleJoinPacketBc)
            {
                notify(NormalEventArgs.GetInstance("leaderJoin"));
            }
        }

        public void SetOpenState(LeagueBattleGetBattleOpenStatePacketRes res)
        {
            openState = res;
            // Replaces the clock, which Update then ticks.
            gameTime = new GameTimeModel(res);
            notify(MVEventArgs.GetInstance(MVEventArgs.Action.OpenState, res));
        }

        public LeagueBattleGetBattleOpenStatePacketRes GetOpenState()
        {
            return openState;
        }

        public void SetFightState(LeagueBattleGetFightStatePacketRes res)
        {
            fightStateRes = res;
            fightState = res.fightState;
            wpModel.SetMaxActionPoint(res.actionPointMax);
            // Each grid sends its own SetData notice before the single FightState notice, so views
            // see the grids updated first.
            foreach (LeagueBattleGridData grid in res.gridDatas)
            {
                SetGridData(grid);
            }
            notify(MVEventArgs.GetInstance(MVEventArgs.Action.FightState, res));
        }

        public LeagueBattleGetFightStatePacketRes GetFightState()
        {
            return fightStateRes;
        }

        /// <summary>
        /// A grid's new state from the server; its view is told with the state it had before.
        /// </summary>
        public void SetGridData(LeagueBattleGridData data)
        {
            GridItemModel item = GetGridItemModel(data.gridIndex);
            // A grid index with no model is ignored and sends no notice.
            if (item == null)
            {
                return;
            }
            // Read before the update, so the notice carries the state the grid had.
            int oldState = (int)item.gridState;
            item.SetGridData(data);
            notify(MVEventArgs.GetInstance(MVEventArgs.Action.SetData, data, oldState));
        }

        public void SetSelectGridData(LeagueBattleGetGridStatePacketRes res)
        {
            selectGridData = res;
            // Stores the answer, then applies its grid like any other update.
            SetGridData(res.gridData);
        }

        public LeagueBattleGetGridStatePacketRes GetSelectGridData()
        {
            return selectGridData;
        }

        public GridItemModel GetGridItemModel(int gridIndex)
        {
            return (GridItemModel)mapModel.mapGrids[gridIndex];
        }

        public GridItemModel GetSelectItemModel()
        {
            return GetGridItemModel(selectGridIndex);
        }

        /// <summary>
        /// How many teams the selected grid holds.
        /// </summary>
        public int GetTeamCount(LeagueBattleGetGridStatePacketRes res)
        {
            // The count comes from the map table for res's grid, not from the teams listed in res.
            return mapModel.warTableData[res.gridData.gridIndex].teamNumbers;
        }

        public long[] GetTeamPartnerIds(long teamId)
        {
            // Null when no grid answer is held, no team has the id, or that team has no character
            // list.
            LeagueBattleTeamData team = selectGridData == null ? null : selectGridData.teamData.FirstOrDefault(x => x.teamId == teamId);
            if (team == null || team.characterList == null)
            {
                return null;
            }
            return team.characterList.partnerDatas.Select(x => x.id).ToArray();
        }

        public WpModel GetWpModel()
        {
            return wpModel;
        }

        public bool IsLeader()
        {
            // False until a fight state with league data has arrived.
            return fightStateRes != null && fightStateRes.myLeagueData != null && fightStateRes.myLeagueData.isLeader;
        }

        /// <summary>
        /// Shows or hides the count of our partners on our grids.
        /// </summary>
        public void SwitchMyTeamTip()
        {
            showTeamTip = !showTeamTip;
            foreach (DictionaryEntry entry in mapModel.mapGrids)
            {
                GridItemModel item = (GridItemModel)entry.Value;
                // Only grids in the Self state get a notice, each carrying the new flag.
                if (item.gridState == GridItemModel.State.Self)
                {
                    notify(MVEventArgs.GetInstance(MVEventArgs.Action.Tip, item, showTeamTip));
                }
            }
        }

        public void SetRankData(LeagueBattleGetRankingPacketRes res)
        {
            rankData = res;
            // A null answer is still stored and sent on, while giftModel keeps its earlier data.
            if (res != null)
            {
                giftModel.SetData(res);
            }
            notify(MVEventArgs.GetInstance(MVEventArgs.Action.RankData, res));
        }

        public LeagueBattleGetRankingPacketRes GetRankData()
        {
            return rankData;
        }

        public string GetGiftString(long leaderId)
        {
            return giftModel.GetGiftString(leaderId);
        }
    }
}
