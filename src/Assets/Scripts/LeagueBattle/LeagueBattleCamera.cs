/*
 * Drives the league battle map camera. Initialize copies its transform onto a UI camera and works
 * out how far it may pan. Finger drags are forwarded as notifications, and MoveCamera applies an
 * updated drag by sliding the camera within that range and moving the UI camera with it.
 * Initialize must run before MoveCamera, which reads cameraRange and cameraZAdjust.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CellularChessBoard.Algorithm;
using Object = UnityEngine.Object;
using List = System.Collections.ArrayList;
using Script.LeagueBattle.Model;

namespace Assets.Scripts.LeagueBattle
{
    public class LeagueBattleCamera : BaseComponet
    {
        private const float CAMERA_ZOOM_IN_X =  73;
        private const float CAMERA_ZOOM_IN_Y = 500;
        private const float CAMERA_ZOOM_IN_Z = -400;

        public const float zoomTime = 0.6f;

        private Camera mapCamera;
        public Camera uiCamera;

        private MissionMapItem mapItem;

        /// <summary>
        /// Horizontal distance on the y = 0 plane from the camera to the point its pitch aims at,
        /// used to shift the allowed z range.
        /// </summary>
        private float cameraZAdjust;
        private Vector3 cameraRange;
        public void Initialize(int width, int height)
        {
            mapCamera = GetComponent<Camera>();
            // The UI camera copies the map camera's transform, with a fixed +5000 x offset, and
            // field of view, so both render with the same projection.
            uiCamera.transform.localPosition = mapCamera.transform.localPosition + new Vector3(5000, 0, 0);
            uiCamera.transform.localRotation = mapCamera.transform.localRotation;
            uiCamera.transform.localScale = mapCamera.transform.localScale;
            uiCamera.fieldOfView = mapCamera.fieldOfView;


            // The pan range is half of the size beyond 1136 by 640, using integer division. For
            // example, width 2136 and height 1640 give limits of 500 on both axes.
            int w = (width - 1136) / 2;
            int h = (height - 640) / 2;
            cameraZAdjust = GetZadjust();
            cameraRange = new Vector3(w, 0, h);
        }

        public float GetZadjust()
        {
            // The result is height divided by the tangent of the pitch, converted from degrees.
            // For example, y = 500 at a 45 degree pitch gives 500.
            float x = this.transform.localPosition.y;
            float a = this.transform.localEulerAngles.x;
            return x / Mathf.Tan((float)Math.PI / 180 * a);
        }

        // Use this for initialization
        void Start()
        {
            // Points the detector's messages at this object, where OnFingerMove handles them.
            GetComponent<FingerMotionDetector>().MessageTarget = gameObject;

            addNotify(BaseApp.GetControl(gameObject).OnNotification);
        }

        void OnFingerMove(FingerMotionEvent move)
        {
            // The drag is not applied here; it is wrapped in an event and sent to the registered
            // notification handler.
            notify(Assets.Scripts.LeagueBattle.Event.OnFingerMoveEvent.GetInstance(move));
        }


        public void MoveCamera(FingerMotionEvent move)
        {
            // Only the Updated phase moves the camera; other phases are ignored.
            if(move.Phase == FingerMotionPhase.Updated)
            {
                Vector3 oldpos = new Vector3(0, 0, 0);
                // Screen x maps to world x and screen y to world z; the delta is subtracted so the
                // map follows the finger.
                oldpos.x += move.Finger.DeltaPosition.x;
                oldpos.z += move.Finger.DeltaPosition.y;

                oldpos = transform.localPosition - oldpos;
                oldpos.x = Mathf.Clamp(oldpos.x, -cameraRange.x, cameraRange.x);
                // The z limits are shifted by cameraZAdjust. With a range of 500 and an adjust of
                // 500, z stays within -1000 to 0.
                oldpos.z = Mathf.Clamp(oldpos.z, -cameraRange.z - cameraZAdjust, cameraRange.z - cameraZAdjust);
                transform.localPosition = oldpos;
                // The UI camera keeps the +5000 x offset set in Initialize.
                uiCamera.transform.localPosition = new Vector3(transform.localPosition.x + 5000, transform.localPosition.y, transform.localPosition.z);
            }
        }
    }
}
