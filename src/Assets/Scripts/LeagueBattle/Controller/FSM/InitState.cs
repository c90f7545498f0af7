/*
 * Acts as the entry and routing state of the league flow. On entry it asks the server for the
 * league's open state, stores it, and picks the next state from the time phase and whether the
 * player has joined. In the Over phase it sends a second request for the fight state, and that
 * reply moves to FightOverState. Other states come back here to re-check the phase.
 */
using Assets.Scripts.LeagueBattle.Model;
using Packet;
using UnityEngine;
using Script.LeagueBattle.Model;

namespace Assets.Scripts.LeagueBattle.Controller.FSM
{
    public class InitState : FSMState
    {
        private Transition toWaitJoinState;
        private Transition toReadyPairingState;
        private Transition toFightNormalState;
        private Transition toFightOverState;
        private Transition toFightNoJoinState;

        public InitState(LeagueBattleControl lbc, StateID state)
            : base(lbc, state)
        {
            toWaitJoinState = new Transition(StateID.ReadyWaitJoinState);
            toReadyPairingState = new Transition(StateID.ReadyPairingState);

            toFightNormalState = new Transition(StateID.FightNormalState);
            toFightOverState = new Transition(StateID.FightOverState);
            toFightNoJoinState = new Transition(StateID.FightNoJoinState);
        }

        public override void OnEnter(FSMState preState, object message)
        {
            LeagueBattleGetBattleOpenStatePacket packet = new LeagueBattleGetBattleOpenStatePacket();
            // This reply is stored and acted on without an error-code check.
            BaseApp.SendPackOnece<LeagueBattleGetBattleOpenStatePacketRes>(packet, (res) => {
                lbc.GetModel().SetOpenState(res);
                // Routing: Join with the player joined goes to pairing, otherwise to wait-join;
                // Open with the player joined goes to pairing, otherwise to no-join; Fight with
                // the player joined goes to normal, otherwise to no-join. A phase outside these
                // four keeps the machine here.
                if (res.state == LeagueBattleGetBattleOpenStatePacketRes.LeagueTimeState.Join)
                {
                    if (res.isJoin == true)
                    {
                        lbc.fsm.PerformTransition(toReadyPairingState);
                    }
                    else
                    {
                        lbc.fsm.PerformTransition(toWaitJoinState);
                    }
                }
                else if (res.state == LeagueBattleGetBattleOpenStatePacketRes.LeagueTimeState.Open)
                {
                    if (res.isJoin == true)
                    {
                        lbc.fsm.PerformTransition(toReadyPairingState);
                    }
                    else
                    {
                        lbc.fsm.PerformTransition(toFightNoJoinState);
                    }
                }
                else if (res.state == LeagueBattleGetBattleOpenStatePacketRes.LeagueTimeState.Fight)
                {
                    if (res.isJoin == true)
                    {
                        lbc.fsm.PerformTransition(toFightNormalState);
                    }
                    else
                    {
                        lbc.fsm.PerformTransition(toFightNoJoinState);
                    }
                }
                else if (res.state == LeagueBattleGetBattleOpenStatePacketRes.LeagueTimeState.Over)
                {
                    // In the Over phase the join flag is not checked; the fight state is fetched
                    // first so FightOverState can use it.
                    LeagueBattleGetFightStatePacket getFightStatePacket = new LeagueBattleGetFightStatePacket();
                    BaseApp.SendPackOnece<LeagueBattleGetFightStatePacketRes>(getFightStatePacket, this.Response);
                }
            });
        }

        public override void Update()
        {
          
        }

        public void Response(LeagueBattleGetFightStatePacketRes res)
        {
            // A failed fight-state reply leaves the machine in InitState with no further request.
            if (res.errorCode != 0)
            {
                return;
            }
            lbc.GetModel().SetFightState(res);
            // The stored open state is checked again, so the move happens only if the model still
            // records the Over phase when this reply arrives.
            if (lbc.GetModel().GetOpenState().state == LeagueBattleGetBattleOpenStatePacketRes.LeagueTimeState.Over)
            {
                lbc.fsm.PerformTransition(toFightOverState);
            }
        }
    }
}
