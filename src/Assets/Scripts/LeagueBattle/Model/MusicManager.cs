using UnityEngine;

namespace Assets.Scripts.LeagueBattle.Model
{
    /// <summary>
    /// The league battle's music and sound effects: its own clips are not had here, so only the
    /// music playing before is stopped.
    /// </summary>
    public class MusicManager : MonoBehaviour
    {
        public void PlayBack() { }
        public void PlayEnd() { }
        public void StopBGM() { TeldatiaModuleManager.audioMoule.StopBGM(); }

        public static void PlaySE_Start() { }
        public static void PlaySE_JoinOk() { }
        public static void PlaySE_End() { }
        public static void PlaySE_Win() { }
        public static void PlaySE_Fail() { }
        public static void PlaySE_BarRun() { }
        public static void PlaySE_Broke() { }
        public static void PlaySE_Occupied() { }
        public static void PlaySE_Flag() { }
        public static void PlaySelectGrid() { }
    }
}
