/*
 * Runs the main fight-phase screen, where taps, drags and button presses are turned into
 * transitions to the other fight states. Entering from InitState asks the server for the fight
 * state, and the reply sends the machine to a monster-over or enemy-over state when the battle has
 * already ended that way. A grid tap asks the server for that grid's state, and the reply picks
 * the next ready state from who holds the grid. Flag collisions, camera drags and FightUIView
 * buttons are handled here as well. Update polls the game-over timer every frame.
 */
using Assets.Scripts.LeagueBattle.Model;
using Assets.Scripts.LeagueBattle.View;
using Assets.Scripts.LeagueBattle.View.GridMap;
using Packet;
using Script.LeagueBattle.Model;
using System;
using UnityEngine;

namespace Assets.Scripts.LeagueBattle.Controller.FSM
{
    public class FightNormalState : FSMState
    {
        private Transition toFightEnemyReady;
        private Transition toFightMonsterReady;
        private Transition toFightSelfReady;
        private Transition toFightNoBody;

        private Transition toFightMoveFlag;
        private Transition toFightAction;
        private Transition toFightOverAnimation;
        private Transition toFightInfo;

        private Transition toFightEnemyOver;
        private Transition toFightMonsterOver;

        private LeagueBattleSetGridAtkPacketRes setGridAtkPacketRes;
        private FightUIView fightUiView;
        private FightBuyWpView buyWpView;

        public FightNormalState(LeagueBattleControl lbc, StateID state)
            : base(lbc, state)
        {
            toFightEnemyReady = new Transition(StateID.FightEnemyReadyState);
            toFightMonsterReady = new Transition(StateID.FightMonsterReadyState);
            toFightSelfReady = new Transition(StateID.FightSelfReadyState);
            toFightNoBody = new Transition(StateID.FightNoBodyState);

            toFightMoveFlag = new Transition(StateID.FightMoveFlagState);
            toFightAction = new Transition(StateID.FightActionState);
            toFightOverAnimation = new Transition(StateID.FightOverAnimationState);
            toFightInfo = new Transition(StateID.FightInfoState);

            toFightMonsterOver = new Transition(StateID.FightMonsterOverState);
            toFightEnemyOver = new Transition(StateID.FightEnemyOverState);
            // Both views are looked up once by path under the controller's transform;
            // Transform.Find returns null for a missing path, so a renamed UI object makes this
            // constructor throw.
            fightUiView = lbc.transform.Find("2D/FightUI").gameObject.GetComponent<FightUIView>();
            buyWpView = lbc.transform.Find("2D/BuyWPUI").gameObject.GetComponent<FightBuyWpView>();
        }

        public override void OnEnter(FSMState preState, object message)
        {

            // Background music restarts on every entry, including returns from the ready, action
            // and move-flag states.
            lbc.musicManager.PlayBack();
            // Only the first entry after InitState queries the fight state; coming back from any
            // other state skips the request.
            if(preState.ID == StateID.InitState)
            {
                LeagueBattleGetFightStatePacket packet = new LeagueBattleGetFightStatePacket();
                BaseApp.SendPackOnece<LeagueBattleGetFightStatePacketRes>(packet, Response);
            }
        }

        public override void Update()
        {
            // Checked every frame, so the transition fires on the first frame after the game-over
            // time is reached.
            if (lbc.GetModel().gameTime.gameOverTime.IsArriver())
            {
                lbc.fsm.PerformTransition(toFightOverAnimation);
            }
        }

        public override void OnNotification(object sender, EventArgs e)
        {
            if (sender.GetType() == typeof(GridItemView))
            {
                if (e.GetType() == typeof(Event.OnClickEventArgs))
                {
                    int gridIndex = ((GridItemView) sender).gridIndex;
                    // The static selection is stored before the filter below, so a start grid or a
                    // grid already fighting still becomes the selected index even though no
                    // request is sent for it.
                    LeagueBattleModel.selectGridIndex = gridIndex;
                    GridItemModel gridItem = lbc.GetModel().GetGridItemModel(gridIndex);
                    // Start positions and grids in combat never trigger a grid-state request, so
                    // tapping them does not change state.
                    if(gridItem.IsStartPos() == false && gridItem.IsFighting() == false)
                    {
                        BaseApp.SendPackOnece<LeagueBattleGetGridStatePacketRes>(new LeagueBattleGetGridStatePacket()
                        {
                            gridIndex = gridIndex
                        }, Response);
                    }

                }
            }
            else if (sender.GetType() == typeof(FlagView))
            {
                if ((e != null) && (e.GetType() == typeof(Event.OnCollisionEventArgs)))
                {
                    // The flag index travels as the second element of the collision message and is
                    // stored for every player.
                    lbc.GetModel().selectFlagIndex = (int) ((Event.OnCollisionEventArgs)e).message[1];
                    // Only the leader may move the flag; other players just update the stored
                    // index and stay in this state.
                    if (lbc.GetModel().IsLeader())
                    {
                        lbc.fsm.PerformTransition(toFightMoveFlag);
                    }
                  
                }
            }
            else if (sender.GetType() == typeof(LeagueBattleCamera))
            {
                LeagueBattleCamera camera = (LeagueBattleCamera) sender;
                if (e.GetType() == typeof(Event.OnFingerMoveEvent))
                {
                    camera.MoveCamera(((Event.OnFingerMoveEvent) e).moveEvent);
                }
            }
            else if (sender is FightUIView)
            {
                // Buttons are matched by comparing the event's string form with the enum names, so
                // the event's ToString must return the action name exactly.
                string sendCmd = e.ToString();
                if (sendCmd == Event.OnClickEventArgs.Action.FightAction.ToString())
                {
                    lbc.fsm.PerformTransition(toFightAction);
                }
                else if (sendCmd == Event.OnClickEventArgs.Action.PlayerPos.ToString())
                {
                   lbc.GetModel().SwitchMyTeamTip();
                }
                else if (sendCmd == Event.OnClickEventArgs.Action.BuyWp.ToString())
                {
                    // The buy list is refreshed from the model before the panel is shown, so it
                    // reflects current data on every open.
                    buyWpView.UpdateView(lbc.GetModel().GetWpModel().GetBuyItemList());
                    buyWpView.Show(true);
                }
            }
        }

        public void Response(LeagueBattleGetFightStatePacketRes res)
        {
            // On a server error the state is left unchanged and nothing is stored.
            if (res.errorCode != 0)
            {
                return;
            }
            lbc.GetModel().SetFightState(res);
            // The branch reads the static LeagueBattleModel.fightState, not res, so it depends on
            // SetFightState having run first; any other fight state keeps this state active.
            if (LeagueBattleModel.fightState == (int) LeagueBattleGetFightStatePacketRes.FightState.MonsterOver)
            {
                lbc.fsm.PerformTransition(toFightMonsterOver);
            }
            else if (LeagueBattleModel.fightState == (int) LeagueBattleGetFightStatePacketRes.FightState.OtherTeamOver)
            {
                lbc.fsm.PerformTransition(toFightEnemyOver);
            }
        }

        public void Response(LeagueBattleGetGridStatePacketRes res)
        {
            // This reply has no error-code check; the data is stored before the transition so the
            // next ready state can read it from the model.
            lbc.GetModel().SetSelectGridData(res);
            if (res.gridData.state == (int) LeagueBattleGetGridStatePacketRes.GridState.Monster)
            {
                lbc.fsm.PerformTransition(toFightMonsterReady);
            }
            else if (res.gridData.state == (int) LeagueBattleGetGridStatePacketRes.GridState.OtherTeam)
            {
                lbc.fsm.PerformTransition(toFightEnemyReady);
            }
            else if (res.gridData.state == (int) LeagueBattleGetGridStatePacketRes.GridState.MyTeam)
            {
                lbc.fsm.PerformTransition(toFightSelfReady);
            }
            else if (res.gridData.state == (int) LeagueBattleGetGridStatePacketRes.GridState.None)
            {
                // A grid state outside these four leaves the machine in this state.
                lbc.fsm.PerformTransition(toFightNoBody);
            }

        }

    }
}
