// Stand-in for the Unity engine (UnityEngine): Application and Screen, for a desktop player with its data under the temp folder;
// LoadLevel loads a scene of Assets/Resources/Scenes.txt at the end of the frame.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        WindowsPlayer = 2,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork,
    }

    public static class Application
    {
        static string Folder(string name)
        {
            string path = Path.Combine(Path.GetTempPath(), "unity-player", name);
            Directory.CreateDirectory(path);
            return path;
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static RuntimePlatform platform
        {
            get
            {
                if (OperatingSystem.IsWindows())
                {
                    return RuntimePlatform.WindowsPlayer;
                }
                return OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
            }
        }

        public static string persistentDataPath
        {
            get { return Folder("persistent"); }
        }

        // The version the build is made with: its letters name the area it is made for.
        public static string version
        {
            get { return "1.0.0tw"; }
        }

        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static void LoadLevel(string name)
        {
            PlayerLoop.QueueScene(name);
        }

        // There is no browser on this machine: nothing is opened.
        public static void OpenURL(string url)
        {
        }

        // The player ends when its commands run out; a quit asked for by the game changes nothing.
        public static void Quit()
        {
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }

        public static int sleepTimeout { get; set; }
    }
}
