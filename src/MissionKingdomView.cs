/*
 * Shows the kingdom list page. OnStart preloads the maps of every kingdom whose mapAssetID is not
 * "-1" into the kingdom map pool, then sets the page to Kingdom and fills the scroll list. The
 * list's ready callback scrolls to the kingdom passed in and asks MissionUnlockManager to show
 * that kingdom's message. New-country effects are routed back to the matching item, and the
 * prev/next buttons page through the list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MissionKingdomView : View
{
    [SerializeField]
    private TeldatiaWrapContent kingdoms;
    public Transform KingdomMapPool;

    protected override IEnumerator OnStart(object param)
    {
        // Kingdoms whose mapAssetID is "-1" are left out, so no map asset is preloaded for them.
        List<string> kingdomAssetIds = dataModule.missionService.GetKingdomDataList().Where(x => x.mapAssetID != "-1").Select(x => x.mapAssetID).ToList();
        yield return StartCoroutine(MissionCountryView.Inst.MissionPreloadManager.KingdomMapPool.PreloadAsset(kingdomAssetIds));

        MissionCountryView.Page = MissionCountryView.MissionPage.Kingdom;
        SetupKingdomView(param);
        yield return null;
    }

    private void SetupKingdomView(object param)
    {
        //只列出國度
        List<KingdomData> kingdomDatas = dataModule.missionService.GetKingdomDataList();
        int assignIndex = 0;
        for (int i = 0; i < kingdomDatas.Count; i++)
        {
            // A non-null param is unboxed as a long kingdom id. If the third entry matches,
            // assignIndex becomes 2. If nothing matches, it stays 0 and the first kingdom is
            // shown.
            if ((param != null) && ((long)param == kingdomDatas[i].id))
            {
                assignIndex = i;
                break;
            }
        }


        // The callback scrolls to assignIndex and then requests the unlock message for that
        // kingdom's id, with ShowNewCountryEffect as the handler.
        kingdoms.SetScrollList(typeof(KindomObject).Name, kingdomDatas, 1, () =>
        {
            kingdoms.MoveAt(assignIndex);
            MissionUnlockManager.ShowKingdomMessage(kingdomDatas[assignIndex].id, ShowNewCountryEffect);
        });

        // Every item in the list refreshes its map, because a reused item may still show an older
        // state.
        List<KindomObject> items = kingdoms.GetItemList().Select(x => (KindomObject)x).ToList();
        foreach (KindomObject item in items)
        {
            item.ResetModel();
        }
    }

    /// <summary>
    /// 顯示新解鎖國家特效
    /// </summary>
    private void ShowNewCountryEffect(long kningdomId, List<long> newCountryIds)
    {
        if (newCountryIds == null)
            return;

        // Only items whose KingdomData id equals kningdomId get the effect. Items without data are
        // skipped.
        List<KindomObject> items = kingdoms.GetItemList().Select(x => (KindomObject)x).ToList();
        foreach (KindomObject item in items)
        {
            if (item.KingdomData == null)
                continue;
            if (!item.KingdomData.id.Equals(kningdomId))
                continue;

            item.ShowNewCountryEffect(newCountryIds);
        }
    }

    public void OnCountryClick(CountryData countryData)
    {
        OpenHome(countryData);
    }

    public void OnPrevClick()
    {
        kingdoms.Prev();
    }

    public void OnNextClick()
    {
        kingdoms.Next();
    }
}
