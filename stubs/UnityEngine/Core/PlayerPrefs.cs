// Stand-in for UnityEngine.PlayerPrefs (Unity engine): kept in playerprefs.json under Application.persistentDataPath,
// read when first used and written on every change and on Save.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private sealed class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        private static Store s_Store;
        private static readonly object s_Lock = new object();

        /// <summary>
        /// Unity keeps PlayerPrefs in a platform store, such as the registry on Windows or a plist
        /// on macOS, not in a JSON file.
        /// </summary>
        private static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        private static Store Data
        {
            get
            {
                if (s_Store != null) return s_Store;
                s_Store = new Store();
                try
                {
                    if (File.Exists(FilePath)) s_Store = JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) ?? new Store();
                }
                catch (System.Exception e)
                {
                    Debug.LogWarning("PlayerPrefs: could not read " + FilePath + ": " + e.Message);
                }
                return s_Store;
            }
        }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) { lock (s_Lock) return Data.ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue) { lock (s_Lock) return Data.floats.TryGetValue(key, out float v) ? v : defaultValue; }
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) { lock (s_Lock) return Data.strings.TryGetValue(key, out string v) ? v : defaultValue; }

        /// <summary>
        /// In this stub each setter writes the file straight away, while Unity keeps changes in
        /// memory and writes them on Save or when the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { lock (s_Lock) { Remove(key); Data.ints[key] = value; Write(); } }
        public static void SetFloat(string key, float value) { lock (s_Lock) { Remove(key); Data.floats[key] = value; Write(); } }
        public static void SetString(string key, string value) { lock (s_Lock) { Remove(key); Data.strings[key] = value ?? ""; Write(); } }

        public static bool HasKey(string key)
        {
            lock (s_Lock) return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key);
        }

        public static void DeleteKey(string key) { lock (s_Lock) { Remove(key); Write(); } }

        public static void DeleteAll() { lock (s_Lock) { s_Store = new Store(); Write(); } }

        public static void Save() { lock (s_Lock) Write(); }

        private static void Remove(string key)
        {
            Data.ints.Remove(key);
            Data.floats.Remove(key);
            Data.strings.Remove(key);
        }

        private static void Write()
        {
            string path = FilePath;
            string tmp = path + ".tmp";
            File.WriteAllText(tmp, JsonConvert.SerializeObject(Data, Formatting.Indented));
            File.Move(tmp, path, true);
        }

        // The next read comes from the file again (after StandIn.Player.Reset or a new data folder).
        internal static void ClearCache() { lock (s_Lock) s_Store = null; }
    }
}
