/*
 * Plays a league level-up view for a fixed time. OpenByResources reuses the live instance, or gets
 * one through FrontView.GetFrontView, and opens it under the given parent. After 1.3 seconds the
 * callback runs once. After another 0.5 seconds the object destroys itself, and OnDestroy clears
 * inst so the next call gets a new instance.
 */
using System.Collections;
using UnityEngine;
using System;

public class LeagueLevelUPAnim : FrontView
{
    private static LeagueLevelUPAnim inst;
    private System.Action showNextAction;

    private void Awake()
    {
        inst = this;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        inst = null;
    }

    public static void OpenByResources(GameObject parent, System.Action nextAction)
    {
        if (inst == null)
        {
            FrontView.GetFrontView<LeagueLevelUPAnim>(messageWin =>
            {
                messageWin.OpenByScene(parent, nextAction);
            });
        }
        else
        {
            inst.OpenByScene(parent, nextAction);
        }

    }

    protected void OpenByScene(GameObject parent, System.Action nextAction)
    {
        // A second open before the first callback runs replaces the stored action, so only the
        // latest one runs at 1.3 seconds.
        showNextAction = nextAction;
        base.Open(parent.transform, Vector3.zero);
        StartCoroutine(WaitNextActionAndClose());
    }

    private IEnumerator WaitNextActionAndClose()
    {
        yield return new WaitForSeconds(1.3f);
        if (showNextAction != null)
        {
            showNextAction();
            showNextAction = null;
        }
        yield return new WaitForSeconds(0.5f);
        Destroy(this.gameObject);
    }
}
