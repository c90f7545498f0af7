/*
 * Shows the post-battle screen and decides where to go from it. On entry it plays end music and
 * sends two separate requests, one for the open state and one for the ranking; the code does not
 * fix which reply arrives first. Rank and Result buttons open the ranking or the result view. When
 * the wait-join timer arrives, the machine goes back to InitState to start the next round.
 */
using Assets.Scripts.LeagueBattle.Model;
using Assets.Scripts.LeagueBattle.View;
using Packet;
using System;
using UnityEngine;

namespace Assets.Scripts.LeagueBattle.Controller.FSM
{
    public class FightOverState : FSMState
    {
        private FightOverView view;
        private Transition toFightRank;
        private Transition toFightOverResult;
        private Transition toInit;

        public FightOverState(LeagueBattleControl lbc, StateID state)
            : base(lbc, state)
        {
            toFightRank = new Transition(StateID.FightRankState);
            toFightOverResult = new Transition(StateID.FightOverResultState);
            toInit = new Transition(StateID.InitState);
            // The inherited preState field is set to this state itself when it is built.
            preState = this;
            view = lbc.transform.Find("2D/FightOverUI").GetComponent<FightOverView>();
        }

        public override void OnEnter(FSMState preState, object message)
        {
            lbc.musicManager.PlayEnd();
            MusicManager.PlaySE_End();
            LeagueBattleGetBattleOpenStatePacket packet = new LeagueBattleGetBattleOpenStatePacket();
            BaseApp.SendPackOnece<LeagueBattleGetBattleOpenStatePacketRes>(packet, this.Response);

            LeagueBattleGetRankingPacket reqPacket = new LeagueBattleGetRankingPacket();
            // A failed ranking reply stores null rank data instead of keeping older data.
            BaseApp.SendPackOnece<LeagueBattleGetRankingPacketRes>(reqPacket, this.Response);
        }

        public override void OnExit()
        {
            // TIE is passed only because Show takes a result argument; the view is hidden here.
            view.Show(false, LeagueBattleGetRankingPacketRes.FinalResult.TIE);
        }


        public override void Update()
        {
            // Polled each frame; reaching the next join window restarts the flow through
            // InitState's open-state check.
            if (lbc.GetModel().gameTime.waitJoinTime.IsArriver())
            {
                lbc.fsm.PerformTransition(toInit);
            }
        }

        private void Response(LeagueBattleGetBattleOpenStatePacketRes res)
        {
            if (res.errorCode != 0)
            {
                return;
            }
            lbc.GetModel().SetOpenState(res);
        }

        private void Response(LeagueBattleGetRankingPacketRes res)
        {
            if (res.errorCode != 0)
            {
                lbc.GetModel().SetRankData(null);
            }
            else
            {
                lbc.GetModel().SetRankData(res);
            }
        }

        public override void OnNotification(object sender, System.EventArgs e)
        {
            if (sender is FightOverItemView)
            {
                // A null event is ignored before ToString would be called on it.
                if (e == null)
                {
                    return;
                }
                string sendCmd = e.ToString();
                if (sendCmd == Event.OnClickEventArgs.Action.Rank.ToString())
                {
                    lbc.fsm.PerformTransition(toFightRank);
                }
                else if (sendCmd == Event.OnClickEventArgs.Action.Result.ToString())
                {
                    lbc.fsm.PerformTransition(toFightOverResult);
                }
            }
        }
    }
}
