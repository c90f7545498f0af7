/*
 * Routes every event this component raises to the battle control's handler, which it registers
 * when it starts.
 */
using Assets.Scripts.LeagueBattle.Controller;
using Assets.Scripts.LeagueBattle.Event;
using Assets.Scripts.LeagueBattle.Model;
using Packet;
using UnityEngine;

namespace Assets.Scripts.LeagueBattle.View
{
    public class FingerEventView : BaseComponet
    {
        // Use this for initialization
        void Start()
        {
            addNotify(BaseApp.GetControl(this.gameObject).OnNotification);
        }

        void OnDrag(DragGesture gesture)
        {

        }
    }
}
