/*
 * Shows the waiting screen while the player is joined and waits for pairing. The event and team
 * buttons are disabled while this state is active and re-enabled on exit. When the open period
 * ends, the machine goes back to InitState to re-read the phase.
 */
using Assets.Scripts.LeagueBattle.Model;
using Assets.Scripts.LeagueBattle.View;
using UnityEngine;

namespace Assets.Scripts.LeagueBattle.Controller.FSM
{
    public class ReadyPairingState : FSMState
    {
        private Transition toFightNormal;
        private Transition toInit;
        private FightWaitView fightWaitView;

        public ReadyPairingState(LeagueBattleControl lbc, StateID state)
            : base(lbc, state)
        {
            toFightNormal = new Transition(StateID.FightNormalState);
            toInit = new Transition(StateID.InitState);
            fightWaitView = lbc.transform.Find("2D/FightWaitUI").gameObject.GetComponent<FightWaitView>();
        }

        public override void Update()
        {
            // Polled every frame; InitState then decides the next state, usually the fight screen
            // when the phase has moved on.
            if (lbc.GetModel().gameTime.openOverTime.IsArriver())
            {
                lbc.fsm.PerformTransition(toInit);
                MusicManager.PlaySE_Start();
            }
        }

        public override void OnEnter(FSMState preState, object message)
        {
            MusicManager.PlaySE_Start();
            fightWaitView.Show(true);
            // Disabled here and re-enabled in OnExit, so every path out of this state restores the
            // buttons.
            lbc.GetFightUIView().SetEventAndTeamButton(false);
        }

        public override void OnExit()
        {
            fightWaitView.Show(false);
            lbc.GetFightUIView().SetEventAndTeamButton(true);
        }

    }
}
