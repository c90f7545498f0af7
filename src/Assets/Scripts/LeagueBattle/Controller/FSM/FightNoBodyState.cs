/*
 * Shows the same window as an enemy grid, but with no team slots. Occupying is offered only when
 * some neighbouring grid is in the StartPos or Self state, and its result goes to
 * FightEnemyOverState.
 */
using Assets.Scripts.LeagueBattle.View;
using Packet;
using Script.LeagueBattle.Model;

namespace Assets.Scripts.LeagueBattle.Controller.FSM
{
    /// <summary>
    /// A grid nobody holds: it may be occupied when it borders ours.
    /// </summary>
    public class FightNoBodyState : FightAttackState
    {
        public FightNoBodyState(LeagueBattleControl lbc, StateID state)
            : base(lbc, state, "2D/FightEnemyReadyUI", StateID.FightEnemyOverState)
        {
        }

        public override void OnEnter(FSMState preState, object message)
        {
            LeagueBattleGetGridStatePacketRes resData = lbc.GetModel().GetSelectGridData();
            GridItemModel selectItem = lbc.GetModel().GetSelectItemModel();
            bool canAtk = false;
            foreach (GridItemModel neighbor in lbc.GetModel().mapModel.FindNeighborModels(selectItem.gridIndex))
            {
                // One such neighbour is enough. With none, canAtk stays false and the occupy
                // button stays hidden.
                canAtk |= neighbor.gridState == GridItemModel.State.StartPos || neighbor.gridState == GridItemModel.State.Self;
            }
            view.Show(true);
            ((FightEnemyReadyView)view).UpdateView(resData, 0, string.Empty, canAtk, false);
        }
    }
}
