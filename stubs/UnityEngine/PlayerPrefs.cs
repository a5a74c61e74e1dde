// Stand-in for Unity's UnityEngine.PlayerPrefs: keys kept in one JSON file in the folder that the environment
// variable GAME_PREFS_DIR names (else a folder under the user's local data).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string[]> values;
        static string loadedFrom;
        static bool dirty;

        internal static string Folder
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_PREFS_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "fishing-game");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        /// <summary>
        /// Every key goes into this one JSON file in plain text, unlike Unity, which keeps prefs in
        /// the registry on Windows and in a plist file on macOS.
        /// </summary>
        static string FilePath => Path.Combine(Folder, "playerprefs.json");

        static Dictionary<string, string[]> Values
        {
            get
            {
                string path = FilePath;
                if (values == null || loadedFrom != path)
                {
                    values = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(path))
                        : new Dictionary<string, string[]>();
                    loadedFrom = path;
                    dirty = false;
                }
                return values;
            }
        }

        // Each key keeps its type beside its value, as Unity's store does: a key set as an int reads as 0.0 as a float.
        static void Set(string key, string type, string v) { Values[key] = new[] { type, v }; dirty = true; }
        static string Get(string key, string type) => Values.TryGetValue(key, out string[] e) && e[0] == type ? e[1] : null;

        public static void SetInt(string key, int value) => Set(key, "int", value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, "string", value ?? "");

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) { string v = Get(key, "int"); return v != null ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) { string v = Get(key, "float"); return v != null ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Get(key, "string") ?? defaultValue;

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (Values.Remove(key)) dirty = true; }
        public static void DeleteAll() { Values.Clear(); dirty = true; Save(); }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
            dirty = false;
        }
        internal static void Flush() { if (dirty && values != null) Save(); }
    }
}
