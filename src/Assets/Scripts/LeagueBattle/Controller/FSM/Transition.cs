/*
 * Holds a target StateID for the state machine along with an optional message attached to it.
 */
namespace Assets.Scripts.LeagueBattle.Controller.FSM
{
    public class Transition
    {
        private object[] message;

        public Transition(StateID stateId)
        {
            this.stateId = stateId;
        }

        public StateID stateId
        {
            get;
            set;
        }

        public void SetMessage(params object[] message)
        {
            this.message = message;
        }
        public object GetMessage()
        {
            // A single argument is returned unwrapped: SetMessage(5) makes GetMessage return 5,
            // SetMessage(1, 2) returns the whole array, and with no call it returns null.
            if(message != null && message.Length == 1)
            {
                return message[0];
            }
            return message;
        }
    }
}
