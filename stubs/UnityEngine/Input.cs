// Stand-in for the Unity engine (UnityEngine): Input and KeyCode. The player passes taps on as messages
// and has no keyboard, so no key is ever down. A tap is also the first mouse button going down and up in
// the next frame.
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
    }

    public static class Input
    {
        internal static int s_TapFrame = -1;

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && s_TapFrame == Time.frameCount;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && s_TapFrame == Time.frameCount;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }

        // No pointing device either: the mouse stays at the screen's corner.
        public static Vector3 mousePosition
        {
            get { return Vector3.zero; }
        }
    }

    // The immediate-mode GUI: nothing is drawn here.
    public static class GUI
    {
        public static void Box(Rect position, string text)
        {
        }

        public static void Label(Rect position, string text)
        {
        }
    }

    public static class Profiler
    {
        public static long usedHeapSize
        {
            get { return System.GC.GetTotalMemory(false); }
        }
    }
}
