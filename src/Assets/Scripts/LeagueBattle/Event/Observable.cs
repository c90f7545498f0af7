/*
 * Minimal event source: notify invokes every subscribed handler with the given sender and args,
 * and does nothing when none are subscribed.
 */
using System;

namespace Assets.Scripts.LeagueBattle.Event
{
    public class Observable
    {
        public event EventHandler handler;

        public void notify(object ob, EventArgs args = null)
        {
            if (handler != null)
            {
                handler(ob, args);
            }
        }
    }
}
