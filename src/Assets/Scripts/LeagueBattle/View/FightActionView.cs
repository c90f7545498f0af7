/*
 * Renders the fight action list as one text block. It registers with BaseApp on start, turns the
 * close button into an ActionClose notice, and rebuilds the whole label on every UpdateView.
 */
using System.Collections.Generic;
using System.Text;
using Assets.Scripts.LeagueBattle.Event;
using Assets.Scripts.LeagueBattle.Model;

namespace Assets.Scripts.LeagueBattle.View
{
    /// <summary>
    /// The fight's event log, one line a fight action, newest first.
    /// </summary>
    public class FightActionView : BaseComponet
    {
        public UILabel labelActions;
        public UIButton buttonClose;
        public UIPanel panel;

        void Start()
        {
            BaseApp.AddNotifyControl(this);
            buttonClose.onClick.Add(new EventDelegate(() => notify(OnClickEventArgs.GetInstance(OnClickEventArgs.Action.ActionClose))));
        }

        public override void Show(bool show)
        {
            panel.gameObject.SetActive(show);
        }

        public void UpdateView(List<EventActionData> actions)
        {
            StringBuilder text = new StringBuilder();
            // Walks from the end, so the latest arrival comes first. Example: actions at 10:00 and
            // then 10:05 print the 10:05 line first, with times in 24-hour HH:mm.
            for (int i = actions.Count - 1; i >= 0; --i)
            {
                text.AppendLine(actions[i].GetTime().ToString("HH:mm") + " " + actions[i].GetFightActionString());
            }
            labelActions.text = text.ToString();
        }
    }
}
