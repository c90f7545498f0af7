/*
 * Adds nothing to FightOverGridState; its constructor just forwards lbc and its id.
 */
namespace Assets.Scripts.LeagueBattle.Controller.FSM
{
    public class FightMonsterOverState : FightOverGridState
    {
        public FightMonsterOverState(LeagueBattleControl lbc, StateID state)
            : base(lbc, state)
        {
        }
    }
}
