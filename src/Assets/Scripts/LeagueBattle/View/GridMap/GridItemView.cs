/*
 * Renders one cell of the battle grid and its overlays. init stores the cell's index and picks its
 * town icon. UpdateView switches the enemy, self and monster layers, the start markers and the
 * team badge from a GridItemModel's state. Model notifications for SetData, Tip, Flag and UnFlag
 * are filtered by gridIndex, so each cell reacts only to its own events. A click plays a sound and
 * raises a click event to the control.
 */
using System;
using Assets.Scripts.LeagueBattle.Controller;
using Assets.Scripts.LeagueBattle.Event;
using Assets.Scripts.LeagueBattle.Model;
using Packet;
using Script.LeagueBattle.Model;
using UnityEngine;

namespace Assets.Scripts.LeagueBattle.View.GridMap
{
    public class GridItemView : BaseComponet
    {
        /// <summary>
        /// Index of this cell; every notification is matched against it.
        /// </summary>
        public int gridIndex;

        public UIButton buttonGrid;
        public GameObject gbGridMonister;
        public GameObject gbGridEnemy;
        public GameObject gbGridSelf;
        public GameObject gbStartPos;
        public GameObject gbEnemyStartPos;
        public GameObject gbFighting;

        public GameObject gbFlag;

        public GameObject gbTeamCount;
        public UILabel labelTeamCount;

        public GameObject gbAtkWin;
        public GameObject gbDefFail;
        public GameObject[] gbTown;


        public void init(int gridIndex, TerritoryWarData wd)
        {
            this.gridIndex = gridIndex;
            // Only the icon whose object name equals the stronghold icon stays active; if none
            // matches, all of them are hidden.
            foreach (GameObject go in gbTown)
            {
                if (go.name.Equals(wd.strongholdIcon))
                {
                    go.SetActive(true);
                }
                else
                {
                    go.SetActive(false);
                }
            }

        }

        // Use this for initialization
        void Start()
        {
            BaseApp.GetModel(this.gameObject).addNotify(OnNotification);
            addNotify(BaseApp.GetControl(this.gameObject).OnNotification);
            // Binds by method name, so renaming ButtonGrid_OnClick breaks the click.
            buttonGrid.onClick.Add(new EventDelegate(this, "ButtonGrid_OnClick"));
        }

        public void UpdateView(GridItemModel model, bool tip)
        {
            // Attackability only chooses between the Occupy and NotOccupy animations for enemy and
            // monster cells.
            bool canAtk = model.IsCanAtk();
            // The badge and fighting overlay are cleared first, so only the branches below turn
            // them back on.
            gbTeamCount.gameObject.SetActive(false);
            gbFighting.SetActive(false);
            if (model.gridState == GridItemModel.State.Enemy)
            {
                gbGridEnemy.SetActive(true);
                gbGridSelf.SetActive(false);
                gbGridMonister.SetActive(false);
                if (canAtk)
                {
                    gbGridEnemy.GetComponent<Animator>().Play("Occupy");
                }
                else
                {
                    gbGridEnemy.GetComponent<Animator>().Play("NotOccupy");
                }

            }
            else if (model.gridState == GridItemModel.State.Monster)
            {
                gbGridEnemy.SetActive(false);
                gbGridSelf.SetActive(false);
                gbGridMonister.SetActive(true);
                if (canAtk)
                {
                    gbGridMonister.GetComponent<Animator>().Play("Occupy");
                }
                else
                {
                    gbGridMonister.GetComponent<Animator>().Play("NotOccupy");
                }
            }
            else if (model.gridState == GridItemModel.State.Self)
            {
                gbGridEnemy.SetActive(false);
                gbGridSelf.SetActive(true);
                gbGridMonister.SetActive(false);

                int count = model.GetMyPartnerCount();
                // The team count shows only when the caller asks for tips and at least one own
                // partner is on the cell. SetData refreshes pass false, so only Tip notifications
                // can show it.
                if (tip && count > 0)
                {
                    gbTeamCount.gameObject.SetActive(true);
                    labelTeamCount.gameObject.SetActive(true);
                    labelTeamCount.text = count + "";
                }
                else
                {
                    gbTeamCount.gameObject.SetActive(false);
                    labelTeamCount.gameObject.SetActive(false);
                }

            }
            else if (model.gridState == GridItemModel.State.StartPos)
            {
                gbGridEnemy.SetActive(false);
                gbGridSelf.SetActive(false);
                // Start cells reuse the monster layer as background, add their own marker and hide
                // every town icon.
                gbGridMonister.SetActive(true);
                gbStartPos.SetActive(true);
                gbEnemyStartPos.SetActive(false);
                foreach (GameObject go in gbTown)
                {
                    go.SetActive(false);
                }
            }
            else if (model.gridState == GridItemModel.State.EnemyStartPos)
            {
                gbGridEnemy.SetActive(false);
                gbGridSelf.SetActive(false);
                gbGridMonister.SetActive(true);
                gbEnemyStartPos.SetActive(true);
                gbStartPos.SetActive(false);
                foreach (GameObject go in gbTown)
                {
                    go.SetActive(false);
                }
            }
            else if (model.gridState == GridItemModel.State.Fighting)
            {
                // Fighting only adds its overlay; the other layers keep whatever the previous
                // update set.
                gbFighting.SetActive(true);
            }
        }

        public void ButtonGrid_OnClick()
        {
            MusicManager.PlaySelectGrid();
            notify(new OnClickEventArgs());
        }

        public override void OnNotification(object sender, EventArgs e)
        {
            if (sender.GetType() == typeof(LeagueBattleModel))
            {
                LeagueBattleModel lModel = (LeagueBattleModel)sender;
                string state = e.ToString();
                if (state == MVEventArgs.Action.SetData.ToString())
                {
                    LeagueBattleGridData gridFightState = ((MVEventArgs)e).model[1] as LeagueBattleGridData;
                    // The payload is the grid data at model[1] and a team count at model[2]. The
                    // count is unboxed before the index check, so it must be an int even for other
                    // cells.
                    int teamCount = (int)((MVEventArgs)e).model[2];
                    if (gridFightState != null && gridFightState.gridIndex == this.gridIndex)
                    {
                        GridItemModel model = lModel.GetGridItemModel(gridFightState.gridIndex);
                        UpdateView(model, false);
                        // The IsDefOk result picks the effect: -1 plays the broken shield with its
                        // sound, and 1 plays the occupied light with its sound. Any other value
                        // adds no effect.
                        int r = model.IsDefOk(teamCount);
                        if (r == -1)
                        {
                            this.gbDefFail.SetActive(true);
                            this.gbDefFail.GetComponent<Animator>().Play("AnimaShieldredBroken");
                            MusicManager.PlaySE_Broke();
                        }
                        else if (r == 1)
                        {
                            this.gbAtkWin.SetActive(true);
                            this.gbAtkWin.GetComponent<Animator>().Play("AnimaShieldredLight");
                            MusicManager.PlaySE_Occupied();
                        }
                    }

                }
                else if (state == MVEventArgs.Action.Tip.ToString())
                {
                    GridItemModel item = ((MVEventArgs)e).model[1] as GridItemModel;
                    // The Tip payload is the cell model and a bool that turns the team badge on or
                    // off.
                    bool show = (bool)((MVEventArgs)e).model[2];
                    if (item != null && item.gridIndex == this.gridIndex)
                    {
                        UpdateView(item, show);
                    }
                }
                else if (state == MVEventArgs.Action.Flag.ToString())
                {
                    LeagueBattleFlagBcPacket item = ((MVEventArgs)e).model[1] as LeagueBattleFlagBcPacket;
                    // Flag and UnFlag are matched by grid index here, while FlagView matches the
                    // same events by flag index.
                    if (item.gridIndex == this.gridIndex)
                    {
                        this.gbFlag.SetActive(true);
                    }
                }
                else if (state == MVEventArgs.Action.UnFlag.ToString())
                {
                    int flagIndex = (int)((MVEventArgs)e).model[1];
                    int gridIndex = (int)((MVEventArgs)e).model[2];
                    if (gridIndex == this.gridIndex)
                    {
                        this.gbFlag.SetActive(false);
                    }
                }
            }
        }
    }
}
