/*
 * Daily board view. After the base list view initializes, it fetches the country packet for each
 * daily entry and loads a Live2D character, then fills the base list with the daily missions the
 * mission service marks as shown.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 每日主線總看板
/// </summary>
public class MissionDailyView : MissionListView
{
    [SerializeField]
    private Transform live2dAnchor;

    private StoryCharLive2D dailyLive2d;

    public override IEnumerator Initialize(object param)
    {
        yield return ViewManager.Inst.StartCoroutine(base.Initialize(param));

        var dailyDataList = TeldatiaModuleManager.dataModule.missionService.GetDailyDataList();
        // Requests run one after another, each awaited before the next, and a country shared by
        // several daily entries is requested once per entry.
        foreach (var dailyData in dailyDataList)
        {
            var countryId = dailyData.missionListData.belong.belong.id;
            yield return StartCoroutine(TeldatiaModuleManager.dataModule.missionService.GetCountryPacket(countryId, 1));
        }

        // 取得 Live2d Resource
        yield return StartCoroutine(TeldatiaModuleManager.assetModule.LoadAsset(
            Constants.MissionPlayerPrefs.GetDailyLive2dAsset(), (prefab) =>
            {
                // A missing prefab leaves dailyLive2d null; OnStart then skips the character but
                // still builds the list.
                if (null == prefab)
                {
                    return;
                }

                dailyLive2d = CreateUtils.CreateByPrefab<StoryCharLive2D>(prefab, live2dAnchor, true);
            }));
    }

    /// <summary>
    /// 這是個抽象層，只負責初始化內部腳本，需要額外的功能需在此掛上
    /// override 時，param 自行填入
    /// </summary>
    /// <param name="param">傳入的初始化參數</param>
    /// <returns></returns>
    protected override IEnumerator OnStart(object param)
    {
        if (null != dailyLive2d)
        {
            dailyLive2d.ShowLive2D(CameraBack.Inst.GetComponent<Camera>());
            dailyLive2d.OpenTouchMode(() => { dailyLive2d.RandomShowLive2DExpression(); });
        }

        // The base OnStart builds the list only when this value is a List<MissionData>.
        yield return ViewManager.Inst.StartCoroutine(base.OnStart(TeldatiaModuleManager.dataModule.missionService.GetShowDailyMissionDatas()));
    }

    public override void OnBack()
    {
        TeldatiaModuleManager.guiModule.ChangeViewToMissionSystem(null);
    }
}
