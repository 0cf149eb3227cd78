// Stand-in for UnityEngine.PlayerPrefs: typed key/value preferences kept in <persistentDataPath>/PlayerPrefs.txt (written on every change and on Save).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Loads the file lazily into one dictionary shared by all calls under a single lock, and
    /// rewrites the whole file from that dictionary on each write.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly object s_Lock = new object();
        static Dictionary<string, object> s_Values;
        static string s_LoadedFrom;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        // One line a key: type letter, tab, escaped key, tab, escaped value.
        static Dictionary<string, object> Values
        {
            get
            {
                string path = FilePath;
                // A changed persistentDataPath drops the cache and reads the new file, so later
                // writes go there.
                if (s_Values != null && s_LoadedFrom == path)
                    return s_Values;
                s_Values = new Dictionary<string, object>();
                s_LoadedFrom = path;
                if (File.Exists(path))
                {
                    foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                    {
                        string[] parts = line.Split('\t');
                        // Lines without exactly three tab-separated parts and unknown type letters
                        // are skipped; a repeated key keeps its last value.
                        if (parts.Length != 3)
                            continue;
                        string key = Uri.UnescapeDataString(parts[1]);
                        string value = Uri.UnescapeDataString(parts[2]);
                        switch (parts[0])
                        {
                            case "i":
                                s_Values[key] = int.Parse(value, CultureInfo.InvariantCulture);
                                break;
                            case "f":
                                s_Values[key] = float.Parse(value, CultureInfo.InvariantCulture);
                                break;
                            case "s":
                                s_Values[key] = value;
                                break;
                        }
                    }
                }
                return s_Values;
            }
        }

        static void Write()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in s_Values)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                // The round-trip format lets a float read back as the identical value.
                string value = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Uri.EscapeDataString(kv.Key)).Append('\t').Append(Uri.EscapeDataString(value)).Append('\n');
            }
            File.WriteAllText(s_LoadedFrom, sb.ToString(), new UTF8Encoding(false));
        }

        static void Set(string key, object value)
        {
            lock (s_Lock)
            {
                Values[key] = value;
                Write();
            }
        }

        static T Get<T>(string key, T defaultValue)
        {
            lock (s_Lock)
            {
                object value;
                if (key != null && Values.TryGetValue(key, out value) && value is T)
                    return (T)value;
                return defaultValue;
            }
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static int GetInt(string key)
        {
            return Get(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Get(key, defaultValue);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static float GetFloat(string key)
        {
            return Get(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return Get(key, defaultValue);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? "");
        }

        public static string GetString(string key)
        {
            return Get(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            return Get(key, defaultValue);
        }

        public static bool HasKey(string key)
        {
            lock (s_Lock)
            {
                return key != null && Values.ContainsKey(key);
            }
        }

        public static void DeleteKey(string key)
        {
            lock (s_Lock)
            {
                if (key != null && Values.Remove(key))
                    Write();
            }
        }

        public static void DeleteAll()
        {
            lock (s_Lock)
            {
                Values.Clear();
                Write();
            }
        }

        public static void Save()
        {
            lock (s_Lock)
            {
                Dictionary<string, object> unused = Values;
                Write();
            }
        }

        // Forgets what was read, so the next call reads the file again (EngineLoop.Reset).
        internal static void ResetCache()
        {
            lock (s_Lock)
            {
                s_Values = null;
                s_LoadedFrom = null;
            }
        }
    }
}
