/*
 * Runs the join screen for a player who has not yet joined. Entry shows the ready view, keeps the
 * rank button hidden until a ranking request succeeds, and disables the event and team buttons
 * until exit. Join sends a join request and moves to pairing on success or back to InitState on
 * failure. A model notice that the leader joined, or the end of the join window, also returns to
 * InitState.
 */
using Assets.Scripts.LeagueBattle.Event;
using Assets.Scripts.LeagueBattle.Model;
using Assets.Scripts.LeagueBattle.View;
using Packet;
using System;
using UnityEngine;

namespace Assets.Scripts.LeagueBattle.Controller.FSM
{
    public class ReadyWaitJoinState : FSMState
    {
        private Transition toReadyStatePairing;
        private Transition toFightRank;
        private Transition toInit;
        private FightReadyView readyView;

        public ReadyWaitJoinState(LeagueBattleControl lbc, StateID state)
            : base(lbc, state)
        {
            toReadyStatePairing = new Transition(StateID.ReadyPairingState);
            toFightRank = new Transition(StateID.FightRankState);
            toInit = new Transition(StateID.InitState);
            readyView = lbc.transform.Find("2D/FightReadyUI").GetComponent<FightReadyView>();
        }

        public override void Update()
        {
            // When the join window closes, InitState re-reads the phase and routes the player from
            // there.
            if (lbc.GetModel().gameTime.joinOverTime.IsArriver())
            {
                lbc.fsm.PerformTransition(toInit);
            }
        }

        public override void OnEnter(FSMState preState, object message)
        {
            readyView.Show(true);
            // Hidden first, so the button appears only if the ranking request below succeeds.
            readyView.buttonLookRank.gameObject.SetActive(false);
            MusicManager.PlaySE_Start();
            LeagueBattleGetRankingPacket reqPacket = new LeagueBattleGetRankingPacket();
            BaseApp.SendPackOnece<LeagueBattleGetRankingPacketRes>(reqPacket, (x) =>
            {
                if(x.errorCode == 0)
                    readyView.buttonLookRank.gameObject.SetActive(true);
            });
            // Disabled here and re-enabled in OnExit for every way out of this state.
            lbc.GetFightUIView().SetEventAndTeamButton(false);
        }

        public override void OnExit()
        {
            readyView.Show(false);
            lbc.GetFightUIView().SetEventAndTeamButton(true);
        }
        public override void OnNotification(object sender, EventArgs e)
        {
            // Senders are compared by exact type, so subclasses of these views are not matched.
            if (sender.GetType() == typeof(FightReadyView))
            {
                if (e != null)
                {
                    string sendCmd = e.ToString();
                    if (sendCmd == "lookRank")
                    {
                        LookRank();
                    }
                    else if (sendCmd == "join")
                    {
                        Join();
                    }
                }
            }
            else if (sender.GetType() == typeof(LeagueBattleModel))
            {
                if (e != null)
                {
                    string result = e.ToString();
                    // InitState re-queries the server, which can then report the player as joined
                    // and send them to pairing.
                    if (result == "leaderJoin")
                    {
                        lbc.fsm.PerformTransition(toInit);
                    }
                }
       
            }
        }

        public void LookRank()
        {
            lbc.fsm.PerformTransition(toFightRank);
        }

        public void Join()
        {
            // Any error code, including a join that was refused, sends the player back through
            // InitState.
            BaseApp.SendPackOnece<LeagueBattleJoinBattlePacketRes>(new LeagueBattleJoinBattlePacket(), (res) => {
                if(res.errorCode == 0)
                {
                    lbc.fsm.PerformTransition(toReadyStatePairing);
                    MusicManager.PlaySE_JoinOk();
                }
                else
                {
                    lbc.fsm.PerformTransition(toInit);
                }
            });
        }


    }
}
