/*
 * A thin static wrapper over PlayerPrefs that also moves a legacy save file into PlayerPrefs once.
 * Init runs Load only on its first call, and Load migrates when the last recorded code version is
 * below 1.0. Migrate reads the save file under the persistent data path and parses it into key and
 * value pairs. It writes each value back as an int, float or string, then deletes the file and
 * saves. The cloud-save and snapshot members only log or do nothing.
 */
using System.IO;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace TorvaRa
{
	public static class MKAndroidPrefs
	{
		private static XMLDictionary 	androidPrefs;

		private const string hasSignedIn = "MKAndroidPrefs/hasSignedIn";
		private static bool configured = false;

		private static bool waitingForSnapshotToLoad = false;

		/// <summary>
		/// Location of the legacy file that Migrate reads and deletes.
		/// </summary>
		private static string filePath
		{
			get
			{
				return Application.persistentDataPath + "/savefile";
			}
		}

		public static bool WaitingForSnapshotToLoad
		{
			get
			{
				return waitingForSnapshotToLoad;
			}
		}

		public static void Init ()
		{
			// Later calls return early, so the version check and migration run at most once per
			// session.
			if(configured )
			{
				return;
			}
            
			configured = true;

			Load ();
		}
        
		public static void LoginToCloudSave ()
		{
           MKLog.Log("Login Button");
		}

		public static void Save ()
		{
			PlayerPrefs.Save ();
		}

		private static void Load ()
		{
			Debug.Log ("Load " + MKPlayerPrefs.GetLastCodeVersion ());

			// System.Version compares major then minor, so 0.9 migrates and 1.0 or above does not.
			if (MKPlayerPrefs.GetLastCodeVersion () < new System.Version (1, 0)) 
			{
				Migrate ();
			}
		}

		public static void LoadSnapshot ()
		{
		}

		public static void SaveSnapshot ()
		{	
		}

		public static bool HasKey (string key)
		{
			return PlayerPrefs.HasKey (key);
		}
        
		public static void DeleteKey (string key)
		{
			PlayerPrefs.DeleteKey (key);
		}

		public static int GetInt (string key, int defValue = 0)
		{
			return PlayerPrefs.GetInt (key, defValue);
		}

		public static void SetInt (string key, int value)
		{
			PlayerPrefs.SetInt (key, value);
		}
        
		public static float GetFloat (string key, float defValue = 0.0f)
		{
			return PlayerPrefs.GetFloat (key, defValue);
		}
        
		public static void SetFloat (string key, float value)
		{
			PlayerPrefs.SetFloat (key, value);
		}

		public static string GetString (string key, string defValue = "")
		{
			return PlayerPrefs.GetString (key, defValue);
		}
        
		public static void SetString (string key, string value)
		{
			PlayerPrefs.SetString (key, value);
		}
        
		private static void Migrate ()
		{
			Debug.Log ("Migrate 1");
            
			// Without the file there is nothing to migrate; nothing here creates it.
			if (!File.Exists (filePath))
			{
				Debug.Log ("Migrate file NOT found");

				return;
			}

			Debug.Log ("Migrate file found");

			byte[] bytes = File.ReadAllBytes (filePath);
			// The parsed pairs go into a local dictionary; the static androidPrefs field only
			// receives an empty XMLDictionary.
			Dictionary<string, object> legacyPrefs = GetLegacyDict (bytes);

			Debug.Log ("Migrate dict loaded");
			Debug.Log ("Migrate dict has " + legacyPrefs.Keys.Count + " entries");
            
            MKAndroidPrefs.androidPrefs = new XMLDictionary ();
            foreach( string key in legacyPrefs.Keys)
            {
                string value = legacyPrefs [key].ToString ();
                int intValue = 0;
                float floatValue = 0;
                // The type is chosen from the text: "5" becomes an int, "2.5" a float and anything
                // else a string, so a string setting that looks numeric changes type.
                if (int.TryParse(value, out intValue ))
                {
                    Debug.Log ("Migrate int " + key + ": " + value);
                    SetInt (key, intValue);
                } else if (float.TryParse(value, out floatValue )) {
                    Debug.Log ("Migrate int " + key + ": " + value);
                    MKAndroidPrefs.SetFloat(key, floatValue); 
                } 
                else 
                {
                    Debug.Log ("Migrate float " + key + ": " + value);
                    MKAndroidPrefs.SetString(key, value);
                }
            }
            
			// The file is deleted only after every key has been written. An exception earlier
			// leaves the file in place for the next run.
			File.Delete (filePath);
            MKPlayerPrefs.Save(false);
		}

		private static Dictionary<string, object> GetLegacyDict (byte[] data)
		{
			char separator = '|';
			// The bytes are decoded with the platform's default encoding.
			string contents = System.Text.Encoding.Default.GetString (data);
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
            
			// The separator is '|' if the text contains one anywhere, otherwise ','.
			if (!contents.Contains (separator.ToString ()))
			{
				separator = ',';
			}

			foreach (string line in contents.Split('\n'))
			{
				if (string.IsNullOrEmpty (line))
				{
					continue;
				}

				// Splitting into at most two parts keeps later separators inside the value, so
				// "name|a|b" gives key "name" and value "a|b". Lines without a separator are
				// dropped.
				string[] keyValue = line.Split (new char[] { separator }, 2);
                
				if (keyValue.Length == 2)
				{
					// Dictionary.Add throws on a repeated key, which stops the migration before
					// the file is deleted.
					dictionary.Add (keyValue [0], keyValue [1]);
				}
			}
            
			return dictionary;
		}

        public static void ClearPlayerPrefs ()
        {
            // Deletes every PlayerPrefs key, not only those written through this class.
            PlayerPrefs.DeleteAll ();
        }

        static string saveName = "saveGame";
		static string saveDescription = "defaultSaveGame";
	}
}
