/*
 * The game's saved settings and progress, kept in UnityEngine.PlayerPrefs so they survive a
 * restart. Adds bools and dates on top of PlayerPrefs' int, float and string values, remembers
 * which app version ran last, and tells key-change listeners, on the next Save, which stored keys
 * were changed underneath the game (cleared) rather than written by it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace TorvaRa
{
    public static class MKPlayerPrefs
    {
        /// <summary>
        /// Key under which the version of the app that ran last is kept.
        /// </summary>
        private const string LastCodeVersionKey = "MKPlayerPrefs_LastCodeVersion";

        /// <summary>
        /// Read back when nothing parsable is stored: older than any released version, so a first
        /// run counts as coming from before 1.0.
        /// </summary>
        private static readonly Version NoVersion = new Version(0, 0);

        private static bool initialized = false;
        private static Version lastCodeVersion;

        /// <summary>
        /// Every key read or written through this class since the app started. ClearPrefs reports
        /// these as changed, since PlayerPrefs cannot list its keys.
        /// </summary>
        private static HashSet<string> knownKeys = new HashSet<string>();

        /// <summary>
        /// Keys changed underneath the game since the last Save, handed to the listeners on Save.
        /// Values the game writes itself are not listed: listeners reload state from storage, and
        /// reloading after the game's own writes would throw away values it holds unsaved.
        /// </summary>
        private static List<string> changedKeys = new List<string>();

        private static List<Action<List<string>>> keyChangeListeners = new List<Action<List<string>>>();

        public static void Init ()
        {
            // Later calls do nothing, so the version that ran before this one is read only once.
            if (initialized)
                return;
            initialized = true;

            lastCodeVersion = ReadLastCodeVersion();

            // Moves a legacy Android save file into PlayerPrefs; it reads GetLastCodeVersion, so it
            // runs before the current version is stored.
            if (Application.platform == RuntimePlatform.Android)
                MKAndroidPrefs.Init();

            PlayerPrefs.SetString(LastCodeVersionKey, Application.version);
            PlayerPrefs.Save();
            MKLog.Log("Prefs ready, last code version " + lastCodeVersion + ", now " + Application.version);
        }

        /// <summary>
        /// The version of the app that ran before this one, or 0.0 on a first run. Before Init it
        /// is read straight from storage.
        /// </summary>
        public static Version GetLastCodeVersion ()
        {
            if (lastCodeVersion == null)
                return ReadLastCodeVersion();
            return lastCodeVersion;
        }

        private static Version ReadLastCodeVersion ()
        {
            string stored = PlayerPrefs.GetString(LastCodeVersionKey, string.Empty);
            // Only the leading digits and dots count, so "3.0.1b" reads as 3.0.1.
            int end = 0;
            while (end < stored.Length && (char.IsDigit(stored[end]) || stored[end] == '.'))
                end++;
            Version version;
            if (Version.TryParse(stored.Substring(0, end).Trim('.'), out version))
                return version;
            return NoVersion;
        }

        public static bool HasKey (string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public static void DeleteKey (string key)
        {
            knownKeys.Add(key);
            PlayerPrefs.DeleteKey(key);
        }

        public static bool GetBool (string key, bool defaultValue = false)
        {
            knownKeys.Add(key);
            // Stored as an int: 1 is true, anything else false.
            return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
        }

        public static void SetBool (string key, bool value)
        {
            knownKeys.Add(key);
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }

        public static int GetInt (string key, int defaultValue = 0)
        {
            knownKeys.Add(key);
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        public static void SetInt (string key, int value)
        {
            knownKeys.Add(key);
            PlayerPrefs.SetInt(key, value);
        }

        public static float GetFloat (string key, float defaultValue = 0f)
        {
            knownKeys.Add(key);
            return PlayerPrefs.GetFloat(key, defaultValue);
        }

        public static void SetFloat (string key, float value)
        {
            knownKeys.Add(key);
            PlayerPrefs.SetFloat(key, value);
        }

        public static string GetString (string key, string defaultValue = "")
        {
            knownKeys.Add(key);
            return PlayerPrefs.GetString(key, defaultValue);
        }

        public static void SetString (string key, string value)
        {
            knownKeys.Add(key);
            PlayerPrefs.SetString(key, value);
        }

        /// <summary>
        /// Reads a date stored by SetDate. Older ISO texts such as "2000-01-01T01:00:00.000" and
        /// dates written in the device's culture are read too; anything unreadable gives the
        /// default.
        /// </summary>
        public static DateTime GetDate (string key, DateTime defaultValue)
        {
            knownKeys.Add(key);
            string stored = PlayerPrefs.GetString(key, string.Empty);
            if (string.IsNullOrEmpty(stored))
                return defaultValue;

            DateTime date;
            if (DateTime.TryParseExact(stored, "o", CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out date))
                return date;
            // ISO texts read the same in every culture; a culture text such as "01/02/2018" is
            // read the way the device wrote it before falling back to the invariant reading.
            if (DateTime.TryParse(stored, CultureInfo.CurrentCulture, DateTimeStyles.RoundtripKind, out date))
                return date;
            if (DateTime.TryParse(stored, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out date))
                return date;

            MKLog.LogError("Unreadable date under " + key + ": " + stored);
            return defaultValue;
        }

        /// <summary>
        /// Stores the date as round-trip ISO text ("o"), the same on every device culture and
        /// keeping its kind (local or UTC).
        /// </summary>
        public static void SetDate (string key, DateTime value)
        {
            knownKeys.Add(key);
            PlayerPrefs.SetString(key, value.ToString("o", CultureInfo.InvariantCulture));
        }

        public static void Save ()
        {
            Save(false);
        }

        /// <summary>
        /// Writes the values to storage. syncNow asks for the save to be pushed to a cloud copy at
        /// once as well; this build keeps no cloud copy, so both forms write locally. Listeners are
        /// then told which keys were changed underneath the game since the last Save, if any.
        /// </summary>
        public static void Save (bool syncNow)
        {
            PlayerPrefs.Save();

            if (changedKeys.Count == 0)
                return;

            List<string> keys = changedKeys;
            changedKeys = new List<string>();
            // A copy of the list, so a listener may add or remove listeners while being called.
            foreach (Action<List<string>> listener in keyChangeListeners.ToArray())
            {
                // A listener on a destroyed object is dropped instead of called.
                UnityEngine.Object owner = listener.Target as UnityEngine.Object;
                if (listener.Target is UnityEngine.Object && owner == null)
                {
                    keyChangeListeners.Remove(listener);
                    continue;
                }
                listener(keys);
            }
        }

        /// <summary>
        /// Deletes every stored value, the remembered app version included, and saves; the
        /// listeners get the keys known this session, so they reload their defaults.
        /// </summary>
        public static void ClearPrefs ()
        {
            MKLog.Log("Clearing all prefs", "red");
            PlayerPrefs.DeleteAll();
            foreach (string key in knownKeys)
            {
                if (!changedKeys.Contains(key))
                    changedKeys.Add(key);
            }
            Save(true);
        }

        /// <summary>
        /// The listener is called on Save with the keys changed underneath the game since the
        /// previous Save. Adding the same listener twice has no effect.
        /// </summary>
        public static void AddKeyChangeListener (Action<List<string>> listener)
        {
            if (listener != null && !keyChangeListeners.Contains(listener))
                keyChangeListeners.Add(listener);
        }
    }
}
