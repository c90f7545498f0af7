/*
 * Manages pop-up views drawn in front of the current NGUI screen, keeping them all in one static
 * list shared by every instance. Open and OpenWithoutFixPos register the view, give its UIPanel a
 * depth above other views of its priority band, reparent it and lift it out of a soft-clipping
 * parent panel; Open also nudges the front content back on screen. OnConfirm, OnClose and
 * OnDestroy remove the view again, and the list drops to null once empty. GetFrontView loads a
 * prefab named after the component type and instantiates it asynchronously.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FrontView : MonoBehaviour
{
    /// <summary>
    /// Values are base panel depths; DepthTop's -1 is never used as a depth itself, as topDepth
    /// places such views above the highest depth of the other bands.
    /// </summary>
    public enum Priority
    {
        Depth500 = 500,  // 系統階層

        Depth2000 = 2000,  // 遊戲階層

        DepthTop = -1  // 位於最上層，在所有的Priority中都是獨佔性的，只有自己存在時才會出現
    }

    [SerializeField]
    [TooltipAttribute("前方畫面不包含Mask的父物件")]
    protected GameObject frontView;
    [SerializeField]
    protected FrontView.Priority priority = Priority.Depth500;

    /// <summary>
    /// Depth gap between stacked views of one band.
    /// </summary>
    private const int ADD_DEPTH = 20;

    private static List<FrontView> frontViewList;
    /// <summary>
    /// Each read calls RemoveNullOrMissing, rebuilds the list without duplicate entries in
    /// first-seen order and stores it back; it returns null while no view is registered. Direct
    /// uses of the frontViewList field skip this clean-up.
    /// </summary>
    private static List<FrontView> FrontViewList
    {
        get
        {
            if (frontViewList == null)
            {
                return null;
            }
            frontViewList.RemoveNullOrMissing();
            List<FrontView> list = new List<FrontView>();
            foreach(FrontView fv in frontViewList)
            {
                if (list.Contains(fv))
                {
                    continue;
                }
                list.Add(fv);
            }
            frontViewList = list;
            return frontViewList;
        }
    }
    protected UIPanel panel;

    void OnEnable()
    {
    }

    protected void OnConfirm()
    {
        this.RemoveFromList();
        this.gameObject.SetActive(false);
    }

    public virtual void OnClose()
    {
        this.RemoveFromList();
        this.gameObject.SetActive(false);
    }

    public virtual void OnDestroy()
    {
        this.RemoveFromList();
    }

    private void RemoveFromList()
    {
        if (frontViewList == null)
        {
            return;
        }
        if (!frontViewList.Contains(this))
        {
            return;
        }
        frontViewList.Remove(this);
        // Removing the last view resets the field to null, which FrontViewList, topDepth and
        // FrontViewAmount treat as no views.
        if (frontViewList.Count <= 0)
        {
            frontViewList = null;
        }
    }

    protected void Open(Transform parent = null, Vector3? localPosition = null)
    {
        if (frontViewList == null)
        {
            frontViewList = new List<FrontView>();
        }
        // The view is added before topDepth is read, so it already counts in the DepthTop tally,
        // while the x != this check keeps it out of its own band's maximum.
        frontViewList.Add(this);

        if(panel == null)
        {
            panel = GetComponent<UIPanel>();
        }
        panel.depth = topDepth;
        panel.enabled = false;

        gameObject.SetActive(true);
        this.SetParent(parent, localPosition);

        UIPanel parentPanel;
        if (parent == null)
        {
            parentPanel = NGUITools.FindInParents<UIPanel>(gameObject);
        }
        else
        {
            parentPanel = NGUITools.FindInParents<UIPanel>(parent.gameObject);
        }

        // Under a soft-clipping panel the view is moved up to that panel's parent, so it no longer
        // sits beneath the clipping panel.
        if (parentPanel.clipping == UIDrawCall.Clipping.SoftClip)
        {
            transform.parent = parentPanel.transform.parent;
        }

        panel.enabled = true;

        if (frontView == null)
        {
            return;
        }

        Camera cam = Camera.main;
        Bounds bounds = NGUIMath.CalculateAbsoluteWidgetBounds(frontView.transform);
        Vector3 minPos = cam.WorldToScreenPoint(bounds.min);
        Vector3 maxPos = cam.WorldToScreenPoint(bounds.max);
        
        float extra = 10f;
        Vector3 localPos = frontView.transform.localPosition;
        // Each axis is corrected on one side only, pushing the bounds inside by 10 extra. Example:
        // minPos.x = -30 moves localPos.x right by 40; maxPos.x 1930 on a 1920-wide screen moves
        // it left by 20.
        if (minPos.x < 0f)
        {
            localPos.x += -minPos.x + extra;
        }
        else if (maxPos.x > Screen.width)
        {
            localPos.x -= maxPos.x - Screen.width + extra;
        }

        if (minPos.y < 0f)
        {
            localPos.y += -minPos.y + extra;
        }
        else if (maxPos.y > Screen.height)
        {
            localPos.y -= maxPos.y - Screen.height + extra;
        }
        frontView.transform.localPosition = localPos;
    }

    /// <summary>
    /// 用來控制Minimap 浮出視窗的大小的
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="localPosition"></param>
    protected void OpenWithoutFixPos(Transform parent = null, Vector3? localPosition = null)
    {
        if (frontViewList == null)
        {
            frontViewList = new List<FrontView>();
        }
        frontViewList.Add(this);

        if (panel == null)
        {
            panel = GetComponent<UIPanel>();
        }
        panel.depth = topDepth;
        panel.enabled = false;

        gameObject.SetActive(true);
        this.SetParent(parent, localPosition);

        UIPanel parentPanel;
        if (parent == null)
        {
            parentPanel = NGUITools.FindInParents<UIPanel>(gameObject);
        }
        else
        {
            parentPanel = NGUITools.FindInParents<UIPanel>(parent.gameObject);
        }

        if (parentPanel.clipping == UIDrawCall.Clipping.SoftClip)
        {
            transform.parent = parentPanel.transform.parent;
        }

        panel.enabled = true;
    }

    protected void SetParent(Transform parent, Vector3? localPosition = null)
    {
        if (parent == null)
        {
            // Without a parent, the view moves under the current view only while inactive in the
            // hierarchy; an active view keeps its parent, and localPosition is ignored.
            if (!transform.gameObject.activeInHierarchy)
            {
                CreateUtils.SetParent(transform, ViewManager.Inst.CurrentView.transform, Vector3.zero);
            }

            return;
        }

        CreateUtils.SetParent(transform, parent, Vector3.zero);

        if (frontView == null)
        {
            return;
        }
        // localPosition applies to the front content child, not to this object, which was placed
        // with Vector3.zero; null means the origin.
        frontView.transform.localPosition = (localPosition == null ? Vector3.zero : localPosition.Value);
    }

    protected static void GetFrontView<T>(Action<T> resFunc) where T : Component
    {
        TeldatiaDebug.Log
        (
            "FrontView.GetFrontView<T>()：" + 
            "T = typeof(" + typeof(T).ToString() + ")！"
        );
        // The routine runs on ViewManager.Inst; resFunc is called from the load callback, with
        // null when no prefab came back.
        ViewManager.Inst.StartCoroutine(GetFrontViewRoutine<T>(resFunc));
    }

    protected static IEnumerator GetFrontViewRoutine<T>(Action<T> resFunc) where T : Component
    {
        IEnumerator enumerator = TeldatiaModuleManager.assetModule.LoadAsset
        (
            typeof(T).Name,
            (prefab) =>
            {
                if (prefab == null)
                {
                    resFunc(null);
                    return;
                }
                Transform parent = null;
                // Types are compared by Name; a LoadingAnimation goes under the scene's UIRoot,
                // every other type under the current view.
                if (typeof(T).Name.Equals(typeof(LoadingAnimation).Name))
                {
                    parent = UnityEngine.Object.FindObjectOfType<UIRoot>().transform;
                }
                else
                {
                    parent = ViewManager.Inst.CurrentView.transform;
                }
                T comp = CreateUtils.CreateByPrefab<T>(prefab, parent, true);
                resFunc(comp);
            }
        );
        return enumerator;
    }

    protected int topDepth
    {
        get
        {
            if(FrontViewList == null)
            {
                return 0;
            }

            if(priority == Priority.DepthTop)
            {
                // Example: Depth500 views at 520 and 540 give 560 (the larger of 500+40 and
                // 540+20), no Depth2000 views give 0, so a lone DepthTop view gets 560 + 1 × 20 =
                // 580.
                int max = 0;
                Array priorities = Enum.GetValues(typeof(Priority));
                foreach (Priority p in priorities)
                {
                    if (p == Priority.DepthTop)
                    {
                        continue;
                    }
                    max = Mathf.Max(max, GetTopDepthByPriority(p));
                }
                return max + (FrontView.FrontViewList.Where(x => x.priority == priority).ToList().Count * ADD_DEPTH);
            }

            // Only active views of the same band other than this one count. Example: Depth2000
            // peers at 2000 and 2020 give 2040; with no peers the base value 2000 is used.
            IEnumerable<FrontView> viewEnum = FrontViewList
                .Where
                (
                    x => x.gameObject.activeSelf &&
                         x != this &&
                         x.priority == priority
                );
            if (viewEnum.Count() == 0)
            {
                return (int)priority;
            }
            int maxDepth = viewEnum.Max(x => x.GetComponent<UIPanel>().depth);
            return Mathf.Max(maxDepth, (int)this.priority) + ADD_DEPTH;
        }
    }

    /// <summary>
    /// 取得指定Priority的最高Depth
    /// </summary>
    /// <param name="_priority"></param>
    /// <returns></returns>
    public static int GetTopDepthByPriority(Priority _priority)
    {
        if(FrontViewList == null)
        {
            return 0;
        }

        List<FrontView> viewList = FrontView.FrontViewList
            .Where
            (
                x => x.priority == _priority
            )
            .ToList();

        if(viewList == null || viewList.Count <= 0)
        {
            return 0;
        }
        // Counts every listed view of that priority, active or not, and never returns less than
        // ADD_DEPTH above the highest real depth. Example: three Depth2000 views give 2060.
        int maxDepth = viewList.Max(x => x.GetComponent<UIPanel>().depth);
        return Mathf.Max((int)_priority + (viewList.Count * ADD_DEPTH), maxDepth + ADD_DEPTH);
    }

    public static int FrontViewAmount
    {
        get
        {
            // Counts every registered view, active or not, after the getter's clean-up.
            return FrontViewList == null ? 0 : FrontViewList.Count;
        }
    }

    public Vector2 GetSize()
    {
        GameObject go = frontView;
        if (go == null)
        {
            go = base.gameObject;
        }
        // Measures the front content, or the whole object when frontView is unset, with the camera
        // NGUI finds for this object's layer; sizes are rounded screen pixels.
        Camera cam = NGUITools.FindCameraForLayer(base.gameObject.layer);
        Bounds bounds = NGUIMath.CalculateAbsoluteWidgetBounds(go.transform);
        Vector3 minPos = cam.WorldToScreenPoint(bounds.min);
        Vector3 maxPos = cam.WorldToScreenPoint(bounds.max);

        // 畫面的RealSize，不過通常跑誤差是0.044之類
        float w = (float)Math.Round(maxPos.x - minPos.x);
        float h = (float)Math.Round(maxPos.y - minPos.y);
        TeldatiaDebug.Log("視窗寬度=" + w + "，視窗高度=" + h);
        return new Vector2(w, h);
    }
}
