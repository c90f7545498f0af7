/*
 * Carries a DragGesture in one static instance. The first call creates it with the gesture, and
 * later calls only replace the gesture, so earlier receivers see the newest value.
 */
using System;

namespace Assets.Scripts.LeagueBattle.Event
{
    public class OnDragEventArgs : System.EventArgs
    {
        static OnDragEventArgs instance;
        public DragGesture gesture;

        public OnDragEventArgs(DragGesture gesture)
        {
            this.gesture = gesture;
        }

        public static OnDragEventArgs GetInstance(DragGesture gesture)
        {
            if (instance == null)
            {
                instance = new OnDragEventArgs(gesture);
            }
            else
                instance.gesture = gesture;
            return instance;
        }
    }
}
