/*
 * Drives the 3D mission-map camera together with a paired 2D camera that sits 5000 units to its
 * right in x. Zooming in is two tweens: a linear move to an overview spot above the item, then an
 * eased move to a close position, after which the view is notified. Zooming out reverses this,
 * clears the item, notifies the view, then pans both cameras together. Complete snaps straight to
 * the close position, Reset places both cameras over a grid, and Move tweens them there. While the
 * camera is not zoomed in and the main list is hidden, finger drags pan both cameras. Initialize
 * must run before SetCamreaEdgeColor because it caches the Camera.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class MissionCountryCamera : MonoBehaviour {
    /// <summary>
    /// Duration of the eased stage, used by both zoom-in and zoom-out.
    /// </summary>
    public const float zoomTime = 0.6f;

    const float CAMERA_ZOOM_IN_X = 73f;
    const float CAMERA_ZOOM_IN_Y = 500f;
    const float CAMERA_ZOOM_IN_Z = -400f;
    /// <summary>
    /// Z offset from the target for the overview position, which always sits at y 1000.
    /// </summary>
    const float cameraZAdjust = -842f;

    Camera mapCamera;
    MissionMapItem mapItem = null;
    /// <summary>
    /// True from the start of the close zoom stage until zoom-out finishes its first stage; while
    /// true, finger panning is blocked.
    /// </summary>
    bool isZoomIn = false;

    [SerializeField]
    Transform camera2D;

#region Initial

    public void Initialize() {
        mapItem = null;
        if (mapCamera == null) {
            mapCamera = GetComponent<Camera>();
        }
        isZoomIn = false;
    }

    public void SetCamreaEdgeColor(Color camreaEdgeColor)
    {
        mapCamera.backgroundColor = camreaEdgeColor;
    }
#endregion Initial

#region Zoom In/Out

    public void StartZoomIn(MissionMapItem _mapItem) {
        if (_mapItem == null) {
            return;
        }

        // Asking again for the item already targeted does nothing, so the zoom is not restarted.
        if (mapItem != null && mapItem == _mapItem) {
            return;
        }

        mapItem = _mapItem;
        // Stopping ZoomOut and killing this transform's tweens keeps two tweens from fighting over
        // localPosition.
        StopCoroutine("ZoomOut");
        HOTween.Kill(transform);
        StartCoroutine("ZoomIn");
    }

    IEnumerator ZoomIn() {
        float delay = 0.35f;
        HOTween.To(
            transform,
            delay,
            new TweenParms()
            .Prop("localPosition", new Vector3(
                mapItem.transform.localPosition.x + 200f,
                1000f,
                mapItem.transform.localPosition.z + cameraZAdjust))
            .Ease(EaseType.Linear)
            );

        yield return new WaitForSeconds(delay);

        // Set before the close stage starts, so panning is already blocked while the camera moves
        // in.
        isZoomIn = true;
        HOTween.To(
            transform,
            zoomTime,
            new TweenParms()
            .Prop("localPosition", GetCameraZoomPos(mapItem))
            .Ease(EaseType.EaseInQuart)
            );

        yield return new WaitForSeconds(zoomTime);

        MissionCountryView.Inst.ZoomInFinish(mapItem);
        yield return null;
    }

    /// <summary>
    /// Example: an unlocked item at (100, 0, 300) gives (173, 500, -100); a locked one is shifted
    /// 22 more in x, giving 195.
    /// </summary>
    Vector3 GetCameraZoomPos(MissionMapItem _mapItem) {
        Vector3 pos = Vector3.zero;
        bool isLock = ExtNodeData.IsLock(_mapItem.nodeData);
        pos = _mapItem.transform.localPosition + new Vector3(CAMERA_ZOOM_IN_X + (isLock ? 22 : 0), 0, 0);
        pos.y = CAMERA_ZOOM_IN_Y;
        pos.z = CAMERA_ZOOM_IN_Z + _mapItem.transform.localPosition.z;
        return pos;
    }

    /// <summary>
    /// ZoomOut reads mapItem, so a zoom-in or Complete must have set it first.
    /// </summary>
    public void StartZoomOut() {
        StopCoroutine("ZoomIn");
        StartCoroutine("ZoomOut");
    }

    void OnEnable() {
        TeldatiaModuleManager.fingerGesturesModule.Set3DCamera(this.gameObject.GetComponent<Camera>());

        TeldatiaModuleManager.fingerGesturesModule.fingerMotionDetector.MessageTarget = this.gameObject;
        TeldatiaModuleManager.fingerGesturesModule.pinchRecognizer.EventMessageTarget = this.gameObject;
    }

    void OnDisable() {
        if (TeldatiaModuleManager.fingerGesturesModule == null) {
            return;
        }
        TeldatiaModuleManager.fingerGesturesModule.fingerMotionDetector.MessageTarget = TeldatiaModuleManager.fingerGesturesModule.gameObject;
        TeldatiaModuleManager.fingerGesturesModule.pinchRecognizer.EventMessageTarget = TeldatiaModuleManager.fingerGesturesModule.gameObject;

        // HOTween.Kill with no target kills every running tween, not just this camera's.
        HOTween.Kill();
        StopCoroutine("ZoomIn");
        StopCoroutine("ZoomOut");
    }

    IEnumerator ZoomOut() {
        HOTween.To(
            transform,
            zoomTime,
            new TweenParms()
            .Prop("localPosition", new Vector3(
                mapItem.transform.localPosition.x + 200f,
                1000f,
                mapItem.transform.localPosition.z + cameraZAdjust))
            .Ease(EaseType.EaseInQuart)
            );

        yield return new WaitForSeconds(zoomTime);

        // The 2D camera is snapped into its offset place before both cameras pan together.
        camera2D.localPosition = transform.localPosition + Vector3.right * 5000f;

        // The item's position is copied before mapItem is cleared, because the final tweens still
        // need it.
        Vector3 cameraPos = mapItem.transform.localPosition;
        isZoomIn = false;
        mapItem = null;

        MissionCountryView.Inst.ZoomOutFinish();

        // The final overview uses an x offset of 170, against 200 in the zoom stages.
        HOTween.To(
            transform,
            0.35f,
            new TweenParms()
            .Prop("localPosition", new Vector3(
                cameraPos.x + 170f,
                1000f,
                cameraPos.z + cameraZAdjust))
            .Ease(EaseType.Linear)
            );

        HOTween.To(
            camera2D,
            0.35f,
            new TweenParms()
            .Prop("localPosition", new Vector3(
                cameraPos.x + 170f + 5000f, // 2D Camera Offset
                1000f,
                cameraPos.z + cameraZAdjust))
            .Ease(EaseType.Linear)
            );
    }

#endregion Zoom In/Out

    public void Complete(MissionMapItem _mapItem) {
        if (_mapItem == null) {
            return;
        }

        // For the item already shown, it only re-sends the zoom-in notification.
        if (mapItem != null && mapItem == _mapItem) {
            MissionCountryView.Inst.ZoomInFinish(mapItem);
            return;
        }

        mapItem = _mapItem;
        isZoomIn = true;

        // Jumps straight to the close position, with no tween.
        transform.localPosition = GetCameraZoomPos(mapItem);
        MissionCountryView.Inst.ZoomInFinish(mapItem);
    }

    public void Reset(Transform targetGrid) {
        isZoomIn = false;
        mapItem = null;

        // Example: a grid at (50, 0, 900) puts the camera at (220, 1000, 58) and the 2D camera at
        // (5220, 1000, 58).
        camera2D.localPosition = transform.localPosition = new Vector3(
                targetGrid.localPosition.x + 170f,
                1000f,
                targetGrid.localPosition.z + cameraZAdjust);

        camera2D.localPosition += Vector3.right * 5000f;
    }

    /// <summary>
    /// Must be run with StartCoroutine; the callback fires after 0.5 seconds, the same length as
    /// both tweens.
    /// </summary>
    public IEnumerator Move(Transform targetGrid, System.Action callBack = null) {
        isZoomIn = false;
        mapItem = null;

        HOTween.To(
            transform,
            0.5f,
            new TweenParms()
            .Prop("localPosition", new Vector3(
                targetGrid.localPosition.x + 170f,
                1000f,
                targetGrid.localPosition.z + cameraZAdjust))
            .Ease(EaseType.EaseInOutQuad)
            );

        HOTween.To(
            camera2D,
            0.5f,
            new TweenParms()
            .Prop("localPosition", new Vector3(
                targetGrid.localPosition.x + 170f + 5000f, // 2D Camera Offset
                1000f,
                targetGrid.localPosition.z + cameraZAdjust))
            .Ease(EaseType.EaseInOutQuad)
            );

        yield return new WaitForSeconds(0.5f);
        if (callBack != null) {
            callBack();
        }
    }

#region Move

    void OnFingerMove(FingerMotionEvent move) {
        if (move.Phase == FingerMotionPhase.Updated) {
            if (isZoomIn || MissionCountryView.Inst.isShowMainList) {
                return;
            }

            // Drag x maps to world x and drag y to z. The delta is subtracted, so the map follows
            // the finger.
            Vector3 pos = Vector3.zero;
            pos.x += move.Finger.DeltaPosition.x;
            pos.z += move.Finger.DeltaPosition.y;
            pos = this.transform.localPosition - pos;
            // X is clamped to ±CameraRange.x, while z is clamped between CameraRange.z and
            // CameraRange.y.
            pos.x = Mathf.Clamp(pos.x, -MissionCountryView.Inst.CameraRange.x, MissionCountryView.Inst.CameraRange.x);
            pos.z = Mathf.Clamp(pos.z, MissionCountryView.Inst.CameraRange.z, MissionCountryView.Inst.CameraRange.y);

            transform.localPosition = camera2D.localPosition = pos;
            camera2D.localPosition += Vector3.right * 5000f;
        }
    }

#endregion Move
}
