/*
 * Shows a small count or text badge that can optionally animate, and creates it on demand from a
 * loaded prefab. CheckAndSetupRemindObject shows, creates or hides the badge and returns the
 * instance through a callback, so the caller should keep it and pass it back on later calls.
 */
using System;
using UnityEngine;

public class RemindObject : MonoBehaviour
{
    [SerializeField]
    private UILabel countText;
    [SerializeField]
    private TweenAlpha tweenAlpha;
    [SerializeField]
    private TweenScale tweenScale;

    public void ShowRemind(int count, bool isDynamic)
    {
        // A zero or negative count hides the badge instead of showing "0".
        if(count <= 0)
        {
            Close();
            return;
        }

        ShowRemind(count.ToString(), isDynamic);
    }

    public void ShowRemind(string text, bool isDynamic)
    {
        // Switching the object off and on again re-enables it even if it was already visible.
        gameObject.SetActive(false);
        countText.text = text;
        gameObject.SetActive(true);

        SetDynamic(isDynamic);
    }

    private void SetDynamic(bool isDynamic)
    {
        // Both tweens restart from their beginning. They play only in dynamic mode; otherwise they
        // stay in their start state.
        tweenAlpha.ResetToBeginning();
        tweenScale.ResetToBeginning();
        tweenAlpha.enabled = tweenScale.enabled = isDynamic;
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public static void CheckAndSetupRemindObject(RemindObject remindObject, bool isShow, string text, bool isDynamic, Transform parent, Vector3 localPocition, Action<RemindObject> endFunc)
    {
        Action<RemindObject> finish = (remind) =>
            {
                if(endFunc != null)
                {
                    endFunc(remind);
                }
            };

        if (isShow)
        {
            if (remindObject == null)
            {
                // The prefab loads asynchronously, so endFunc runs later. If loading fails,
                // endFunc is never called.
                ViewManager.Inst.StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset<GameObject>("RemindObject", delegate(GameObject prefab)
                    {
                        if (prefab == null)
                        {
                            return;
                        }

                        RemindObject remindObj = CreateUtils.CreateByPrefab(prefab, parent, localPocition, true).GetComponent<RemindObject>();
                        remindObj.ShowRemind(text, isDynamic);

                        finish(remindObj);
                    }));
            }
            else
            {
                remindObject.ShowRemind(text, isDynamic);
                finish(remindObject);
            }
        }
        else if(remindObject != null)
        {
            remindObject.Close();
            finish(remindObject);
        }
    }
}
