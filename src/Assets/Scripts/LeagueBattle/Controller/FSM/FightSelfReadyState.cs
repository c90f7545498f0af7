/*
 * Shows the details of a grid held by the player's own team, reusing the enemy-ready view. Entry
 * reads the grid data and item model that FightNormalState stored for the selected grid and fills
 * in the cool-down time and attack and defence options. Team buttons start editing the defence or
 * give up a team's hold on the grid. A score broadcast that finds the grid now held by another
 * team switches to the enemy-ready state.
 */
using Assets.Scripts.LeagueBattle.Model;
using Assets.Scripts.LeagueBattle.View;
using Packet;
using Script.LeagueBattle.Model;
using System;

namespace Assets.Scripts.LeagueBattle.Controller.FSM
{
    public class FightSelfReadyState : FSMState
    {
        private FightEnemyReadyView readyView;
        private Transition toFightEditTeam;
        private Transition toFightEnemy;

        public FightSelfReadyState(LeagueBattleControl lbc, StateID state)
            : base(lbc, state)
        {
            toFightEditTeam = new Transition(StateID.FightEditTeamState);
            toFightEnemy = new Transition(StateID.FightEnemyReadyState);
            // The return target is fixed to the FightNormalState instance fetched from lbc.fsm
            // when this state is built.
            preState = lbc.fsm.GetState(StateID.FightNormalState);
            readyView = lbc.transform.Find("2D/FightEnemyReadyUI").GetComponent<FightEnemyReadyView>();
        }

        public override void OnEnter(FSMState preState, object message)
        {
            LeagueBattleGetGridStatePacketRes resData = lbc.GetModel().GetSelectGridData();
            GridItemModel selectItem = lbc.GetModel().GetSelectItemModel();
            // The duration is formatted as a DateTime with "mm:ss", so only minutes and seconds
            // show: 90 seconds gives "01:30", while 3725 seconds drops the hour and gives "02:05".
            DateTime durationTime = selectItem.coolTime.GetDurationTime();
            string timeStr = durationTime.ToString("mm:ss");

            readyView.Show(true);
            readyView.UpdateView(resData, lbc.GetModel().GetTeamCount(resData), timeStr, 
                selectItem.IsCanAtk(), selectItem.IsCanDef());
        }

        public override void OnExit()
        {
            readyView.Show(false);
        }

        public override void Update()
        {

        }

        public override void OnNotification(object sender, EventArgs e)
        {
            if (sender is FightTeamView)
            {
                if ((e != null) && (e.GetType() == typeof(Event.OnClickEventArgs)))
                {
                    string action = ((Event.OnClickEventArgs) e).message[0] as string;
                    // The action name is the first element of the click message; any other value
                    // is ignored.
                    if (action == "def")
                    {
                        lbc.fsm.PerformTransition(toFightEditTeam);
                    }
                    else if(action == "giveUp")
                    {
                        // The team id is the second element, stored in the model so the reply
                        // handler can find the same team again.
                        lbc.GetModel().SelectTeamId = Convert.ToInt64(((Event.OnClickEventArgs) e).message[1]);
                        LeagueBattleSetGridAtkPacket packet = new LeagueBattleSetGridAtkPacket();
                        packet.teamId = lbc.GetModel().SelectTeamId;
                        packet.gridIndex = lbc.GetModel().GetSelectItemModel().gridIndex;
                        long[] partnerIds = lbc.GetModel().GetTeamPartnerIds(lbc.GetModel().SelectTeamId);
                        packet.action = (int) LeagueBattleSetGridAtkPacketRes.Action.GiveUp;
                        // A team with no partner list is still given up, and its packet simply
                        // carries no partner ids.
                        if (partnerIds != null)
                        {
                            packet.partnerId.AddRange(partnerIds);
                        }
                        BaseApp.SendPackOnece<LeagueBattleSetGridAtkPacketRes>(packet, this.Response);
                    }
                }
            }
            else if (sender is FightEnemyReadyView)
            {
                string sendCmd = e.ToString();
                if (sendCmd == Event.OnClickEventArgs.Action.Close.ToString())
                {
                    lbc.fsm.ReturnPreState();
                }
            }
            else if (sender is LeagueBattleControl)
            {
                if(e != null)
                {
                    if (e.GetType() == typeof(Event.NormalPackEventArgs<LeagueBattleScoreBcPacket>))
                    {
                        // Reads the stored selected-grid data, so this switch happens only if the
                        // model now records the grid as held by another team.
                        if(lbc.GetModel().GetSelectGridData().gridData.state == (int) LeagueBattleGetGridStatePacketRes.GridState.OtherTeam)
                        {
                            lbc.fsm.PerformTransition(toFightEnemy);
                        }
                    }
                }
            }
        }

        private void Response(LeagueBattleSetGridAtkPacketRes res)
        {
            if (res.errorCode == 0)
            {
                // The partner list is read again from SelectTeamId, so it matches the sent packet
                // only while SelectTeamId is unchanged; on success those partners are removed from
                // fightPartner.
                long[] partnerIds = lbc.GetModel().GetTeamPartnerIds(lbc.GetModel().SelectTeamId);
                if (partnerIds != null)
                {
                    foreach (long i in partnerIds)
                    {
                        lbc.GetModel().fightPartner.Remove(i);
                    }
                }
            }
        }
    }
}
