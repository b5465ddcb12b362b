/*
 * Loads team records from an XML file into the inherited AllItems list and looks them up by team
 * name. Load starts ParseShopkinTeamIE on a shared coroutine helper and returns null, so results
 * arrive only through the constructor's completion callback. In remote mode the coroutine waits
 * for AssetCache.GetParseBackup, then parses the returned text or, when it is empty, the local
 * stored copy. In local mode nothing yields before parsing, so the parse and OnLoadComplete run
 * inside the StartCoroutine call, before Load returns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class ShopkinTeamManager : ParseManager<XmlShopkinTeam>
{
    public ShopkinTeamManager(DidLoadComplete loadComplete) : base(loadComplete)
    {
        // path is appended to the remote base URL and also serves as the key into the local xml
        // store.
        path = "XmlShopkinTeam.xml";
        node = "ArrayOfXmlShopkinTeam/XmlShopkinTeam";
    }

    public override List<XmlShopkinTeam> Load()
    {
        CoroutineHelper.Instance.StartCoroutine(ParseShopkinTeamIE());
        return null;
    }

    public IEnumerator ParseShopkinTeamIE()
    {
        if (AssetCache.Instance.RemoteLoading)
        {
            string url = AssetCache.Instance.ParseFilePathUrl + path;

            string xmlFile = "";
            // Yielding on the inner coroutine guarantees that the lambda has set xmlFile before
            // the emptiness check.
            yield return AssetCache.Instance.StartCoroutine(AssetCache.Instance.GetParseBackup(url, s =>
            {
                xmlFile = s;
            }));
            // An empty string counts as no remote data, and the local copy is parsed instead.
            if (xmlFile != "")
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(xmlFile);
                XmlNodeList nodeList = xmlDoc.SelectNodes(node);
                foreach (XmlNode node in nodeList)
                {
                    XmlShopkinTeam team = AddShopkinTeam(node);
                    AllItems.Add(team);
                }
            }
            else
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(AssetCache.xmlStore.getXml(path));
                XmlNodeList nodeList = xmlDoc.SelectNodes(node);
                foreach (XmlNode node in nodeList)
                {
                    XmlShopkinTeam team = AddShopkinTeam(node);
                    AllItems.Add(team);
                }
            }
        }
        else
        {
            // With no yield before this branch, local loading completes synchronously on the first
            // step of the coroutine.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(AssetCache.xmlStore.getXml(path));
            XmlNodeList nodeList = xmlDoc.SelectNodes(node);
            foreach (XmlNode node in nodeList)
            {
                XmlShopkinTeam team = AddShopkinTeam(node);
                AllItems.Add(team);
            }
        }
        // Called with success true on every path that parses without throwing. The trailing yield
        // only ends the coroutine.
        OnLoadComplete(AllItems, true);
        yield return null;
    }

    XmlShopkinTeam AddShopkinTeam(XmlNode node)
    {
        XmlShopkinTeam team = new XmlShopkinTeam();

        // SelectSingleNode returns null when a node has no Team child, and reading InnerText then
        // throws, which stops the whole load.
        team.Team = node.SelectSingleNode("Team").InnerText;

        return team;
    }

    /// <summary>
    /// Compares names exactly and case-sensitively and returns the first match. A miss logs an
    /// error and returns a new empty instance rather than null.
    /// </summary>
    public XmlShopkinTeam GetShopkinTeam(string teamName)
    {
        foreach (XmlShopkinTeam team in AllItems)
        {
            if (team.Team == teamName)
            {
                return team;
            }
        }
        Debug.LogError("Team " + teamName + " not found");
        return new XmlShopkinTeam();
    }
}
