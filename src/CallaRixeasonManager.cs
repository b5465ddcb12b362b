/*
 * Loads season records from an XML file into the inherited AllItems list and answers lookups by
 * season number. Load starts ParseCallaRixeasonIE on a shared coroutine helper and returns null at
 * once, so results reach callers only through the completion callback given to the constructor. In
 * remote mode the coroutine asks AssetCache.GetParseBackup for the text at a URL. If that text
 * comes back empty, it falls back to the copy held in the local xml store. Otherwise it reads the
 * local copy directly. Each matched node becomes one record through AddCallaRixeason, and
 * OnLoadComplete runs after parsing ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class CallaRixeasonManager : ParseManager<XmlCallaRixeason>
{
    public CallaRixeasonManager(DidLoadComplete loadComplete) : base(loadComplete)
    {
        // path serves twice: it is appended to the remote base URL, and it is the key into the
        // local xml store.
        path = "XmlCallaRixeason.xml";
        // XPath from the document root; each matching element becomes one record.
        node = "ArrayOfXmlCallaRixeason/XmlCallaRixeason";
    }

    /// <summary>
    /// The null return is not the data; callers must wait for OnLoadComplete, which receives
    /// AllItems once the coroutine finishes.
    /// </summary>
    public override List<XmlCallaRixeason> Load()
    {
        CoroutineHelper.Instance.StartCoroutine(ParseCallaRixeasonIE());
        return null;
    }

    public IEnumerator ParseCallaRixeasonIE()
    {
        if (AssetCache.Instance.RemoteLoading)
        {
            string url = AssetCache.Instance.ParseFilePathUrl + path;
            
            string xmlFile = "";
            // The lambda stores the fetched text in xmlFile, and yielding on the inner coroutine
            // makes sure it has finished before xmlFile is checked below.
            yield return AssetCache.Instance.StartCoroutine(AssetCache.Instance.GetParseBackup(url, s =>
            {
                xmlFile = s;
            }));
            // An empty string counts as "no remote data", and the else branch then parses the
            // local stored copy instead.
            if (xmlFile != "")
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(xmlFile);
                XmlNodeList nodeList = xmlDoc.SelectNodes(node);
                foreach (XmlNode node in nodeList)
                {
                    XmlCallaRixeason season = AddCallaRixeason(node);
                    AllItems.Add(season);
                }
            }else
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(AssetCache.xmlStore.getXml(path));
                XmlNodeList nodeList = xmlDoc.SelectNodes(node);
                foreach (XmlNode node in nodeList)
                {
                    XmlCallaRixeason season = AddCallaRixeason(node);
                    AllItems.Add(season);
                }
            }
        }
        else
        {
            // Waits one frame before parsing, so on this path the completion callback runs after
            // Load has returned.
            yield return null;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(AssetCache.xmlStore.getXml(path));
            XmlNodeList nodeList = xmlDoc.SelectNodes(node);
            foreach (XmlNode node in nodeList)
            {
                XmlCallaRixeason season = AddCallaRixeason(node);
                AllItems.Add(season);
            }
        }
        // Reached from all three branches with success true; a malformed document or a node
        // without a Season child throws first, and the callback is then never called.
        OnLoadComplete(AllItems, true);
    }

    XmlCallaRixeason AddCallaRixeason(XmlNode node)
    {
        XmlCallaRixeason season = new XmlCallaRixeason();

        // int.Parse throws on non-integer text, and a missing Season child makes SelectSingleNode
        // return null, which throws when InnerText is read.
        season.Season = int.Parse(node.SelectSingleNode("Season").InnerText);

        return season;
    }

    /// <summary>
    /// Linear scan that returns the first record whose Season matches, so with duplicates the
    /// earliest loaded wins. A miss logs an error and returns a new instance rather than null.
    /// </summary>
    public XmlCallaRixeason GetShopkinRarity(int seasonNumber)
    {
        foreach (XmlCallaRixeason season in AllItems)
        {
            if (season.Season == seasonNumber)
            {
                return season;
            }
        }
        Debug.LogError("Season " + seasonNumber + " not found");
        return new XmlCallaRixeason();
    }
}
