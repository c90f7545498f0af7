/*
 * Fills the grid window from a grid answer: the message from the grid data, the cool time text,
 * and team slots cloned from a hidden template. Slots are created only when more are needed and
 * are never destroyed; spare ones are hidden. Button clicks leave as Occupied or Close notices to
 * the registered control.
 */
using System.Collections.Generic;
using Assets.Scripts.LeagueBattle.Event;
using Packet;
using UnityEngine;

namespace Assets.Scripts.LeagueBattle.View
{
    /// <summary>
    /// A tapped grid's window: its state message, the cool time, one team slot a team it holds, and
    /// the occupy and close buttons.
    /// </summary>
    public class FightEnemyReadyView : BaseComponet
    {
        public UILabel labelMessage;
        public UILabel labelCoolTime;
        public UIButton buttonOccupied;
        public UIButton buttonClose;
        public FightTeamView teamTemplate;
        public UIPanel panel;

        private List<FightTeamView> teamViews = new List<FightTeamView>();

        void Awake()
        {
            // The template only serves as the clone source and is kept hidden itself.
            teamTemplate.gameObject.SetActive(false);
        }

        void Start()
        {
            BaseApp.AddNotifyControl(this);
            buttonOccupied.onClick.Add(new EventDelegate(() => notify(OnClickEventArgs.GetInstance(OnClickEventArgs.Action.Occupied))));
            buttonClose.onClick.Add(new EventDelegate(() => notify(OnClickEventArgs.GetInstance(OnClickEventArgs.Action.Close))));
        }

        public override void Show(bool show)
        {
            panel.gameObject.SetActive(show);
        }

        public void UpdateView(LeagueBattleGetGridStatePacketRes res, int teamCount, string coolTime, bool canAtk, bool canDef)
        {
            labelMessage.text = Model.GameTextManager.GetGridStateMessage(res.gridData);
            labelCoolTime.text = coolTime;
            // Occupy shows only when attacking is allowed and the grid's state is None.
            buttonOccupied.gameObject.SetActive(canAtk && res.gridData.state == (int)LeagueBattleGetGridStatePacketRes.GridState.None);
            for (int i = teamViews.Count; i < teamCount; ++i)
            {
                GameObject team = CreateUtils.CreateByPrefab(teamTemplate.gameObject, transform, true);
                team.name = "Team" + i;
                teamViews.Add(team.GetComponent<FightTeamView>());
            }
            // Example: a count of 3 and then 1 first creates three slots, then hides slots 1 and 2
            // and redraws slot 0.
            for (int i = 0; i < teamViews.Count; ++i)
            {
                teamViews[i].gameObject.SetActive(i < teamCount);
                if (i < teamCount)
                {
                    teamViews[i].UpdateView(res, i, canAtk, canDef);
                }
            }
        }
    }
}
