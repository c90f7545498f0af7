using System;
using Assets.Scripts.LeagueBattle.Model;
using UnityEngine;

namespace Assets.Scripts.LeagueBattle
{
    /// <summary>
    /// The league battle's root: its parts find the control, the model and the network through it.
    /// </summary>
    public class BaseApp : MonoBehaviour
    {
        public BaseComponet control;

        public static BaseApp GetApp(GameObject gameObject)
        {
            return gameObject.GetComponentInParent<BaseApp>();
        }

        public static BaseComponet GetControl(GameObject gameObject)
        {
            return GetApp(gameObject).control;
        }

        public static LeagueBattleModel GetModel(GameObject gameObject)
        {
            return GetApp(gameObject).GetComponent<LeagueBattleModel>();
        }

        public static INetworkModule GetNetwork()
        {
            return TeldatiaModuleManager.networkModule;
        }

        /// <summary>
        /// Sends the packet and hands the one answer of type T to the callback.
        /// </summary>
        public static void SendPackOnece<T>(object packet, Action<T> callback)
        {
            global::View.SendPacketToServer(packet, callback);
        }

        public static void AddNotifyControl(BaseComponet component)
        {
            component.addNotify(GetControl(component.gameObject).OnNotification);
        }
    }
}
