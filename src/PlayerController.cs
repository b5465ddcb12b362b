/*
 * Holds the player's running totals, coin-driven blind box unlocking, the sets of played and
 * visited mini-games, and unlocked backgrounds, and writes them to and reads them back from
 * MKPlayerPrefs keys. LoadPreferences first resets defaults through Init, then fills every field
 * and builds the background list, so it must run before the background methods are used. Coins
 * added through IncreaseTotalCoins become blind box unlocks in CheckBlindBoxProgress, which calls
 * IsUnlockingBlindBox, records the new ratio and asks MasterController to refresh. SavePreferences
 * writes the same keys that LoadPreferences reads.
 */
using System;
using TorvaRa;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    private static PlayerController _instance;
    /// <summary>
    /// Found with FindObjectOfType on first access and then cached. It stays null while no
    /// PlayerController exists in the loaded scenes, so each later access searches again.
    /// </summary>
    public static PlayerController Instance
    {
        get {
            if (_instance == null)
                _instance = FindObjectOfType<PlayerController>();
            return _instance;
        }
    }
    public int PlayerBlindBoxUnlockCount { get; set; }
    public int CurrentSession { get; set; }
    public string PlayerName { get; set; }
    public int TotalCoins { get; set; }
    public int TotalGems { get; set; }
    public int TotalRounds { get; set; }
    public int TotalRoundsBonus { get; set; }
    public float Progress { get; set; }
    public bool GameUnlockFasionBoutique { get; set; }
    public bool GameUnlockItemHunt { get; set; }
    public bool GamePromotedBrirezaDash { get; set; }
    public bool GamePromotedChefClub { get; set; }
    /// <summary>
    /// Whole days since the stored first play time, rounded down, so 3.7 days gives 3. It relies on
    /// Awake having created firstPlayTime.
    /// </summary>
    public int PlayerAgeDays => (int)Math.Floor((DateTime.Now - (DateTime)firstPlayTime).TotalDays);
    public const string DefaultNameTerm = "Collection/Title/DefaultTitle";
    public const string PlayersCallarix = "Collection/Title/PlayersTitleFormat";
    
    /// <summary>
    /// Null until LoadPreferences builds it. It holds background IDs with no duplicates and no
    /// empty entries.
    /// </summary>
    private List<string> unlockedBackgrounds;

    [HideInInspector]
    public bool unlockAvailable;
    [HideInInspector]
    public bool hasUnlockedBlindBox;
    [HideInInspector]
    public float previousProgress;
    [HideInInspector]
    public float updatedProgress;

    /// <summary>
    /// Each game appears at most once here, because the Mark methods check Contains before adding.
    /// </summary>
    private List<Scenes> playedGames = new List<Scenes>();
    private List<Scenes> visitedGames = new List<Scenes>();

    public delegate void CallbackEventHandler(int coins);
    /// <summary>
    /// Raised by IsUnlockingBlindBox after an unlock, with the coins left over.
    /// </summary>
    public event CallbackEventHandler Callback;

    private const string playerFirstPlayTimePrefs = "PlayerController_FirstPlayTime";
    private ObservablePref<DateTime> firstPlayTime;

    void Awake() {
        // Created with the current time as its default and then saved, so PlayerAgeDays has a
        // value to read.
        firstPlayTime = new ObservablePrefDateTime(playerFirstPlayTimePrefs,DateTime.Now);
        firstPlayTime.Save();
    }

    /// <summary>
    /// Resets only the fields listed here; the played, visited and background collections are left
    /// as they are.
    /// </summary>
    private void Init()
    {
        PlayerBlindBoxUnlockCount = 1;
        PlayerName = string.Empty;
        TotalCoins = 0;
        Progress = 0.0f;
        GameUnlockFasionBoutique = false;
        GameUnlockItemHunt = false;
    }

    /// <summary>
    /// Increases the total coins property with the increaseAmount. If the current scene is a game the TotalCoinsAchievment is updated with the increase amount.
    /// </summary>
    /// <param name="increaseAmount">Increase amount.</param>
    public void IncreaseTotalCoins(int increaseAmount)
    {
        // Quest progress is added only for a gain of exactly one coin while the current game
        // counts as a game. Any other amount changes the total only.
        if (StoreSettingsController.IsGame(MasterController.Instance.currentGame) && increaseAmount == 1)
        {
            QuestController.Instance.AddProgressCurrentGame(ObjectiveType.Common_BonusCoin, 1);
        }
        this.TotalCoins += increaseAmount;
    }

    /// <summary>
    /// Returns true if the scene/game has been played at least once.
    /// </summary>
    /// <returns><c>true</c>, if the game has been played at least once, <c>false</c> otherwise.</returns>
    /// <param name="game">Scene/Game.</param>
    public bool HasGameBeenPlayed(Scenes game)
    {
        return playedGames.Contains(game);
    }

    /// <summary>
    /// Returns true if the scene/game has been visited at least once.
    /// </summary>
    /// <returns><c>true</c> if this instance has been visited at least once, otherwise <c>false</c> </returns>
    /// <param name="game">Scene/Game.</param>
    public bool HasGameBeenVisited(Scenes game)
    {
        return visitedGames.Contains(game);
    }

    /// <summary>
    /// Adds the scene/game to the list of played games
    /// </summary>
    /// <param name="game">Game/Scene.</param>
    public void MarkGamesAsPlayed(Scenes game)
    {
        if (!this.HasGameBeenPlayed(game))
            playedGames.Add(game);
    }

    /// <summary>
    /// Adds the scene/game to the list of visited games
    /// </summary>
    /// <param name="game">Game/Scene.</param>
    public void MarkGameAsVisited(Scenes game)
    {
        if (!this.HasGameBeenVisited(game))
            visitedGames.Add(game);
    }

    /// <summary>
    /// Sets the previous progress and resets the blind box unlocked flag.
    /// </summary>
    public void SetPreviousProgress()
    {
        // Ratio of coins to the unlock threshold before new coins arrive, so 40 coins of 100 gives
        // 0.4. Clearing the flag here pairs this with updatedProgress, which CheckBlindBoxProgress
        // sets afterwards.
        previousProgress = (float)TotalCoins / (float)MasterController.Instance.GlobalSettings.BlindBagUnlockThreshold;
        hasUnlockedBlindBox = false;
    }

    public int GetCoinAmountNeededForBlindBoxUnlock()
    {
        return MasterController.Instance.GlobalSettings.BlindBagUnlockThreshold;
    }

    /// <summary>
    /// Checks the progress of the blindbox. If the progress is 100% or more it adjusts the playerblindboxunlockcount and deducts the coins used from the total coins.
    /// </summary>
    public bool CheckBlindBoxProgress(bool autoUnlock = true)
    {
        bool result = IsUnlockingBlindBox(autoUnlock);
        // Computed after any unlock has already deducted coins, so after an unlock it holds the
        // leftover fraction rather than 1 or more.
        updatedProgress = (float)TotalCoins / (float)MasterController.Instance.GlobalSettings.BlindBagUnlockThreshold;
        MasterController.Instance.UpdateBlindBoxProgress();
        return result;
    }

    /// <summary>
    /// Determines whether there enough coins to unlock a blind boxs
    /// </summary>
    /// <returns><c>true</c> There is enough coins, <c>false</c> otherwise.</returns>
    public bool CanUnlockBlindBox()
    {
        return TotalCoins >= MasterController.Instance.GlobalSettings.BlindBagUnlockThreshold;
    }

    /// <summary>
    /// returns true if the player is unlocking one or more blind boxs with his/her coins.
    /// If autounlock is false the player is not unlocking the blind boxes.
    /// </summary>
    /// <returns><c>true</c> Player is unlocking one or more blind boxes, <c>false</c> otherwise.</returns>
    /// <param name="autoUnlock">If set to <c>true</c> the coins are used to unlock blindboxes.</param>
    public bool IsUnlockingBlindBox(bool autoUnlock)
    {
        int maxNumber = MasterController.Instance.GlobalSettings.BlindBagUnlockThreshold;
        hasUnlockedBlindBox = false;
        float value = (float)TotalCoins / (float)maxNumber;
        // Both flags are cleared first, so a call that unlocks nothing leaves them false. With
        // autoUnlock false the method returns false even when there are enough coins.
        unlockAvailable = false;

        // With a threshold of 100 and 250 coins, value is 2.5. Two thresholds' worth (200) is
        // deducted, leaving 50; the panel is told 2; and PlayerBlindBoxUnlockCount rises by one.
        if (value >= 1f && autoUnlock)
        {
            unlockAvailable = true;
            PlayerBlindBoxUnlockCount++;
            TotalCoins -= maxNumber * (int)Mathf.Floor(value);
            PanelManager.Instance.GetPanel<BlindBoxPanel>().SetUnlockBlindBoxCount((int)Mathf.Floor(value));
            hasUnlockedBlindBox = true;
            if (Callback != null)
                Callback(TotalCoins);

            return true;
        }

        return false;
    }

    /// <summary>
    /// Check if the player has unlocked the BG.
    /// </summary>
    /// <param name="backgroundID"></param>
    /// <returns></returns>
    public bool HasUnlockedBackground(string backgroundID)
    {
        // Null or empty IDs count as unlocked, which also keeps UnlockBackground from ever storing
        // an empty ID.
        if (string.IsNullOrEmpty(backgroundID)) return true;
        return unlockedBackgrounds.Contains(backgroundID);
    }

    /// <summary>
    /// unlock a BG
    /// </summary>
    /// <param name="backgroundID"></param>
    public void UnlockBackground(string backgroundID)
    {
        if (!HasUnlockedBackground(backgroundID))
        {
            unlockedBackgrounds.Add(backgroundID);
        }
    }

    /// <summary>
    /// returns the sum of the total rounds and the total rounds bonus.
    /// </summary>
    /// <returns>The progress.</returns>
    public int RoundProgress()
    {
        return this.TotalRounds + TotalRoundsBonus;
    }

    /// <summary>
    /// Saves the preferences of the current player.
    /// </summary>
    public void SavePreferences()
    {
        MKPlayerPrefs.SetInt("current_level", PlayerBlindBoxUnlockCount);
        MKPlayerPrefs.SetInt("current_session", CurrentSession);
        MKPlayerPrefs.SetInt("total_coins", TotalCoins);
        MKPlayerPrefs.SetInt("total_gems", TotalGems);
        MKPlayerPrefs.SetInt("total_rounds", TotalRounds);
        MKPlayerPrefs.SetInt("total_rounds_bonus", TotalRoundsBonus);
        MKPlayerPrefs.SetString("player_name", PlayerName);
        MKPlayerPrefs.SetFloat("progress", Progress);
        MKPlayerPrefs.SetBool("game_unlock_fasion_boutique", GameUnlockFasionBoutique);
        MKPlayerPrefs.SetBool("game_unlock_item_hunt", GameUnlockItemHunt);
        MKPlayerPrefs.SetBool("game_promoted_brireza_dash", GamePromotedBrirezaDash);
        MKPlayerPrefs.SetBool("game_promoted_chef_club", GamePromotedChefClub);

        // One flag is stored per Scenes value, keyed by the enum member's name, so renaming a
        // member makes its flag read back under the new key as the default false.
        foreach (var game in (Scenes[]) Enum.GetValues(typeof(Scenes)))
        {
            MKPlayerPrefs.SetBool("PLAYED_" + game.ToString(), HasGameBeenPlayed(game));
            MKPlayerPrefs.SetBool("VISITED_" + game.ToString(), HasGameBeenVisited(game));
        }

        // Each ID is followed by a comma, so IDs a and b give "a,b,"; LoadPreferences drops the
        // empty trailing piece.
        string backgrounds = string.Empty;
        foreach (string item in unlockedBackgrounds)
        {
            backgrounds += item + ",";
        }

        MKPlayerPrefs.SetString("unlocked_backgrounds", backgrounds);
        MKPlayerPrefs.Save(true);
    }

    /// <summary>
    /// Loads the preferences of the current player.
    /// </summary>
    public void LoadPreferences()
    {
        Init();

        // Key names here must match SavePreferences exactly.
        PlayerBlindBoxUnlockCount = MKPlayerPrefs.GetInt("current_level", 1);
        // Each load counts as a new session, so a stored 4 becomes 5.
        CurrentSession = MKPlayerPrefs.GetInt("current_session", 0) + 1;
        TotalCoins = MKPlayerPrefs.GetInt("total_coins", 0);
        TotalGems = MKPlayerPrefs.GetInt("total_gems", 0);
        TotalRounds = MKPlayerPrefs.GetInt("total_rounds", 0);
        TotalRoundsBonus = MKPlayerPrefs.GetInt("total_rounds_bonus", 0);
        PlayerName = MKPlayerPrefs.GetString("player_name", string.Empty);
        // A stored name equal to this fixed title is treated as no name.
        if (PlayerName == "My Callarix")
            PlayerName = string.Empty;
        Progress = MKPlayerPrefs.GetFloat("progress", 0f);

        GameUnlockFasionBoutique = MKPlayerPrefs.GetBool("game_unlock_fasion_boutique", false);
		// The default here is the false value Init has just set.
		GameUnlockItemHunt = MKPlayerPrefs.GetBool("game_unlock_item_hunt", GameUnlockItemHunt);
        GamePromotedBrirezaDash = MKPlayerPrefs.GetBool("game_promoted_brireza_dash", false);
        GamePromotedChefClub = MKPlayerPrefs.GetBool("game_promoted_chef_club", false);

        // Only true flags add entries. The lists are added to, not cleared, so entries already
        // present stay.
        foreach (var game in (Scenes[]) Enum.GetValues(typeof(Scenes)))
        {
            if (MKPlayerPrefs.GetBool("PLAYED_" + game.ToString(), false))
                MarkGamesAsPlayed(game);
            if (MKPlayerPrefs.GetBool("VISITED_" + game.ToString(), false))
                MarkGameAsVisited(game);
        }

        // A fresh list replaces any previous one. Splitting "a,b," gives a, b and an empty string,
        // and the empty check skips the last.
        unlockedBackgrounds = new List<string>();
        string backgrounds = MKPlayerPrefs.GetString("unlocked_backgrounds", string.Empty);
        string[] list = backgrounds.Split(',');

        foreach (string backgroundID in list)
        {
            if (!string.IsNullOrEmpty(backgroundID))
                unlockedBackgrounds.Add(backgroundID);
        }
    }
}
