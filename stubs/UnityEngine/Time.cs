// Stand-in for the Unity engine (UnityEngine): Time, the game clock; PlayerLoop.RunFrame moves it on by 1/30 s a frame.
namespace UnityEngine
{
    public static class Time
    {
        const float FrameStep = 1f / 30f;

        internal static double s_Time;

        public static float time
        {
            get { return (float)s_Time; }
        }

        public static float deltaTime { get; private set; }

        public static float unscaledDeltaTime { get; private set; }

        public static float timeScale { get; set; } = 1f;

        public static int frameCount { get; internal set; }

        internal static void Advance()
        {
            // Unlike Unity, which measures each frame's real duration, every frame here gets the
            // same step.
            unscaledDeltaTime = FrameStep;
            deltaTime = FrameStep * timeScale;
            s_Time += deltaTime;
        }

        internal static void Reset()
        {
            s_Time = 0;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
