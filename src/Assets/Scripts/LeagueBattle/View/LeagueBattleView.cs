using System.Collections;
using Assets.Scripts.LeagueBattle.Event;
using UnityEngine;

namespace Assets.Scripts.LeagueBattle.View
{
    /// <summary>
    /// The league battle's top bar: chat, home and return go to the control. It also loads the
    /// partner icons that the battle's views show.
    /// </summary>
    public class LeagueBattleView : BaseComponet
    {
        public UIButton buttonChat;
        public UIButton buttonHome;
        public UIButton buttonReturn;

        void Start()
        {
            BaseApp.AddNotifyControl(this);
            buttonChat.onClick.Add(new EventDelegate(() => notify(OnClickEventArgs.GetInstance(OnClickEventArgs.Action.Chat))));
            buttonHome.onClick.Add(new EventDelegate(() => notify(OnClickEventArgs.GetInstance(OnClickEventArgs.Action.Home))));
            buttonReturn.onClick.Add(new EventDelegate(() => notify(OnClickEventArgs.GetInstance(OnClickEventArgs.Action.Return))));
        }

        /// <summary>
        /// Shows the icon of the partner on the texture, loaded by the owner.
        /// </summary>
        public static void LoadIcon(MonoBehaviour owner, long partnerId, UITexture texture)
        {
            owner.StartCoroutine(LoadIconRoutine(partnerId, texture));
        }

        static IEnumerator LoadIconRoutine(long partnerId, UITexture texture)
        {
            PartnerData partner = TeldatiaModuleManager.dataModule.partnerService.GetPartnerDataByID(partnerId);
            GUIModule.SetTexture(texture, partner == null ? string.Empty : partner.icon);
            yield break;
        }
    }
}
