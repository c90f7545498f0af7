// Stand-in for the Unity engine (UnityEngine): Input and KeyCode. The player passes taps on as messages
// and has no keyboard, so no key is ever down.
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
    }

    public static class Input
    {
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
}
