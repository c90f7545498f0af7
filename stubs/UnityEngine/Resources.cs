// Stand-in for the Unity engine (UnityEngine): Resources and TextAsset; text assets are read from Assets/Resources beside the program.
using System;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;

        internal TextAsset(byte[] bytes)
        {
            m_Bytes = bytes;
        }

        public byte[] bytes
        {
            get { return m_Bytes; }
        }

        public string text
        {
            get { return new StreamReader(new MemoryStream(m_Bytes), true).ReadToEnd(); }
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        // A text asset from <path>.txt, .json or .bytes; a prefab from Prefabs; any other type a blank one.
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", path);
                foreach (string extension in new[] { ".txt", ".json", ".bytes" })
                {
                    if (File.Exists(file + extension))
                    {
                        TextAsset asset = new TextAsset(File.ReadAllBytes(file + extension));
                        asset.name = Path.GetFileName(path);
                        return asset;
                    }
                }
                if (systemTypeInstance == typeof(TextAsset))
                {
                    return null;
                }
            }
            if (systemTypeInstance.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                return Prefabs.Load(path, systemTypeInstance == typeof(Object) ? typeof(GameObject) : systemTypeInstance);
            }
            // Unity returns null when no asset of the asked type is at the path. This stub instead
            // makes a new, empty object of that type, named after the last part of the path.
            Object placeholder = (Object)Activator.CreateInstance(systemTypeInstance, true);
            placeholder.name = Path.GetFileName(path);
            return placeholder;
        }
    }
}
