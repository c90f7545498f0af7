/*
 * Base list view that turns a List<MissionData> into one MainMissionObject row per mission under
 * an NGUI grid. It reuses existing rows, then lays out the grid and resets the scroll view.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 主線副線環狀節的單線畫面
/// </summary>
public class MissionListView : View
{
    /// <summary>UIScrollView</summary>
    [SerializeField]
    protected UIScrollView missionScrollView;

    /// <summary>掛主線任務的 UIGrid</summary>
    [SerializeField]
    protected UIGrid missionGrid;

    /// <summary>主線單個任務的 Prefab</summary>
    [SerializeField]
    protected GameObject missionObject;

    #region Override
    /// <summary>
    /// 這是個抽象層，只負責初始化內部腳本，需要額外的功能需在此掛上。
    /// </summary>
    /// <param name="param">傳入的初始化參數</param>
    /// <returns></returns>
    protected override IEnumerator OnStart(object param)
    {
        // Any other parameter, including null, is logged and leaves the list untouched.
        if (false == param is List<MissionData>)
        {
            TeldatiaDebug.LogWarning("MissionListView.OnStart(): 傳入的資料型態非List<MissionData>！");
            yield break;
        }

        // SetList has no yield before its last line, so the rows are built during this call even
        // though the coroutine is not awaited.
        StartCoroutine(SetList((List<MissionData>)param));
    }
    #endregion

    #region 內部功能
    /// <summary>
    /// 把任務清單的 Prefab 掛上 MissionData
    /// </summary>
    /// <param name="listData">MissionData 清單</param>
    /// <returns></returns>
    private IEnumerator SetList(List<MissionData> listData)
    {
        if (missionGrid == null || missionObject == null)
        {
            yield break;
        }

        //避免第一次進入時，grid還沒開啟
        if (!missionGrid.gameObject.activeSelf)
        {
            missionGrid.gameObject.SetActive(true);
        }

        // 有幾個節點
        int nowCount = missionGrid.gameObject.transform.childCount;
        // destory 掉多餘的
        if (nowCount > listData.Count)
        {
            // Extras are removed from the end, so the first listData.Count children keep their
            // rows.
            for (int i = nowCount; i > listData.Count; i--)
            {
                Transform more = missionGrid.gameObject.transform.GetChild(i - 1);
                Object.Destroy(more.gameObject);
            }
        }
        // add 不夠的
        else if (listData.Count > nowCount)
        {
            for (int i = nowCount; i < listData.Count; i++)
            {
                GameObject add = NGUITools.AddChild(missionGrid.gameObject, missionObject);
                // Clone names get their index in place of "(Clone)", so "X(Clone)" becomes "X3"
                // for the fourth row.
                add.name = add.name.Replace("(Clone)", i.ToString());
                add.SetActive(true);
            }
        }

        // Object.Destroy takes effect at the end of the frame, so removed children are still
        // counted here and this log also appears after a shrink. The loop below reads only the
        // first listData.Count children.
        if (listData.Count != missionGrid.gameObject.transform.childCount)
        {
            TeldatiaDebug.Log("UpdateTypeItem Count Error....list" + listData.Count + "childCount" + missionGrid.gameObject.transform.childCount);
        }
        
        for (int i = 0; i < listData.Count; i++)
        {
            Transform child = missionGrid.gameObject.transform.GetChild(i);

            MainMissionObject saveData = child.GetComponent<MainMissionObject>();
            // Rows from a prefab lacking MainMissionObject get the component added on first use.
            if (saveData == null)
            {
                saveData = child.gameObject.AddComponent<MainMissionObject>();
            }
            saveData.ShowMission(listData[i]);
        }

        // The grid is repositioned before the scroll view reset, so the reset sees the new layout.
        missionGrid.Reposition();
        missionScrollView.ResetPosition();
        yield return null;
    }
    #endregion
}
