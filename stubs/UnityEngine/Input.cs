// Stand-in for the Unity engine (UnityEngine): Input; there is no keyboard, so no key is ever pressed.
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
    }
}
