/*
 * Moves the talent tree camera across its local x and y by one-finger drags and along its local z
 * by pinches, each held within fixed bounds. SetGesture points the shared finger gesture module at
 * this camera and makes this GameObject the target of its motion and pinch messages.
 * ReleaseGesture hands both targets back to the module's own GameObject. Both handlers do nothing
 * outside that window.
 */
using UnityEngine;

public class TalentTreeCamera : MonoBehaviour
{
    /// <summary>
    /// 是否可操作
    /// </summary>
    bool canMove = false;

    /// <summary>
    /// 回到預設座標
    /// </summary>
    public void ResetPosition()
    {
        // This default lies inside the drag bounds used in OnFingerMove (x 1800 to 2200, y 1600 to
        // 2400) and inside the pinch range for z (-200 to 450).
        transform.localPosition = new Vector3(2000, 1720, 300);
    }

    /// <summary>
    /// 設定手勢接收
    /// </summary>
    public void SetGesture()
    {
        TeldatiaModuleManager.fingerGesturesModule.Set3DCamera(gameObject.GetComponent<Camera>());
        TeldatiaModuleManager.fingerGesturesModule.fingerMotionDetector.MessageTarget = gameObject;
        TeldatiaModuleManager.fingerGesturesModule.pinchRecognizer.EventMessageTarget = gameObject;
        canMove = true;
    }

    /// <summary>
    /// 鬆掉手勢接收
    /// </summary>
    public void ReleaseGesture()
    {
        TeldatiaModuleManager.fingerGesturesModule.Set3DCamera(null);
        TeldatiaModuleManager.fingerGesturesModule.fingerMotionDetector.MessageTarget = TeldatiaModuleManager.fingerGesturesModule.gameObject;
        TeldatiaModuleManager.fingerGesturesModule.pinchRecognizer.EventMessageTarget = TeldatiaModuleManager.fingerGesturesModule.gameObject;
        canMove = false;
    }

    // 手指移動鏡頭
    void OnFingerMove(FingerMotionEvent move)
    {
        if (move.Phase == FingerMotionPhase.Updated)
        {
            if (!canMove) return;

            Vector3 newPositon = Vector3.zero;
            newPositon.x += move.Finger.DeltaPosition.x;
            newPositon.y += move.Finger.DeltaPosition.y;

            // Subtracting the finger delta moves the view against the drag, so the content follows
            // the finger. For example, from (2000, 1720) a delta of (10, -5) gives (1990, 1725),
            // and each axis is then clamped while z stays as it is.
            newPositon = transform.localPosition - newPositon;
            newPositon.x = Mathf.Clamp(newPositon.x, 1800, 2200);
            newPositon.y = Mathf.Clamp(newPositon.y, 1600, 2400);

            transform.localPosition = newPositon;
        }
    }

    // 兩指縮放手勢動作
    void OnPinch(PinchGesture gesture)
    {
        if (gesture.Phase == ContinuousGesturePhase.Updated)
        {
            if (!canMove) return;
            var camera = gameObject.GetComponent<Camera>();
            if (camera == null) return;

            Ray ray1 = camera.ViewportPointToRay(new Vector3(500, 100, 0));
            Ray ray2 = camera.ViewportPointToRay(new Vector3(500, 0, 0));
            Ray ray3 = camera.ViewportPointToRay(new Vector3(0, 500, 0));
            Ray ray4 = camera.ViewportPointToRay(new Vector3(100, 500, 0));
            RaycastHit hit;


            Vector3 bf = transform.localPosition;
            // Each unit of pinch delta moves z by 6. A delta of 5 from 300 gives 330, and the
            // result is held within -200 to 450.
            bf.z += gesture.Delta * 6;
            bf.z = Mathf.Clamp(bf.z, -200.0f, 450.0f);
            transform.localPosition = bf;
        }
    }
}
