/*
 * Finds the game's data files. The server's XML backups are fetched from ParseFilePathUrl when
 * remote loading is on. The local copies come from xmlStore: the copy saved after the last
 * successful server sync (under persistentDataPath), else the default copy shipped in
 * Resources/DefaultData/XML/. The one instance is made on first use and kept across scene loads, so
 * plain managers can run its download coroutines.
 */
using System;
using System.Collections;
using System.IO;
using Callarix.Constants;
using UnityEngine;
using UnityEngine.Networking;

public class AssetCache : MonoBehaviour
{
    /// <summary>
    /// Reads and keeps the local copies of the data files, by file name ("XmlShopkin.xml").
    /// </summary>
    public class XmlStore
    {
        /// <summary>
        /// Returned when no copy exists: an empty list, so a reader selects no nodes.
        /// </summary>
        public const string EmptyXml = "<Empty />";

        public string CacheFolder
        {
            get { return System.IO.Path.Combine(Application.persistentDataPath, "XML"); }
        }

        /// <summary>
        /// The synced copy when there is one, else the shipped default, else EmptyXml.
        /// </summary>
        public string getXml(string fileName)
        {
            string cached = System.IO.Path.Combine(CacheFolder, fileName);
            if (File.Exists(cached))
            {
                return File.ReadAllText(cached);
            }

            string defaultXml = getDefaultXml(fileName);
            if (defaultXml != null)
            {
                return defaultXml;
            }

            Debug.LogError("No local copy of " + fileName);
            return EmptyXml;
        }

        /// <summary>
        /// The copy shipped with the game, or null.
        /// </summary>
        public string getDefaultXml(string fileName)
        {
            // Resources paths have no extension: "DefaultData/XML/XmlShopkin".
            string resource = Callarix.Constants.XML.Path.DefaultData.Trim('/') + "/" + System.IO.Path.GetFileNameWithoutExtension(fileName);
            TextAsset asset = Resources.Load<TextAsset>(resource);
            return asset != null ? asset.text : null;
        }

        /// <summary>
        /// Keeps the copy just read from the server, so the next offline start uses it.
        /// </summary>
        public void putXml(string fileName, string xml)
        {
            try
            {
                Directory.CreateDirectory(CacheFolder);
                File.WriteAllText(System.IO.Path.Combine(CacheFolder, fileName), xml);
            }
            catch (Exception e)
            {
                Debug.LogError("Could not keep " + fileName + ": " + e.Message);
            }
        }

        public bool hasCachedXml(string fileName)
        {
            return File.Exists(System.IO.Path.Combine(CacheFolder, fileName));
        }
    }

    public static readonly XmlStore xmlStore = new XmlStore();

    private static AssetCache instance;

    public static AssetCache Instance
    {
        get
        {
            // A destroyed instance compares equal to null, so a new one is made after a reset.
            if (instance == null)
            {
                GameObject holder = new GameObject("AssetCache");
                DontDestroyOnLoad(holder);
                instance = holder.AddComponent<AssetCache>();
            }
            return instance;
        }
    }

    /// <summary>
    /// Base address of the server's file backups, ending in "/". Empty means this build has no
    /// backup host, so everything is read locally.
    /// </summary>
    public string ParseFilePathUrl = string.Empty;

    /// <summary>
    /// True when the backups are fetched from the server before falling back to the local copies.
    /// </summary>
    public bool RemoteLoading
    {
        get { return !string.IsNullOrEmpty(ParseFilePathUrl) && General.InternetStatus(); }
    }

    /// <summary>
    /// Downloads url and passes its text on, or an empty string when the download fails.
    /// </summary>
    public IEnumerator GetParseBackup(string url, Action<string> onDone)
    {
        using (UnityWebRequest request = UnityWebRequest.Get(url))
        {
            yield return request.SendWebRequest();

            if (request.isNetworkError || request.isHttpError)
            {
                Debug.Log("Backup " + url + " not loaded: " + request.error);
                onDone(string.Empty);
            }
            else
            {
                onDone(request.downloadHandler.text ?? string.Empty);
            }
        }
    }
}
