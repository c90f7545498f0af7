// Stand-in for the Unity engine (UnityEngine): Application and Screen, for a desktop player with its data under the temp folder.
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

        public static string version
        {
            get { return "1.0"; }
        }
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
    }
}
