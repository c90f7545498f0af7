/*
 * Shows the selected grid's window with the team count from the map table and no cool time.
 * Attacks are allowed only when the selected grid model's IsCanAtk says so, and defence is always
 * off. Results go to FightEnemyOverState.
 */
using Assets.Scripts.LeagueBattle.View;
using Packet;
using Script.LeagueBattle.Model;

namespace Assets.Scripts.LeagueBattle.Controller.FSM
{
    /// <summary>
    /// A grid another league holds: its teams, each of which may be attacked.
    /// </summary>
    public class FightEnemyReadyState : FightAttackState
    {
        public FightEnemyReadyState(LeagueBattleControl lbc, StateID state)
            : base(lbc, state, "2D/FightEnemyReadyUI", StateID.FightEnemyOverState)
        {
        }

        public override void OnEnter(FSMState preState, object message)
        {
            LeagueBattleGetGridStatePacketRes resData = lbc.GetModel().GetSelectGridData();
            GridItemModel selectItem = lbc.GetModel().GetSelectItemModel();
            view.Show(true);
            ((FightEnemyReadyView)view).UpdateView(resData, lbc.GetModel().GetTeamCount(resData), string.Empty, selectItem.IsCanAtk(), false);
        }
    }
}
