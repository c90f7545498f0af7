/*
 * Binds one kingdom entry of a scrolling list to a kingdom map taken from a pool. SetItem accepts
 * only KingdomData, returns the map this item held before to the pool, takes the map for the
 * data's mapAssetID under this item's transform, and refreshes it. ResetModel and
 * ShowNewCountryEffect pass their calls on to that map and do nothing while no map is held.
 */
using System.Collections.Generic;
using UnityEngine;

public class KindomObject : TeldatiaWrapItem
{
    public KingdomData KingdomData { get; private set; }
    private MissionKingdomMap map;

    private void Initialize()
    {
        KingdomData = null;
    }

    protected override void SetItem(object _data)
    {
        // Null data leaves the current binding and map as they are. Data of another type is logged
        // and ignored the same way.
        if (_data == null)
            return;
        if (!(_data is KingdomData))
        {
            TeldatiaDebug.LogError("KindomObject.Show(): data 請傳入 KingdomData！");
            return;
        }

        Initialize();
        KingdomData = (KingdomData)_data;
        // The previous map goes back to the pool before another is taken, so a reused list cell
        // does not keep two pooled maps.
        if (map != null) MissionCountryView.Inst.MissionPreloadManager.KingdomMapPool.RecycleObject(map.transform);
        Transform mapTrans = MissionCountryView.Inst.MissionPreloadManager.KingdomMapPool.GetObject(KingdomData.mapAssetID, transform, Vector3.zero);
        if (mapTrans != null)
        {
            // A pooled object without a MissionKingdomMap component is only logged, and the cell
            // then shows the bare object.
            map = mapTrans.GetComponent<MissionKingdomMap>();
            if (map == null)
            {
                TeldatiaDebug.LogWarning("KindomObject.Show()：國度地圖「" + KingdomData.mapAssetID + "」沒有附上< " + typeof(MissionKingdomMap).Name + ".cs >腳本");
            }
            else
            {
                map.SetMissionCountryMap();
            }
        }
    }

    public void ResetModel()
    {
        if (map != null)
        {
            map.SetMissionCountryMap();
        }
    }

    /// <summary>
    /// 顯示新解鎖國家特效
    /// </summary>
    public void ShowNewCountryEffect(List<long> newCountryIds)
    {
        if (map == null)
            return;

        map.ShowNewCountryEffect(newCountryIds);
    }
}
