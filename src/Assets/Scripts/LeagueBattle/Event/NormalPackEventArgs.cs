/*
 * Wraps one typed packet. The static instance exists once per closed generic type, so each T has
 * its own shared instance, which every GetInstance call for that T overwrites.
 */
using System;

namespace Assets.Scripts.LeagueBattle.Event
{
    public class NormalPackEventArgs<T> : EventArgs
    {
        public static NormalPackEventArgs<T> instance;
        public T pack;

        public NormalPackEventArgs(T pack)
        {
            this.pack = pack;
        }

        public static NormalPackEventArgs<T> GetInstance(T pack)
        {

            if (null == instance)
                instance = new NormalPackEventArgs<T>(pack);

            instance.pack = pack;
            return instance;
        }
    }
}
