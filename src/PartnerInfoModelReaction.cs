/*
 * Lets the player spin a partner model by dragging horizontally and play a random action by
 * tapping it. Start makes sure the model has a trigger BoxCollider and a gravity-free Rigidbody so
 * Unity's mouse events reach it. A press counts only when SetCamera has supplied a camera and a
 * ray from it hits the model. Update then rotates around Y by the horizontal mouse offset, and a
 * release without movement plays one of four animations.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Battle.Model;
using UnityEngine;

public class PartnerInfoModelReaction : MonoBehaviour
{
    private Animator animator;
    private bool isPress;
    private bool hasRotate;
    private float baseMouseX;
    private Camera rayCamera;
    private Vector3 modelCurrentRot = Vector3.zero;
    /// <summary>
    /// Filled in Start with four animation state names; PlayAnimation picks from this list.
    /// </summary>
    private List<string> animatorActionNames = new List<string>();

    void Start()
    {
        BoxCollider boxCollider = GetComponent<BoxCollider>();
        if (boxCollider == null)
        {
            boxCollider = gameObject.AddComponent<BoxCollider>();
        }
        // A box centered one unit up with height 2 spans local Y from 0 to 2, roughly covering a
        // standing model.
        boxCollider.center = new Vector3(0f, 1f, 0f);
        boxCollider.size = new Vector3(1f, 2f, 1f);
        boxCollider.isTrigger = true;

        Rigidbody rigid = GetComponent<Rigidbody>();
        if(rigid == null)
        {
            rigid = gameObject.AddComponent<Rigidbody>();
        }
        // The Rigidbody is there for the mouse events, so gravity is turned off to keep the model
        // in place.
        rigid.useGravity = false;

        animator = GetComponent<Animator>();
        animatorActionNames.Add(AnimStateName.Victory.ToString());
        animatorActionNames.Add(AnimStateName.MainSkill_01.ToString());
        animatorActionNames.Add(AnimStateName.Run.ToString());
        animatorActionNames.Add(AnimStateName.Down.ToString());
    }

    // Update is called once per frame
    void Update()
    {
        if (isPress)
        {
            float mouseNewX = Input.mousePosition.x;

            // Rotation is measured from the press, one degree per pixel: dragging 30 pixels right
            // from the press point turns the model by -30 degrees around Y.
            Vector3 objNewRot = new Vector3(modelCurrentRot.x, modelCurrentRot.y + (baseMouseX - mouseNewX), modelCurrentRot.z);

            // Any horizontal movement marks the press as a drag, so releasing it will not play an
            // animation.
            if ((baseMouseX - mouseNewX) != 0)
            {
                hasRotate = true;
            }

            transform.eulerAngles = objNewRot;
        }
    }

    public void SetCamera(Camera cam_)
    {
        rayCamera = cam_;
    }

    public void SwitchCollider(bool isOpenCollider_)
    {
        GetComponent<Collider>().enabled = isOpenCollider_;
    }

    void OnMouseDown()
    {
        // Without a camera set through SetCamera, presses are ignored.
        if (rayCamera == null)
        {
            return;
        }
        Ray ray = rayCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit getHit;
        // Casts only against this model's own collider, up to 150 units from the camera.
        if (GetComponent<Collider>().Raycast(ray, out getHit, 150f))
        {
            isPress = true;
            modelCurrentRot = transform.eulerAngles;
            baseMouseX = Input.mousePosition.x;
        }
    }

    void OnMouseUp()
    {
        // Plays only for a press that began on the model and never moved; both flags reset on
        // every release.
        if (isPress && !hasRotate)
        {
            PlayAnimation();
        }
        hasRotate = false;
        isPress = false;
    }

    private void PlayAnimation()
    {
        // The integer Random.Range excludes its upper bound, so the index runs from 0 to Count-1.
        string actionAnimName = animatorActionNames[UnityEngine.Random.Range(0, animatorActionNames.Count)];
        animator.Play(actionAnimName);
    }
}
