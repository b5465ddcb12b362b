/*
 * Loads the tuning numbers: the global settings (blind bag threshold, unlock chances, gift timer,
 * walking coins) and one game setting per minigame (round time, coin thresholds, coin spawn
 * weights). The local copy is read first, so the game always has settings; when the device is
 * online the server's rows then replace it and are kept as the new local copy. Load finishes
 * before it returns, because MasterController reads the threshold right after it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Callarix.Constants;
using Parse;
using TorvaRa;
using UnityEngine;

public class SettingsManager
{
    public const string GlobalSettingsFile = "XmlGlobalSettings.xml";
    public const string GameSettingsFile = "XmlGameSettings.xml";

    /// <summary>
    /// How long Load waits for each server answer before keeping the local copy.
    /// </summary>
    public static float ServerTimeoutSeconds = 10f;

    public GlobalSettings globalSettings;

    private readonly List<GameSetting> gameSettings = new List<GameSetting>();

    /// <summary>
    /// True when the settings in use came from the server during this Load.
    /// </summary>
    public bool LoadedFromServer { get; private set; }

    public List<GameSetting> AllGameSettings
    {
        get { return gameSettings; }
    }

    public void Load()
    {
        LoadedFromServer = false;

        ApplyGlobalSettings(ReadLocal<XmlGlobalSettings>(GlobalSettingsFile) ?? new XmlGlobalSettings());
        ApplyGameSettings(ReadLocal<List<XmlGameSettings>>(GameSettingsFile) ?? new List<XmlGameSettings>());

        if (General.InternetStatus())
        {
            LoadFromServer();
        }

        MKLog.Log("Settings loaded from " + (LoadedFromServer ? "the server" : "the local copy") + ": " + gameSettings.Count + " games, blind bag threshold " + globalSettings.BlindBagUnlockThreshold);
    }

    /// <summary>
    /// The settings of one minigame. A game with no row gets plain defaults rather than null, so a
    /// round can always start.
    /// </summary>
    public GameSetting GetGameSettings(Scenes game)
    {
        GameSetting setting = gameSettings.Find(s => s.Game == game);
        if (setting == null)
        {
            Debug.LogWarning("No game settings for " + game + ", using defaults");
            setting = DefaultGameSetting(game);
        }
        return setting;
    }

    #region Server

    private void LoadFromServer()
    {
        ParseObject.RegisterSubclass<POGlobalSettings>();
        ParseObject.RegisterSubclass<POGameSettings>();

        POGlobalSettings serverGlobal;
        IEnumerable<POGameSettings> serverGames;
        if (!TryGetResult(POGlobalSettings.GetGlobalSettings(), out serverGlobal) || serverGlobal == null)
        {
            return;
        }
        if (!TryGetResult(POGameSettings.GetGameSettings(), out serverGames) || serverGames == null || !serverGames.Any())
        {
            return;
        }

        XmlGlobalSettings global = ToXml(serverGlobal);
        List<XmlGameSettings> games = serverGames.Select(ToXml).ToList();

        ApplyGlobalSettings(global);
        ApplyGameSettings(games);
        LoadedFromServer = true;

        AssetCache.xmlStore.putXml(GlobalSettingsFile, WriteXml(global));
        AssetCache.xmlStore.putXml(GameSettingsFile, WriteXml(games));
        MKPlayerPrefs.SetDate(MasterController.lastSettingsSyncDate, DateTime.Now);
    }

    /// <summary>
    /// Waits for a server answer. False, with the reason logged, when the call failed or took too
    /// long.
    /// </summary>
    public static bool TryGetResult<T>(Task<T> task, out T result)
    {
        result = default(T);
        if (task == null)
        {
            return false;
        }

        try
        {
            if (!task.Wait(TimeSpan.FromSeconds(ServerTimeoutSeconds)))
            {
                Debug.Log("Server did not answer in time");
                return false;
            }
            result = task.Result;
            return true;
        }
        catch (AggregateException e)
        {
            Debug.Log("Server call failed: " + e.InnerException.Message);
            return false;
        }
    }

    private static XmlGlobalSettings ToXml(POGlobalSettings row)
    {
        return new XmlGlobalSettings
        {
            ObjectId = row.ObjectId,
            UpdatedAt = row.UpdatedAt,
            BlindBagUnlockThreshold = row.BlindBagUnlockThreshold,
            ShopkinTypeUnlockProbability1stUnlock = Read(() => row.ShopkinUnlockChanceGame1),
            ShopkinTypeUnlockProbability2ndTo5thUnlock = Read(() => row.ShopkinUnlockChanceGame2to5),
            ShopkinTypeUnlockProbability6thOnwardsUnlock = Read(() => row.ShopkinUnlockChanceGame6toX),
            FashionBoutiqueUnlockThreshold = row.FashionBoutiqueUnlockThreshold,
            VIPFashionBoutiqueUnlockPercentage = row.VIPFashionBoutiqueUnlockPercentage,
            VIPShopkinTypeUnlocks = Read(() => row.VIPShopkinTypeUnlocks),
            CoinSpawnTimeWalk = row.CoinSpawnTimeWalk,
            CoinSpawnCountWalk = ToArray(Read(() => row.CoinSpawnCountWalk)),
            CoinChancesWalk = ToArray(Read(() => row.CoinChancesWalk)),
            CoinSpawnTimeHidden = row.CoinSpawnTimeHidden,
            CoinSpawnCountHidden = row.CoinSpawnCountHidden,
            GiftWaitMins = row.GiftWaitMins,
            GiftCoinsMin = row.GiftCoinsMin,
            GiftCoinsMax = row.GiftCoinsMax
        };
    }

    private static XmlGameSettings ToXml(POGameSettings row)
    {
        return new XmlGameSettings
        {
            CoinScoreThresholds = Read(() => row.CoinScoreThresholds),
            CoinSpawnCount = Read(() => row.CoinSpawnCount),
            RoundTime = row.RoundTime,
            CoinChances = Read(() => row.CoinChances),
            Tag = row.Tag,
            DataVersion = row.DataVersion
        };
    }

    /// <summary>
    /// The PO list getters throw when the column is empty; an empty column reads as null here.
    /// </summary>
    private static List<T> Read<T>(Func<List<T>> getter)
    {
        try
        {
            return getter();
        }
        catch (NullReferenceException)
        {
            return null;
        }
    }

    private static T[] ToArray<T>(List<T> list)
    {
        return list == null ? null : list.ToArray();
    }

    #endregion

    #region Local copy

    private static T ReadLocal<T>(string fileName) where T : class
    {
        string xml = AssetCache.xmlStore.getXml(fileName);
        try
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (StringReader reader = new StringReader(xml))
            {
                return (T)serializer.Deserialize(reader);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Could not read " + fileName + ": " + e.Message);
            return null;
        }
    }

    private static string WriteXml<T>(T data)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(T));
        using (StringWriter writer = new StringWriter())
        {
            serializer.Serialize(writer, data);
            return writer.ToString();
        }
    }

    #endregion

    private void ApplyGlobalSettings(XmlGlobalSettings data)
    {
        int[] walkCounts = data.CoinSpawnCountWalk ?? new int[0];

        globalSettings = new GlobalSettings
        {
            ObjectId = data.ObjectId,
            UpdatedAt = data.UpdatedAt,
            BlindBagUnlockThreshold = data.BlindBagUnlockThreshold > 0 ? data.BlindBagUnlockThreshold : 10,
            ShopkinTypeUnlockProbability1stUnlock = data.ShopkinTypeUnlockProbability1stUnlock ?? new List<float>(),
            ShopkinTypeUnlockProbability2ndTo5thUnlock = data.ShopkinTypeUnlockProbability2ndTo5thUnlock ?? new List<float>(),
            ShopkinTypeUnlockProbability6thOnwardsUnlock = data.ShopkinTypeUnlockProbability6thOnwardsUnlock ?? new List<float>(),
            FashionBoutiqueUnlockThreshold = data.FashionBoutiqueUnlockThreshold,
            VIPFashionBoutiqueUnlockPercentage = data.VIPFashionBoutiqueUnlockPercentage,
            VIPShopkinTypeUnlocks = data.VIPShopkinTypeUnlocks ?? new List<int>(),
            CoinSpawnTimeWalk = data.CoinSpawnTimeWalk,
            // The hub counts the walking coins spawned in this value, starting from none; the
            // server's list of possible counts gives the most it may reach.
            CoinSpawnCountWalk = 0,
            CoinSpawnMaxWalk = walkCounts.Length > 0 ? walkCounts.Max() : 3,
            CoinChancesWalk = data.CoinChancesWalk ?? new float[] { 1f },
            CoinSpawnTimeHidden = data.CoinSpawnTimeHidden,
            CoinSpawnCountHidden = data.CoinSpawnCountHidden,
            GiftWaitMins = data.GiftWaitMins,
            GiftCoinsMin = data.GiftCoinsMin,
            GiftCoinsMax = Math.Max(data.GiftCoinsMin, data.GiftCoinsMax)
        };
    }

    private void ApplyGameSettings(List<XmlGameSettings> rows)
    {
        gameSettings.Clear();
        foreach (XmlGameSettings row in rows)
        {
            Scenes game;
            // The row's tag names the minigame as the Scenes value does, e.g. "CandyShop".
            if (string.IsNullOrEmpty(row.Tag) || !Enum.TryParse(row.Tag.Trim(), true, out game))
            {
                Debug.LogWarning("Game settings row with unknown tag: " + row.Tag);
                continue;
            }

            GameSetting setting = DefaultGameSetting(game);
            if (row.RoundTime > 0)
            {
                setting.RoundTime = row.RoundTime;
            }
            // The two thresholds are the scores that earn two and three coins.
            if (row.CoinScoreThresholds != null && row.CoinScoreThresholds.Count >= 2)
            {
                setting.twoCoinScore = row.CoinScoreThresholds[0];
                setting.threeCoinScore = row.CoinScoreThresholds[1];
            }
            // Counts and chances are parallel; both must be there and match.
            if (row.CoinSpawnCount != null && row.CoinChances != null && row.CoinSpawnCount.Count > 0 && row.CoinChances.Count >= row.CoinSpawnCount.Count)
            {
                setting.CoinSpawnCount = row.CoinSpawnCount.ToArray();
                setting.CoinChances = row.CoinChances.ToArray();
            }

            gameSettings.RemoveAll(s => s.Game == game);
            gameSettings.Add(setting);
        }
    }

    private static GameSetting DefaultGameSetting(Scenes game)
    {
        return new GameSetting
        {
            Game = game,
            RoundTime = 60,
            twoCoinScore = 50,
            threeCoinScore = 100,
            CoinSpawnCount = new int[] { 1, 2, 3 },
            CoinChances = new float[] { 50f, 35f, 15f }
        };
    }
}
