/*
 * Scene-wide singleton, registered in Awake, that holds inspector tuning values, a hero identifier
 * enum and an editor context-menu entry.
 */
using UnityEngine;

/// <summary>
/// 跨模擬區域會寄
/// </summary>
public class CrossAreaConsole : MonoBehaviour
{
    public static CrossAreaConsole Instance
    {
        get;
        private set;
    }

    public enum TeamHero
    {
		/// <summary>
		/// The members have no explicit values, so each gets its declaration index rather than its
		/// numeric suffix; for example the 004 entry is 12, because twelve entries come before it.
		/// Reordering the entries changes these values.
		/// </summary>
		Char_001_妮雅,
		Char_002_希蜜,
		Char_003_萊娜,
		Char_005_艾蜜莉,
		Char_007_朵拉,
		Char_014_蒂希雅,
		Char_015_克蕾兒,
		Char_016_克莉絲,
		Char_017_莎夏,
		Char_019_希菲爾,
		Char_020_維姆,
		Char_021_伊爾,
		Char_004_貝緹,
		Char_011_瑪莉安,
		Char_018_瑟蕾雅,
		Char_022_艾蓮娜,
		Char_023_莎洛蒂,
		Char_026_諾拉,
		Char_008_娜拉蒂雅,
		Char_010_莉格,
		Char_027_梅莉兒,
		Char_028_喬安,
		Char_012_莎露妲,
		Char_013_拉米,
		Char_024_艾諾諾,
		Char_025_瑪希,
		Char_029_安潔拉,
		Char_030_希莉卡,
		Char_031_芙蕾,
		Char_032_索蘭達,
		Char_033_菲伊達,
		Char_036_莉莉安,
		Char_034_艾蕾米亞,
		Char_035_艾莉米亞,
		Char_048_艾妮兒,
		Char_037_菲爾蒂,
		Char_038_瑪茵,
		Char_039_蘇莉姆,
		Char_040_雪芙莉,
		Char_041_史嘉蕾,
		Char_049_艾瑪妮耶,
		Char_042_夏洛蒂,
		Char_043_格雷絲,
		Char_044_漢娜,
		Char_045_艾莎貝兒,
		Char_050_蓓莉兒,
		Char_046_潘妮洛普,
		Char_047_娜迪亞,
		Char_051_尤莉亞,
    }

    [Tooltip("程式控制的鏡頭移動時間")]
    public float cameraSeconds = 1f;

    [Tooltip("yoyo追遠點更新的延遲時間")]
    public float yoyoDelayTime = 0.01f;
    public int charLv = 10;

    void Awake()
    {
        Instance = this;
    }

    [ContextMenu("過場測試")]
    public void CrossTest()
    {
        // Returns at once when no stage manager exists.
        if (BattleManager.stageManager == null)
            return;
    }


}
