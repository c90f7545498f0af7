/*
 * Keeps the league battle states in the order they were added and switches between them. For each
 * state entered, it remembers the state it was entered from. Start must run before any transition,
 * since Enter and CurrentStateID read CurrentState.
 */
using System.Collections.Generic;

namespace Assets.Scripts.LeagueBattle.Controller.FSM
{
    /// <summary>
    /// The league battle's state machine: the first state added is entered by Start.
    /// </summary>
    public class FSMSystem
    {
        private List<FSMState> states = new List<FSMState>();
        /// <summary>
        /// Maps a state's id to the state last left when entering it; a state entering itself is
        /// not recorded.
        /// </summary>
        private Dictionary<StateID, FSMState> cameFrom = new Dictionary<StateID, FSMState>();

        public FSMState CurrentState { get; private set; }

        public StateID CurrentStateID
        {
            get { return CurrentState.ID; }
        }

        public void AddState(FSMState state)
        {
            states.Add(state);
        }

        public FSMState GetState(StateID id)
        {
            return states.Find(s => s.ID == id);
        }

        public void Start()
        {
            // Needs at least one added state. The first state enters with itself as the previous
            // state.
            CurrentState = states[0];
            CurrentState.OnEnter(CurrentState, null);
        }

        public void PerformTransition(Transition transition)
        {
            Enter(GetState(transition.stateId), transition.GetMessage());
        }

        /// <summary>
        /// Goes back to the state's own preState, or else to the state it came from.
        /// </summary>
        public void ReturnPreState()
        {
            FSMState back = CurrentState.preState;
            if (back == null || back == CurrentState)
            {
                // Example: A then B records B→A, so with no preState on B this returns to A, and
                // that return records A→B.
                cameFrom.TryGetValue(CurrentStateID, out back);
            }
            if (back != null)
            {
                Enter(back, null);
            }
        }

        private void Enter(FSMState next, object message)
        {
            FSMState prev = CurrentState;
            prev.OnExit();
            if (next != prev)
            {
                cameFrom[next.ID] = prev;
            }
            CurrentState = next;
            next.OnEnter(prev, message);
        }
    }
}
