/*
 * Event args with the same single-instance pattern: each GetInstance call overwrites the shared
 * model array, and ToString returns the first item's text. This is how LeagueBattleControl
 * recognises MapViewLoadOk.
 */
using System;

namespace Assets.Scripts.LeagueBattle.Event
{
    public class NormalEventArgs : EventArgs
    {
        public enum Action
        {
            OK,
            Fail,
            LeaderJoin,
            MapViewLoadOk
        }

        static NormalEventArgs instance;
        public object[] model;


        public static NormalEventArgs GetInstance(params object[] model)
        {
            if (instance == null)
            {
                instance = new NormalEventArgs();
            }
            instance.model = model;
            return instance;
        }

        public override string ToString()
        {
            if (model == null)
            {
                return base.ToString();
            }
            return model[0].ToString();
        }
    }
}
