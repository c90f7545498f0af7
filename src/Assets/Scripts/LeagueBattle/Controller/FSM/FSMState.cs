using System;

namespace Assets.Scripts.LeagueBattle.Controller.FSM
{
    /// <summary>
    /// One state of the league battle. preState, when a state sets it, is where Return goes.
    /// </summary>
    public abstract class FSMState
    {
        protected LeagueBattleControl lbc;
        protected StateID stateId;
        public FSMState preState;

        public FSMState(LeagueBattleControl lbc, StateID stateId)
        {
            this.lbc = lbc;
            this.stateId = stateId;
        }

        public StateID ID
        {
            get { return stateId; }
        }

        public virtual void OnEnter(FSMState preState, object message)
        {
        }

        public virtual void OnExit()
        {
        }

        public virtual void Update()
        {
        }

        public virtual void OnNotification(object sender, EventArgs e)
        {
        }
    }
}
