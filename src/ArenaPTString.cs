/*
 * Labels each class's entry score: label i gets the minimum score of the class at index i followed
 * by the short arena point name. Classes with no data or a scoreMin of -1 keep their label
 * unchanged.
 */
using UnityEngine;

/// <summary>
/// *ArenaPTString - 競技場PT文字控制
/// </summary>
public class ArenaPTString : MonoBehaviour
{
    [Tooltip("需要設定的PT文字們")]
    public UILabel[] NeedPTStrings;

    void Start()
    {
        DataModule dataM = TeldatiaModuleManager.dataModule;
        var pvpText = dataM.GetGameText(GameTextEnum.ARENA_PVP_POINT_SHORT_NAME);

        for (int i = 0; i < NeedPTStrings.Length; i++)
        {
            var scoreData = dataM.arenaService.GetClassDataByIndex(i);
            if (scoreData != null && scoreData.scoreMin != -1)//第六位是鎖定的
            {
                GUIModule.SetupText(NeedPTStrings[i], scoreData.scoreMin + " " + pvpText);
            }
        }
    }
}
