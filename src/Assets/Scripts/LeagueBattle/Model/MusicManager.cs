using UnityEngine;

namespace Assets.Scripts.LeagueBattle.Model
{
    /// <summary>
    /// The league battle's music and sound effects. Sound is not played here: the names of the
    /// music and the last effect are kept.
    /// </summary>
    public class MusicManager : MonoBehaviour
    {
        public static string lastSE;
        public string bgm;

        public void PlayBack() { bgm = "Back"; }
        public void PlayEnd() { bgm = "End"; }
        public void StopBGM() { bgm = null; }

        public static void PlaySE_Start() { lastSE = "Start"; }
        public static void PlaySE_JoinOk() { lastSE = "JoinOk"; }
        public static void PlaySE_End() { lastSE = "End"; }
        public static void PlaySE_Win() { lastSE = "Win"; }
        public static void PlaySE_Fail() { lastSE = "Fail"; }
        public static void PlaySE_BarRun() { lastSE = "BarRun"; }
        public static void PlaySE_Broke() { lastSE = "Broke"; }
        public static void PlaySE_Occupied() { lastSE = "Occupied"; }
        public static void PlaySE_Flag() { lastSE = "Flag"; }
        public static void PlaySelectGrid() { lastSE = "SelectGrid"; }
    }
}
