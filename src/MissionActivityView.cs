/*
 * Activity selection view. Initialize publishes the instance through Inst, fetches the country
 * packet for each activity's country one after another, then plays the map BGM. OnStart shows the
 * Live2D character, replays an expression on each touch, and fills the wrap list with
 * ActivityObject cells for every activity. Back returns to the mission system view, and OnDestroy
 * clears Inst. LastActivityData is a static slot that ActivityObject fills when it opens a mission
 * list.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public class MissionActivityView: View
{
    [SerializeField]
    private TeldatiaWrapContent activityList;
    [SerializeField]
    private StoryCharLive2D activityLive2d;

    public static ActivityData LastActivityData;

    public static MissionActivityView Inst
    {
        get;
        private set;
    }

    private Live2dActData ActivityLive2dSetup
    {
        get
        {
            // The source data is loaded and searched on every read, that is on each touch;
            // FirstOrDefault yields null when no entry has that id.
            return TeldatiaModuleManager.dataModule.LoadSourceData<Live2dActData>().FirstOrDefault(x => x.id == 1100001);
        }
    }

    public override IEnumerator Initialize(object param)
    {
        yield return ViewManager.Inst.StartCoroutine(base.Initialize(param));;

        Inst = this;

        List<ActivityData> activityDataList = TeldatiaModuleManager.dataModule.missionService.GetActivityDataList();

        foreach(ActivityData activityData in activityDataList)
        {
            long countryId = activityData.nodeData.belong.id;
            // Each fetch completes before the next starts, so the BGM starts only after all
            // countries are loaded.
            yield return this.StartCoroutine(TeldatiaModuleManager.dataModule.missionService.GetCountryPacket(countryId, 2));
        }
        TeldatiaModuleManager.audioMoule.PlayBGM("bgm_map_01", false);
    }

    protected override IEnumerator OnStart(object param)
    {
        this.activityLive2d.ShowLive2D();
        this.activityLive2d.OpenTouchMode(() =>
        {
            this.activityLive2d.ShowLive2DExpression(this.ActivityLive2dSetup);
        });

        List<ActivityData> activityDataList = TeldatiaModuleManager.dataModule.missionService.GetActivityDataList();

        this.activityList.SetScrollList(typeof(ActivityObject).Name, activityDataList, 3);

        yield return null;
    }

    public override void OnBack()
    {
        TeldatiaModuleManager.guiModule.ChangeViewToMissionSystem();
    }

    private void OnDestroy()
    {
        Inst = null;
    }
}
