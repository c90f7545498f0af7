/*
 * Rotates the object about its local Y axis while the user drags horizontally, then keeps it
 * turning after release. While pressed, Update turns it by the negated mouse X change since the
 * last frame and records a direction and an extra speed. After release, each frame adds both
 * values to the Y angle.
 */
using UnityEngine;


public class PartnerRotationController : MonoBehaviour
{
    private float additionalSpeed;
    private bool isPressed;
    private float prevTouchPosX;
    /// <summary>
    /// Starts at -1, so the object turns 1 degree per frame before any drag.
    /// </summary>
    private float rotateSpeed = -1;
    private Vector3 partnerPos;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (isPressed) {
            float deltaDisTouch = Input.mousePosition.x - (prevTouchPosX);
            prevTouchPosX = Input.mousePosition.x;

            if (deltaDisTouch != 0)
            {
                rotateSpeed = 1;
                // Example: a delta of 6 gives rotateSpeed -1 and additionalSpeed -3, and a delta
                // of -6 gives 1 and 3, so the spin after release keeps the drag's direction.
                additionalSpeed = Mathf.Abs(deltaDisTouch / 2);

                if (deltaDisTouch > 0)
                {
                    rotateSpeed *= -1;
                    additionalSpeed *= -1;
                }
            }
            else
            {
                rotateSpeed = 0;
                additionalSpeed = 0;
            }

            // Moves under one pixel still update the speeds but do not rotate the object.
            if (Mathf.Abs(deltaDisTouch) < 1) return;

            partnerPos = transform.localEulerAngles;

            transform.localEulerAngles = new Vector3(partnerPos.x, partnerPos.y - deltaDisTouch, partnerPos.z);
        }
        else {
            partnerPos = transform.localEulerAngles;
            transform.localEulerAngles = new Vector3(partnerPos.x, partnerPos.y + rotateSpeed + additionalSpeed, partnerPos.z);

            // The extra speed shrinks by 0.5 per frame: -3 becomes -2.5, -2, and so on down to
            // -0.5, then 0. After that only the ±1 spin remains.
            if (Mathf.Abs(additionalSpeed) > (0.5f))
            {
                if (additionalSpeed < 0)
                {
                    additionalSpeed += 0.5f;
                }
                else
                {
                    additionalSpeed -= 0.5f;
                }
            }
            else
            {
                additionalSpeed = 0;
            }
        }
    }

    void OnMouseDown(){
        isPressed = true;
        prevTouchPosX = Input.mousePosition.x;
    }

    void OnMouseUp() {
        isPressed = false;
        prevTouchPosX = 0;
    }
}
