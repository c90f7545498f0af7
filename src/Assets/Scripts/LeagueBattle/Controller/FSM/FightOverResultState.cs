/*
 * Acts as a passive viewing state after the battle: entry, exit and Update do nothing, and the
 * only input handled is a finger drag that moves the battle camera.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.LeagueBattle.Controller.FSM
{
    public class FightOverResultState : FSMState
    {
        public FightOverResultState(LeagueBattleControl lbc, StateID state)
            : base(lbc, state)
        {
         
        }

        public override void OnEnter(FSMState preState, object message)
        {
        }

        public override void OnExit()
        {
            
        }

        public override void Update()
        {

        }

        public override void OnNotification(object sender, EventArgs e)
        {
            if (sender is LeagueBattleCamera)
            {
                LeagueBattleCamera camera = (LeagueBattleCamera)sender;
                if (e is Event.OnFingerMoveEvent)
                {
                    camera.MoveCamera(((Event.OnFingerMoveEvent)e).moveEvent);
                }
            }
        }
    }
}
