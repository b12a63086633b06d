// Stand-in for the Unity engine (UnityEngine): Application and PlayerPrefs (kept in a text file). Not the real engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class Application
    {
        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-game-data");
        /// <summary>
        /// In this stub the path can be set, which drops the cached prefs; in Unity it is
        /// read-only.
        /// </summary>
        public static string persistentDataPath { get { return dataPath; } set { dataPath = value; PlayerPrefs.cache = null; } }
        /// <summary>
        /// Only prints the address, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); }
    }

    // File "PlayerPrefs.txt": one line per key: key TAB type (i or s) TAB value; tabs, newlines and backslashes escaped.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> cache;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
        static string Esc(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unesc(string s) => Regex.Replace(s, @"\\(.)", m => m.Value == "\\t" ? "\t" : m.Value == "\\n" ? "\n" : m.Value == "\\r" ? "\r" : m.Groups[1].Value);
        static Dictionary<string, object> Data
        {
            get
            {
                if (cache != null) return cache;
                cache = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (string[] p in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                        cache[Unesc(p[0])] = p[1] == "i" ? (object)int.Parse(p[2], CultureInfo.InvariantCulture) : Unesc(p[2]);
                return cache;
            }
        }
        /// <summary>
        /// Each set rewrites the file at once; Unity saves on PlayerPrefs.Save or quit.
        /// </summary>
        static void Set(string key, object v)
        {
            Data[key] = v;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, cache.Select(kv => Esc(kv.Key) + "\t" + (kv.Value is int ? "i\t" : "s\t") + Esc(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
        }
        static T Get<T>(string key, T def) { object v; return Data.TryGetValue(key, out v) && v is T ? (T)v : def; }
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static bool HasKey(string key) => Data.ContainsKey(key);
    }
}
