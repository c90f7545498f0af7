/*
 * Shows the no-join window and polls the game-over time on every frame, moving to InitState once
 * IsArriver returns true. The transition is built once and reused.
 */
using Assets.Scripts.LeagueBattle.View;

namespace Assets.Scripts.LeagueBattle.Controller.FSM
{
    /// <summary>
    /// The fight goes on without the player's league: the countdown to its end, then InitState.
    /// </summary>
    public class FightNoJoinState : FSMState
    {
        private Transition toInit;
        private FightNoJoinView view;

        public FightNoJoinState(LeagueBattleControl lbc, StateID state)
            : base(lbc, state)
        {
            toInit = new Transition(StateID.InitState);
            view = lbc.transform.Find("2D/FightNoJoinUI").GetComponent<FightNoJoinView>();
        }

        public override void OnEnter(FSMState preState, object message)
        {
            view.Show(true);
        }

        public override void OnExit()
        {
            view.Show(false);
        }

        public override void Update()
        {
            // Checked on each Update, so the switch happens on the first frame on which IsArriver
            // returns true.
            if (lbc.GetModel().gameTime.gameOverTime.IsArriver())
            {
                lbc.fsm.PerformTransition(toInit);
            }
        }
    }
}
