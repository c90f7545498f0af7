/*
 * Collision event args using the same single shared instance: each GetInstance call overwrites
 * message, and ToString returns its first item's text.
 */
using System;

namespace Assets.Scripts.LeagueBattle.Event
{
    public class OnCollisionEventArgs : EventArgs
    {
        static OnCollisionEventArgs instance;
        public object[] message;

        public static OnCollisionEventArgs GetInstance(params object[] message)
        {
            if (instance == null)
            {
                instance = new OnCollisionEventArgs();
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
            return message[0].ToString();
        }
    }
}
