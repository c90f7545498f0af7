/*
 * Carries a FingerMotionEvent in one static instance. The first call creates it, and later calls
 * only replace moveEvent, so every caller shares the same object.
 */
using System;

namespace Assets.Scripts.LeagueBattle.Event
{
    public class OnFingerMoveEvent : EventArgs
    {
        static OnFingerMoveEvent instance;

        public FingerMotionEvent moveEvent;

        public OnFingerMoveEvent(FingerMotionEvent moveEvent)
        {
            this.moveEvent = moveEvent;
        }

        public static OnFingerMoveEvent GetInstance(FingerMotionEvent moveEvent)
        {
            if (instance == null)
                instance = new OnFingerMoveEvent(moveEvent);
            else
                instance.moveEvent = moveEvent;
            return instance;
        }
    }
}
