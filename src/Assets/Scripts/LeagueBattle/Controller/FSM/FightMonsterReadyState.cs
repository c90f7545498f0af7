using Assets.Scripts.LeagueBattle.View;

namespace Assets.Scripts.LeagueBattle.Controller.FSM
{
    /// <summary>
    /// A grid the monsters hold: the boss window, whose fight button attacks it.
    /// </summary>
    public class FightMonsterReadyState : FightAttackState
    {
        public FightMonsterReadyState(LeagueBattleControl lbc, StateID state)
            : base(lbc, state, "2D/FightMonsterReadyUI", StateID.FightMonsterOverState)
        {
        }

        public override void OnEnter(FSMState preState, object message)
        {
            view.Show(true);
            ((FightMonsterReadyView)view).buttonFight.gameObject.SetActive(lbc.GetModel().GetSelectItemModel().IsCanAtk());
        }
    }
}
