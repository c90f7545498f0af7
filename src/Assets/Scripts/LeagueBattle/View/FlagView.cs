/*
 * Controls one draggable flag token on the battle map. On a press it raycasts through the 2D
 * camera and then the 3D camera, and reports when this flag was selected. A gesture passed to
 * UpdateView drags the flag, and on release Over tells the control whether it was dropped on a
 * grid cell. The flag moves onto a cell or back to its slot only when model Flag, UnFlag or
 * FightState notifications arrive, each filtered by this flag's index.
 */
using System;
using Assets.Scripts.LeagueBattle.Controller;
using Assets.Scripts.LeagueBattle.Event;
using Assets.Scripts.LeagueBattle.Model;
using Assets.Scripts.LeagueBattle.View.GridMap;
using Packet;
using UnityEngine;

namespace Assets.Scripts.LeagueBattle.View
{
    public class FlagView : BaseComponet
    {
        public Transform pos;
        /// <summary>
        /// Flag number, parsed from the object's name in Start; model events are matched against
        /// it.
        /// </summary>
        private int index = 0;
        private Camera camera2d;
        private Camera camera3d;
        private FingerMotionEvent gesture;
        public bool isUse = false;
        private bool isMove = false;
        private FightUIView fightUIView;



        // Use this for initialization
        void Start()
        {
            camera2d = ((LeagueBattleControl)BaseApp.GetControl(this.gameObject)).FindCamera2D();
            camera3d = ((LeagueBattleControl)BaseApp.GetControl(this.gameObject)).FindCamera3D();
            // Every character after the fourth is read as the number, so a name "abcd12" gives 12.
            // A non-numeric remainder makes int.Parse throw.
            index = int.Parse(this.name.Substring(4));
            addNotify(BaseApp.GetControl(this.gameObject).OnNotification);
            BaseApp.GetModel(this.gameObject).addNotify(OnNotification);
            fightUIView = ((LeagueBattleControl)BaseApp.GetControl(this.gameObject)).fightUIView;
            // Parks the flag in its slot until a notification places it on a grid.
            ResetPos();
        }

        public void ResetPos()
        {
            // Reparents to the slot and sets a fixed local pose. Clearing isUse hides the marker
            // child unless the flag list is open.
            this.transform.parent = pos.transform;
            this.transform.localPosition = new Vector3(-20, 0, -1);
            this.transform.localScale = new Vector3(20, 20, 2);
            this.transform.localEulerAngles = new Vector3(0, 0, 0);
            isUse = false;
        }

        // Update is called once per frame
        void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = camera2d.ScreenPointToRay(
                    Input.mousePosition);
                RaycastHit hit = new RaycastHit();
                // The 3D camera is tried only when the 2D ray hits nothing, so any 2D collider in
                // front blocks selecting the flag.
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.collider.gameObject == this.gameObject)
                    {
                        notify(OnCollisionEventArgs.GetInstance("selectFlag", index));
                    }
                }
                else
                {
                    ray = camera3d.ScreenPointToRay(
                   Input.mousePosition);
                    if (Physics.Raycast(ray, out hit))
                    {
                        if (hit.collider.gameObject == this.gameObject)
                        {
                            notify(OnCollisionEventArgs.GetInstance("selectFlag", index));
                        }
                    }
                }

            }
            else if (Input.GetMouseButtonUp(0))
            {
                // Only Move sets isMove, so only a release that follows a drag reports a drop.
                if (isMove)
                {
                    Over(gesture);
                    isMove = false;
                }

            }

            // While the HUD's flag list is open, the marker stays visible and the isUse check is
            // skipped.
            if (fightUIView.flagOpen)
            {
                this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
                return;
            }

            if (isUse)
            {
                this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
            }
        }

        public void UpdateView(FingerMotionEvent gesture)
        {
            // Keeps the latest gesture so the release handled in Update can report where the drag
            // ended.
            this.gesture = gesture;
            Move(gesture);
        }

        public void UpdateView(Transform transform)
        {
            PutFlagToGrid(transform);
        }

        public void UpdateView(LeagueBattleFlagBcPacket item)
        {
            if (item.flagIndex == this.index)
            {
                LeagueBattleControl ctrl = (LeagueBattleControl)BaseApp.GetControl(this.gameObject);
                GridItemView gridItemView = ctrl.GetGirdItemView(item.gridIndex);
                // A grid index with no matching view sends the flag back to its slot.
                if (gridItemView != null)
                {
                    Transform pos = gridItemView.transform;
                    UpdateView(pos);
                }
                else
                {
                    ResetPos();
                }
            }
        }

        void Move(FingerMotionEvent gesture)
        {
            // Follows the finger in the 2D camera's world space.
            Vector3 win = camera2d.ScreenToWorldPoint(gesture.Position);
            transform.position = win;
            isMove = true;
        }

        public void PutFlagToGrid(Transform tr)
        {
            this.transform.parent = tr;
            // Starts far above the cell and tweens down to y 39 over 0.4 s while scaling to 30, so
            // the flag appears to drop in.
            this.gameObject.transform.localPosition = new Vector3(-3, 1000, -27);
            this.gameObject.transform.localEulerAngles = new Vector3(45, 0, 0);
            TweenPosition.Begin(this.gameObject, 0.4f, new Vector3(-3, 39, -27));

            TweenScale.Begin(this.gameObject, 0.4f, new Vector3(30, 30, 30));
            MusicManager.PlaySE_Flag();

            isUse = true;
        }
        /// <summary>
        /// Only reports the result; the flag stays where it was dragged until a notification places
        /// or resets it.
        /// </summary>
        void Over(FingerMotionEvent gesture)
        {
            // With no stored gesture there is no drop position, so failure is reported with grid
            // -1.
            if (gesture == null)
            {
                notify(NormalEventArgs.GetInstance(NormalEventArgs.Action.Fail, index, -1));
                return;
            }
            GameObject grid = GetHitGrid(gesture.Position);
            // Unity's bool conversion is false for null or destroyed objects. Only a hit on a grid
            // cell reports OK, with its grid index and object.
            if ((bool)grid)
            {
                GridItemView item = grid.GetComponent<GridItemView>();

                notify(NormalEventArgs.GetInstance(NormalEventArgs.Action.OK, index, item.gridIndex, grid));
            }
            else
            {
                notify(NormalEventArgs.GetInstance(NormalEventArgs.Action.Fail, index, -1));
            }
        }

        Vector3 Camer3DToCamera2DPos(GameObject gb)
        {
            // Maps an object in the 3D scene into the 2D camera's world by passing through screen
            // coordinates.
            Vector3 p3 = camera3d.WorldToScreenPoint(gb.transform.position);
            return camera2d.ScreenToWorldPoint(p3);
        }

        GameObject GetHitGrid(Vector3 pos)
        {
            Ray ray = camera3d.ScreenPointToRay(
                      pos);
            RaycastHit hit = new RaycastHit();
            if (Physics.Raycast(ray, out hit))
            {
                // Only colliders on an object named exactly "GridItem" count; if the first hit is
                // any other object, the result is null.
                if (hit.collider.gameObject.name == "GridItem")
                {
                    return hit.collider.gameObject;
                }
            }
            return null;

        }

        void OnFingerMove(FingerMotionEvent move)
        {
            notify(OnFingerMoveEvent.GetInstance(move));
        }

        public override void OnNotification(object sender, EventArgs e)
        {
            // Uses is rather than an exact type match, so subclasses of the model are accepted
            // too.
            if (sender is LeagueBattleModel)
            {
                string state = e.ToString();
                if (state == MVEventArgs.Action.FightState.ToString())
                {
                    LeagueBattleModel lModel = (LeagueBattleModel)sender;
                    LeagueBattleGetFightStatePacketRes res = lModel.GetFightState();
                    LeagueBattleControl ctrl = (LeagueBattleControl)BaseApp.GetControl(gameObject);
                    // Applies every flag in the state; UpdateView ignores entries that belong to
                    // other flags.
                    if (res.flagDatas != null)
                        foreach (LeagueBattleFlagBcPacket item in res.flagDatas)
                        {
                            UpdateView(item);
                        }
                }
                else if (state == MVEventArgs.Action.Flag.ToString())
                {
                    LeagueBattleFlagBcPacket res = ((MVEventArgs)e).model[1] as LeagueBattleFlagBcPacket;
                    if (res.flagIndex == this.index)
                    {
                        UpdateView(res);
                    }
                }
                else if (state == MVEventArgs.Action.UnFlag.ToString())
                {
                    // The payload carries the flag index and then the grid index; only the flag
                    // index is used here.
                    int flagIndex = (int)((MVEventArgs)e).model[1];
                    int gridIndex = (int)((MVEventArgs)e).model[2];
                    if (flagIndex == this.index)
                    {
                        ResetPos();
                    }
                }
            }
        }
    }
}
