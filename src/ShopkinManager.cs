/*
 * Holds the figure catalogue and the player's collection. The catalogue (figures with their team,
 * rarity and season, plus the team, rarity and season lists) comes from the server when it answers,
 * and is then kept as the local copy; otherwise the local copy is read (the last synced one, else
 * the one shipped with the game). The collection is three saved sets keyed by figure id: how many
 * times each figure was unlocked, which owned figures were looked at, and which are favourites.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Callarix.Constants;
using Newtonsoft.Json;
using Parse;
using TorvaRa;
using UnityEngine;
using XmlFile = Callarix.Constants.XML.File;

public class ShopkinManager
{
    public const string OwnedCallarixKey = "OwnedCallarix";
    public const string SeenCallarixKey = "SeenCallarix";
    public const string FavouriteCallarixKey = "FavouriteCallarix";

    /// <summary>
    /// Figure id to the number of times it was unlocked; a figure never unlocked has no entry.
    /// </summary>
    public Dictionary<string, int> shopkinUnlockDict = new Dictionary<string, int>();

    private List<Shopkin> callarix = new List<Shopkin>();
    private List<string> teams = new List<string>();
    private List<string> rarities = new List<string>();
    private Dictionary<string, string> rarityColours = new Dictionary<string, string>();
    private List<int> seasons = new List<int>();

    private HashSet<string> seenCallarix = new HashSet<string>();
    private HashSet<string> favouriteCallarix = new HashSet<string>();

    /// <summary>
    /// True when the catalogue in use came from the server during this Load.
    /// </summary>
    public bool LoadedFromServer { get; private set; }

    #region Loading

    public void Load()
    {
        LoadedFromServer = General.InternetStatus() && LoadFromServer();

        if (!LoadedFromServer)
        {
            LoadFromLocal();
        }

        LoadOwnedCallarix();

        MKLog.Log("Callarix loaded from " + (LoadedFromServer ? "the server" : "the local copy") + ": " + callarix.Count + " figures, " + teams.Count + " teams, " + rarities.Count + " rarities, " + seasons.Count + " seasons");
    }

    private bool LoadFromServer()
    {
        ParseObject.RegisterSubclass<POShopkin>();
        ParseObject.RegisterSubclass<POShopkinTeam>();
        ParseObject.RegisterSubclass<PORarity>();
        ParseObject.RegisterSubclass<POCallaRixeason>();

        IEnumerable<POShopkinTeam> serverTeams;
        IEnumerable<PORarity> serverRarities;
        IEnumerable<POCallaRixeason> serverSeasons;
        IEnumerable<POShopkin> serverCallarix;
        if (!SettingsManager.TryGetResult(POShopkinTeam.GetAllShopkinTeams(), out serverTeams)
            || !SettingsManager.TryGetResult(PORarity.GetAllRarity(), out serverRarities)
            || !SettingsManager.TryGetResult(POCallaRixeason.GetAllCallaRixeasons(), out serverSeasons)
            || !SettingsManager.TryGetResult(POShopkin.GetAllCallarix(), out serverCallarix))
        {
            return false;
        }

        // A server with no figures is not a catalogue; the local copy is kept.
        if (serverCallarix == null || !serverCallarix.Any())
        {
            Debug.LogWarning("The server holds no Callarix, using the local copy");
            return false;
        }

        // A figure's team, rarity and season are links to rows of the other lists; they are looked
        // up by id in the lists just fetched, which works whether or not the links came filled in.
        Dictionary<string, string> teamById = serverTeams.ToDictionary(t => t.ObjectId, t => t.Team);
        Dictionary<string, PORarity> rarityById = serverRarities.ToDictionary(r => r.ObjectId, r => r);
        Dictionary<string, int> seasonById = serverSeasons.ToDictionary(s => s.ObjectId, s => s.Season);

        List<Shopkin> loaded = new List<Shopkin>();
        foreach (POShopkin row in serverCallarix)
        {
            string team = LinkedValue(row.Team, teamById, string.Empty);
            PORarity rarity = LinkedValue(row.Rarity, rarityById, null);
            int season = LinkedValue(row.Season, seasonById, 0);
            string brireza;
            if (!row.TryGetValue("brireza", out brireza) || brireza == null)
            {
                brireza = string.Empty;
            }
            loaded.Add(new Shopkin(row.Name, row.ShopkinId, team, rarity != null ? rarity.Rarity : string.Empty, season, brireza));
        }

        callarix = loaded;
        teams = serverTeams.Select(t => t.Team).ToList();
        rarities = serverRarities.Select(r => r.Rarity).ToList();
        rarityColours = serverRarities.GroupBy(r => r.Rarity).ToDictionary(g => g.Key, g => g.First().Colour ?? string.Empty);
        seasons = serverSeasons.Select(s => s.Season).ToList();
        CompleteLists();

        SaveLocalCopy();
        return true;
    }

    private static TValue LinkedValue<TValue>(ParseObject link, Dictionary<string, TValue> byId, TValue missing)
    {
        TValue value;
        if (link != null && link.ObjectId != null && byId.TryGetValue(link.ObjectId, out value))
        {
            return value;
        }
        return missing;
    }

    /// <summary>
    /// Reads the local copy, in the layout of the server's XML backups (ArrayOfXmlShopkin and the
    /// team, rarity and season lists).
    /// </summary>
    private void LoadFromLocal()
    {
        callarix = new List<Shopkin>();
        foreach (XElement item in ReadItems(XmlFile.Shopkin))
        {
            XElement team = item.Element("ShopkinTeam");
            XElement rarity = item.Element("Rarity");
            XElement season = item.Element("CallaRixeason");
            callarix.Add(new Shopkin(
                Text(item, "Name"),
                Text(item, "ShopkinId"),
                team != null ? Text(team, "Team") : string.Empty,
                rarity != null ? Text(rarity, "Rarity") : string.Empty,
                season != null ? ParseInt(Text(season, "Season")) : 0,
                Text(item, "Brireza")));
        }

        teams = ReadItems(XmlFile.ShopkinTeam).Select(t => Text(t, "Team")).ToList();
        rarities = new List<string>();
        rarityColours = new Dictionary<string, string>();
        foreach (XElement rarity in ReadItems(XmlFile.Rarity))
        {
            string name = Text(rarity, "Rarity");
            rarities.Add(name);
            rarityColours[name] = Text(rarity, "Colour");
        }
        seasons = ReadItems(XmlFile.CallaRixeason).Select(s => ParseInt(Text(s, "Season"))).ToList();
        CompleteLists();
    }

    /// <summary>
    /// Lists are distinct, and also hold any team, rarity or season a figure names that its list
    /// missed.
    /// </summary>
    private void CompleteLists()
    {
        teams = teams.Concat(callarix.Select(s => s.Team)).Where(t => !string.IsNullOrEmpty(t)).Distinct().ToList();
        rarities = rarities.Concat(callarix.Select(s => s.Rarity)).Where(r => !string.IsNullOrEmpty(r)).Distinct().ToList();
        seasons = seasons.Concat(callarix.Select(s => s.Season)).Where(s => s > 0).Distinct().ToList();
    }

    private static IEnumerable<XElement> ReadItems(string fileName)
    {
        try
        {
            XDocument document = XDocument.Parse(AssetCache.xmlStore.getXml(fileName));
            return document.Root.Elements().ToList();
        }
        catch (Exception e)
        {
            Debug.LogError("Could not read " + fileName + ": " + e.Message);
            return new List<XElement>();
        }
    }

    private static string Text(XElement parent, string name)
    {
        XElement element = parent.Element(name);
        return element != null ? element.Value.Trim() : string.Empty;
    }

    private static int ParseInt(string text)
    {
        int value;
        return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
    }

    private void SaveLocalCopy()
    {
        XElement figures = new XElement("ArrayOfXmlShopkin", callarix.Select(s => new XElement("XmlShopkin",
            new XElement("Name", s.Name),
            new XElement("ShopkinId", s.ShopkinId),
            new XElement("ShopkinTeam", new XElement("Team", s.Team)),
            new XElement("Rarity", new XElement("Rarity", s.Rarity), new XElement("Colour", GetRarityColour(s.Rarity))),
            new XElement("CallaRixeason", new XElement("Season", s.Season)),
            new XElement("Brireza", s.Brireza ?? string.Empty))));
        XElement teamList = new XElement("ArrayOfXmlShopkinTeam", teams.Select(t => new XElement("XmlShopkinTeam", new XElement("Team", t))));
        XElement rarityList = new XElement("ArrayOfXmlRarity", rarities.Select(r => new XElement("XmlRarity", new XElement("Rarity", r), new XElement("Colour", GetRarityColour(r)))));
        XElement seasonList = new XElement("ArrayOfXmlCallaRixeason", seasons.Select(s => new XElement("XmlCallaRixeason", new XElement("Season", s))));

        AssetCache.xmlStore.putXml(XmlFile.Shopkin, figures.ToString());
        AssetCache.xmlStore.putXml(XmlFile.ShopkinTeam, teamList.ToString());
        AssetCache.xmlStore.putXml(XmlFile.Rarity, rarityList.ToString());
        AssetCache.xmlStore.putXml(XmlFile.CallaRixeason, seasonList.ToString());
    }

    #endregion

    #region Collection (saved)

    /// <summary>
    /// Reads the saved collection again (also after the saved data was cleared).
    /// </summary>
    public void LoadOwnedCallarix()
    {
        shopkinUnlockDict = ReadPref(OwnedCallarixKey, new Dictionary<string, int>());
        seenCallarix = new HashSet<string>(ReadPref(SeenCallarixKey, new List<string>()));
        favouriteCallarix = new HashSet<string>(ReadPref(FavouriteCallarixKey, new List<string>()));

        foreach (Shopkin shopkin in callarix)
        {
            shopkin.UnlockCount = GetUnlockCountForShopkin(shopkin);
            shopkin.IsUnlocked = shopkin.UnlockCount > 0;
            shopkin.IsFavourite = favouriteCallarix.Contains(shopkin.ShopkinId);
        }
    }

    public void SaveOwnedCallarix()
    {
        MKPlayerPrefs.SetString(OwnedCallarixKey, JsonConvert.SerializeObject(shopkinUnlockDict));
        MKPlayerPrefs.Save();
    }

    public void SaveSeenCallarix()
    {
        MKPlayerPrefs.SetString(SeenCallarixKey, JsonConvert.SerializeObject(seenCallarix.ToList()));
        MKPlayerPrefs.Save();
    }

    public void SaveFavouriteCallarix()
    {
        MKPlayerPrefs.SetString(FavouriteCallarixKey, JsonConvert.SerializeObject(favouriteCallarix.ToList()));
        MKPlayerPrefs.Save();
    }

    private static T ReadPref<T>(string key, T empty)
    {
        string json = MKPlayerPrefs.GetString(key, string.Empty);
        if (string.IsNullOrEmpty(json))
        {
            return empty;
        }

        try
        {
            return JsonConvert.DeserializeObject<T>(json) ?? empty;
        }
        catch (JsonException e)
        {
            Debug.LogError("Saved " + key + " unreadable, starting empty: " + e.Message);
            return empty;
        }
    }

    /// <summary>
    /// Counts one more of this figure. Saving is left to the caller (SaveOwnedCallarix), so a pack
    /// of figures is saved once.
    /// </summary>
    public void AddUnlockToShopkin(Shopkin shopkin)
    {
        if (shopkin == null)
        {
            return;
        }

        int count = GetUnlockCountForShopkin(shopkin);
        shopkinUnlockDict[shopkin.ShopkinId] = count + 1;

        Shopkin catalogued = GetShopkinForId(shopkin.ShopkinId) ?? shopkin;
        catalogued.UnlockCount = count + 1;
        catalogued.IsUnlocked = true;

        // Every figure collected counts for the collect quests; only a new one grows the total
        // collection.
        QuestController quests = Singleton<QuestController>.Instance;
        if (quests != null)
        {
            quests.AddProgress(ObjectiveType.Common_CollectShopkin, 1);
            if (count == 0)
            {
                quests.AddProgress(ObjectiveType.Common_TotalCallarixCollected, 1);
            }
        }
    }

    public int GetUnlockCountForShopkin(Shopkin shopkin)
    {
        int count;
        return shopkin != null && shopkinUnlockDict.TryGetValue(shopkin.ShopkinId, out count) ? count : 0;
    }

    /// <summary>
    /// How many different figures of the catalogue the player owns.
    /// </summary>
    public int GetShopkinUnlockCount()
    {
        return callarix.Count(s => GetUnlockCountForShopkin(s) > 0);
    }

    public int GetShopkinCount()
    {
        return callarix.Count;
    }

    /// <summary>
    /// True when every figure is owned. excludeExclusives leaves out the Brireza exclusives, which
    /// only VIP codes give.
    /// </summary>
    public bool AreAllCallarixUnlocked(bool excludeExclusives = false)
    {
        return callarix
            .Where(s => !excludeExclusives || s.Rarity != Shopkin.RARITY_BRIREZA_EXCLUSIVE)
            .All(s => GetUnlockCountForShopkin(s) > 0);
    }

    /// <summary>
    /// How many different Brireza exclusives the player owns.
    /// </summary>
    public int GetUnlockedExclusives()
    {
        return GetBrirezaExclusiveCallarix().Count(s => GetUnlockCountForShopkin(s) > 0);
    }

    public bool IsShopkinFavourited(Shopkin shopkin)
    {
        return shopkin != null && favouriteCallarix.Contains(shopkin.ShopkinId);
    }

    public void SetShopkinFavourited(Shopkin shopkin, bool favourited)
    {
        if (shopkin == null)
        {
            return;
        }

        if (favourited)
        {
            favouriteCallarix.Add(shopkin.ShopkinId);
        }
        else
        {
            favouriteCallarix.Remove(shopkin.ShopkinId);
        }
        shopkin.IsFavourite = favourited;
    }

    /// <summary>
    /// True until the figure has been looked at in the collection.
    /// </summary>
    public bool IsShopkinNew(Shopkin shopkin)
    {
        return shopkin != null && !seenCallarix.Contains(shopkin.ShopkinId);
    }

    public void MarkShopkinAsSeen(Shopkin shopkin)
    {
        if (shopkin != null)
        {
            seenCallarix.Add(shopkin.ShopkinId);
        }
    }

    #endregion

    #region Catalogue

    /// <summary>
    /// Every figure, in catalogue order (a new list each call).
    /// </summary>
    public List<Shopkin> GetCallarix()
    {
        return new List<Shopkin>(callarix);
    }

    public Shopkin GetShopkinForId(string shopkinId)
    {
        return callarix.Find(s => s.ShopkinId == shopkinId);
    }

    /// <summary>
    /// The figures a new player's first blind bag draws from: the commons of the first season.
    /// </summary>
    public List<Shopkin> GetCallarixForFTU()
    {
        List<Shopkin> commons = GetCommonCallarix();
        if (commons.Count == 0)
        {
            return GetCallarix();
        }

        int firstSeason = commons.Min(s => s.Season);
        return commons.Where(s => s.Season == firstSeason).ToList();
    }

    public List<Shopkin> GetCallarixForRarity(string rarity)
    {
        return callarix.Where(s => s.Rarity == rarity).ToList();
    }

    public List<Shopkin> GetCallarixForSeason(int season)
    {
        return callarix.Where(s => s.Season == season).ToList();
    }

    public List<Shopkin> GetCallarixForTeam(string team)
    {
        return callarix.Where(s => s.Team == team).ToList();
    }

    /// <summary>
    /// Figures matching all three; an empty (or "undefined") team or rarity and a season of 0 or
    /// less match any. Brireza exclusives come only when that rarity is asked for by name, since
    /// packs and machines do not give them.
    /// </summary>
    public List<Shopkin> GetCallarixForTeamSeasonRarity(string team, int season, string rarity)
    {
        bool anyTeam = string.IsNullOrEmpty(team) || team == "undefined";
        bool anyRarity = string.IsNullOrEmpty(rarity) || rarity == "undefined";

        return callarix.Where(s =>
            (anyTeam || s.Team == team) &&
            (season <= 0 || s.Season == season) &&
            (anyRarity ? s.Rarity != Shopkin.RARITY_BRIREZA_EXCLUSIVE : s.Rarity == rarity)).ToList();
    }

    public List<Shopkin> GetCommonCallarix(bool unownedOnly = false)
    {
        return ForRarity(Shopkin.RARITY_COMMON, unownedOnly);
    }

    public List<Shopkin> GetRareCallarix(bool unownedOnly = false)
    {
        return ForRarity(Shopkin.RARITY_RARE, unownedOnly);
    }

    public List<Shopkin> GetUltraRareCallarix(bool unownedOnly = false)
    {
        return ForRarity(Shopkin.RARITY_ULTRA_RARE, unownedOnly);
    }

    public List<Shopkin> GetSpecialEditionCallarix(bool unownedOnly = false)
    {
        return ForRarity(Shopkin.RARITY_SPECIAL_EDITION, unownedOnly);
    }

    public List<Shopkin> GetLimitedEditionCallarix(bool unownedOnly = false)
    {
        return ForRarity(Shopkin.RARITY_LIMITED_EDITION, unownedOnly);
    }

    public List<Shopkin> GetBrirezaExclusiveCallarix(bool unownedOnly = false)
    {
        return ForRarity(Shopkin.RARITY_BRIREZA_EXCLUSIVE, unownedOnly);
    }

    private List<Shopkin> ForRarity(string rarity, bool unownedOnly)
    {
        return callarix.Where(s => s.Rarity == rarity && (!unownedOnly || GetUnlockCountForShopkin(s) == 0)).ToList();
    }

    /// <summary>
    /// Team names in catalogue order.
    /// </summary>
    public List<string> GetTeams()
    {
        return new List<string>(teams);
    }

    public List<string> GetRarities()
    {
        return new List<string>(rarities);
    }

    public List<int> GetSeasons()
    {
        return new List<int>(seasons);
    }

    /// <summary>
    /// The rarity's colour as the catalogue gives it (hex text), or empty.
    /// </summary>
    public string GetRarityColour(string rarity)
    {
        string colour;
        return rarity != null && rarityColours.TryGetValue(rarity, out colour) ? colour : string.Empty;
    }

    #endregion
}
