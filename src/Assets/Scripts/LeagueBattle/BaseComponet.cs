using System;
using Assets.Scripts.LeagueBattle.Event;
using UnityEngine;

namespace Assets.Scripts.LeagueBattle
{
    /// <summary>
    /// Base of the league battle's parts: others subscribe to its notifications, and it receives
    /// theirs.
    /// </summary>
    public class BaseComponet : MonoBehaviour
    {
        private Observable observable = new Observable();

        public void addNotify(EventHandler handler)
        {
            observable.handler += handler;
        }

        public void notify(EventArgs e)
        {
            observable.notify(this, e);
        }

        public virtual void OnNotification(object sender, EventArgs e)
        {
        }

        public virtual void Show(bool show)
        {
            gameObject.SetActive(show);
        }
    }
}
