/*
 * Click event args identified by the Action enum. GetInstance reuses one static instance and
 * overwrites its message array on every call. ToString returns the first item, which
 * LeagueBattleControl compares against values such as Action.Chat + "".
 */
using System;

namespace Assets.Scripts.LeagueBattle.Event
{
    public class OnClickEventArgs : System.EventArgs
    {
        public enum Action
        {
            BuyWp,
            Chat,
            Home,
            Return,
            Close,
            ActionClose,
            OK,
            Occupied,
            Fight,
            Rank,
            Result,
            Gift,
            Atk,
            Def,
            GiveUp,
            FightAction,
            PlayerPos,
            Touch,
            LookRank,
            Join,
            PartnerView
        }

        static OnClickEventArgs instance;
        public object[] message;

        public static OnClickEventArgs GetInstance(params object[] message)
        {
            if (instance == null)
            {
                instance = new OnClickEventArgs();
            }
            instance.message = message;
            return instance;
        }
        public override string ToString()
        {
            if (message == null)
            {
                return base.ToString();
            }
            // For example, GetInstance(Action.Home).ToString() returns "Home". Items after the
            // first stay in message but are ignored here.
            return message[0].ToString();
        }
    }
}
