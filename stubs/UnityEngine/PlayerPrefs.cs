// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept in memory, and in a file when the player names one (UseFile,
// not part of Unity's API): read at once, written by Save.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
        static string s_File;

        static T Get<T>(string key, T defaultValue)
        {
            object value;
            return s_Values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        // Each value is kept as its type's letter and its text: "i:5", "f:0.5", "s:text".
        public static void UseFile(string path)
        {
            s_File = path;
            if (!File.Exists(path))
            {
                return;
            }
            foreach (KeyValuePair<string, string> pair in JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)))
            {
                string text = pair.Value.Substring(2);
                switch (pair.Value[0])
                {
                    case 'i':
                        s_Values[pair.Key] = int.Parse(text, CultureInfo.InvariantCulture);
                        break;
                    case 'f':
                        s_Values[pair.Key] = float.Parse(text, CultureInfo.InvariantCulture);
                        break;
                    default:
                        s_Values[pair.Key] = text;
                        break;
                }
            }
        }

        public static void Save()
        {
            // Unity also writes PlayerPrefs to disk by itself when the application quits. This
            // class writes only when Save is called after UseFile.
            if (s_File == null)
            {
                return;
            }
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (KeyValuePair<string, object> pair in s_Values)
            {
                string letter = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                values[pair.Key] = letter + ":" + string.Format(CultureInfo.InvariantCulture, "{0}", pair.Value);
            }
            File.WriteAllText(s_File, JsonSerializer.Serialize(values, new JsonSerializerOptions() { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Get(key, defaultValue);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Get(key, defaultValue);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            s_Values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            s_Values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            s_Values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return s_Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            s_Values.Remove(key);
        }

        public static void DeleteAll()
        {
            s_Values.Clear();
        }
    }
}
