/*
 * Mission list view for one activity. OnStart has the base list view build the list from the
 * activity's missions, then sizes the panel clip to a reference widget and aligns the mission grid
 * with a reference transform. It then shows the activity's CG model. CGs are cached by model asset
 * name, so a revisit reactivates the cached object instead of loading again. OnDisable hides every
 * cached CG.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class MissionActivityListView: MissionListView
{
    [SerializeField]
    private Transform cgAnchor;

    private Dictionary<string, GameObject> cgDict;

    [SerializeField]
    private UIWidget missionListPanelSizeReference;
    [SerializeField]
    private UIPanel missionListPanel;

    [SerializeField]
    private Transform missionListWrapPositionReference;


    protected override IEnumerator OnStart(object param)
    {
        // The cast throws if the parameter is not an ActivityData.
        ActivityData activityData = (ActivityData)param;
        yield return ViewManager.Inst.StartCoroutine(base.OnStart(ExtActivityData.GetMissionDatas(activityData, true)));

        // The clip region is centred at the origin with the reference widget's width and height.
        this.missionListPanel.baseClipRegion = new Vector4(0,
                                                           0,
                                                           missionListPanelSizeReference.width,
                                                           missionListPanelSizeReference.height);

        this.missionGrid.transform.localPosition = this.missionGrid.transform.parent.parent.InverseTransformPoint(this.missionListWrapPositionReference.position);

        if(null == this.cgDict) this.cgDict = new Dictionary<string, GameObject>();

        if(this.cgDict.ContainsKey(activityData.nodeData.model))
        {
            this.cgDict[activityData.nodeData.model].SetActive(true);
        }
        else
        {
            // If the load gives a null prefab, nothing is cached, so the next visit tries the load
            // again.
            yield return this.StartCoroutine(
                TeldatiaModuleManager.assetModule.LoadAsset(
                    activityData.nodeData.model, prefab =>
                    {
                        if(null == prefab) return;
                        GameObject cg = CreateUtils.CreateByPrefab(prefab, this.cgAnchor, true);
                        cg.SetActive(true);

                        this.cgDict.Add(activityData.nodeData.model, cg);
                    }
                )
            );
        }
    }

    private void OnDisable()
    {
        if(null != this.cgDict)
        {
            foreach(KeyValuePair<string, GameObject> kvp in this.cgDict) kvp.Value.SetActive(false);
        }
    }
}
