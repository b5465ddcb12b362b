/*
 * Keeps the player's level and experience in two persisted integer values and uses a list of level
 * rows, sorted by level, as both the experience thresholds and the reward table. Experience comes
 * in through AddExperience; when the threshold for the current level is reached, LevelUp opens the
 * level-up panel showing the next level's rewards. NextLevel, called from that panel, then
 * advances the level, resets experience and raises OnPlayerLevelUp. At startup, Start calls
 * SilentLevelUp, which advances a single level without the panel and grants coins, gems and keys
 * at once. Initialize must run before any of these, because each reads playerLevels.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Tracks the current level and experience of the player. The aim of the game is to guess better and
/// get more correct per round, as you accrue a certain number correct/experience, you'll level up.
/// 
/// Levels are there to let a player know that they are progressing, and provide rewards to the player
/// for understanding how to play the game and playing it correctly.
/// 
/// The experience + level is tracked by this controller. The data is loaded from the quicksheet
/// resources. The experience + level is persisted via PlayerPrefs and are left on when the
/// object is removed from the scene.
/// </summary>
public class PlayerLevelController : PersistentSingleton<PlayerLevelController>
{
    private Observable<int>         currentLevel;               // the current level for the player
    private Observable<int>         currentExperience;          // the current experience for the player

    /// <summary>
    /// Sorted by Level. currentLevel is used directly as an index into this list, so the entry at
    /// index n supplies the threshold checked while the player is at level n.
    /// </summary>
    private List<LevellingData>     playerLevels;               // the player level data

    public  int                     CurrentLevel                { get{ return this.currentLevel.Value; } }

    public  Action                  OnPlayerExperience          { get; set; }
    /// <summary>
    /// Initialize subscribes LevelUp to this event, so raising it always reopens the level-up panel
    /// as well as notifying any outside listeners.
    /// </summary>
    public  Action                  OnPlayerLevelUp             { get; set; }

    /// <summary>
    /// When this object is added to the scene, it will load and cache the level data from quicksheets.
    /// </summary>
    protected override void Initialize()
    {
        this.OnPlayerLevelUp += this.LevelUp;

        this.currentLevel       = new ObservablePrefInt("Player_CurrentLevel", 1);
        this.currentExperience  = new ObservablePrefInt("Player_Experience", 0);

        // Only the first asset found under QuickSheet/ is used; if none is found, the [0] index
        // throws and no level data is loaded.
        Levelling quicksheet = Resources.LoadAll<Levelling>("QuickSheet/")[0];

        this.playerLevels = quicksheet.OrderBy(l => l.Level).ToList();
    }

    /// <summary>
    /// Will ensure that a player has levelled up appropriately based on their experience.
    /// </summary>
    private void Start()
    {
        this.SilentLevelUp();
    }

    /// <summary>
    /// Adds experience to the current level. These are stored using PlayerPrefs as persisted fields of
    /// the tracking variables. For example, adding 10 experience points will translate to a field
    /// in the player preferences called "Player_Experience" having 10 added to it.
    /// </summary>
    /// <param name="addExperience">The experience to add to the tracking currentExperience field.</param>
    public void AddExperience(int addExperience)
    {
        // At or past the last table index there is no threshold left, so experience is neither
        // added nor reported.
        if (this.currentLevel.Value >= this.playerLevels.Count)
        {
            return;
        }

        this.currentExperience.Value += addExperience;

        // This only opens the panel. The level itself advances later, in NextLevel.
        if (this.DidPlayerLevelUp)
        {
            this.LevelUp();
        }

        // This is raised after every accepted gain, whether or not the threshold was reached.
        this.OnPlayerExperience();
    }

    /// <summary>
    /// Gets the normalized experience. Pretending that the experience window is a percentage based one,
    /// where greater than 100% is a level up.
    /// </summary>
    /// <value>The normalized experience.</value>
    public float NormalizedExperience
    {
        get
        {
            // For example, 50 experience against a requirement of 200 gives 0.25, and a value of 1
            // or more means the threshold was reached. Once the level has no table row, this
            // returns 0.
            if (this.currentLevel.Value < this.playerLevels.Count)
            {
                return (float) (int) this.currentExperience / (float) this.playerLevels[this.currentLevel.Value].ExperienceRequired;
            }

            return 0;
        }
    }

    /// <summary>
    /// LevelUp will present a level up panel, which is a panel that will congratulated the player
    /// and provide a reward for levelling up. `NextLevel` activated when a player actually clicks
    /// the next button on the level up panel.
    /// </summary>
    private void LevelUp()
    {
        // During the tutorial at level 1, the keys shown come from the tutorial manager instead of
        // the table. The coins, gems and furniture come from the row at index 2.
        if (Singleton<TutorialManager>.Instance.IsTutorialActive && (int) this.currentLevel == 1)
        {
            int keyAward = Singleton<TutorialManager>.Instance.GetKeyCountForShopkinCount();

            Singleton<PanelManager>.Instance.GetPanel<LevelUpPanel>().InitialiseShow(
                this.currentLevel.Value + 1, 
                this.playerLevels[this.currentLevel.Value + 1].CoinReward, 
                this.playerLevels[this.currentLevel.Value + 1].GemsReward, 
                keyAward, this.playerLevels[this.currentLevel.Value + 1].FurnitureReward);

            return;
        }
            
        // At the last table index there is no row at level + 1, so the last row's rewards are
        // shown again while the panel still displays level + 1.
        if (this.currentLevel.Value >= this.playerLevels.Count - 1)
        {
            Singleton<PanelManager>.Instance.GetPanel<LevelUpPanel>().InitialiseShow(
                this.currentLevel.Value + 1, 
                this.playerLevels[this.playerLevels.Count - 1].CoinReward,
                this.playerLevels[this.playerLevels.Count - 1].GemsReward, 
                this.playerLevels[this.playerLevels.Count - 1].KeyReward, 
                this.playerLevels[this.playerLevels.Count - 1].FurnitureReward);
        }
        else
        {
            Singleton<PanelManager>.Instance.GetPanel<LevelUpPanel>().InitialiseShow(
                this.currentLevel.Value + 1, 
                this.playerLevels[this.currentLevel.Value + 1].CoinReward, 
                this.playerLevels[this.currentLevel.Value + 1].GemsReward, 
                this.playerLevels[this.currentLevel.Value + 1].KeyReward, 
                this.playerLevels[this.currentLevel.Value + 1].FurnitureReward
            );

        }
    }

    /// <summary>
    /// A silent level up, this check will evaluate if a player is temporarily over their necessary
    /// experience level threshold. Will silently level up if it has to. Rewards will still be given
    /// to the player for the corresponding level.
    /// </summary>
    private void SilentLevelUp()
    {
        // This advances at most one level, even if the stored experience would cover several
        // thresholds.
        if (this.DidPlayerLevelUp)
        {
            this.currentLevel.Value++;
            this.currentExperience.Value = this.currentExperience.Value - this.playerLevels[this.currentLevel.Value - 1].ExperienceRequired;

            // Analytics receives the previous level and the new level.
            CallarixAnalytics.OnLevelUp(this.currentLevel - 1, this.currentLevel);

            // These rewards are read from the row at the new level's index, and furniture is not
            // granted on this path.
            int rewardIndex = Math.Min(this.currentLevel.Value, this.playerLevels.Count - 1);
            int coins =  this.playerLevels[rewardIndex].CoinReward;
            int gems = this.playerLevels[rewardIndex].GemsReward;
            int keys = this.playerLevels[rewardIndex].KeyReward;

            // Level 2 always takes its key count from the tutorial manager here, whether or not
            // the tutorial is active.
            if (this.currentLevel == 2)
            {
                keys = Singleton<TutorialManager>.Instance.GetKeyCountForShopkinCount();
            }

            if (coins > 0)
            {
                // Coins go through the blind-box coin animation, and the panel is hidden in its
                // completion callback. Gems and keys below are added directly.
                Singleton<PanelManager>.Instance.GetPanel<BlindBoxPanel>().ShowEndOfRoundCoinAnimation(coins, null, () => 
                {
                    Singleton<PanelManager>.Instance.GetPanel<BlindBoxPanel>().Hide(true);
                });
            }

            if (gems > 0)
            {
                Singleton<PlayerCurrency>.Instance.AddGems(gems);
            }

            if (keys > 0)
            {
                Singleton<PlayerCurrency>.Instance.AddKeys(keys);
            }
        }
    }

    /// <summary>
    /// Called from external object from a button click (like the Level Up Panel). This will 
    /// ensure that the appropriate rewards transfer to the player.
    /// </summary>
    public void NextLevel()
    {
        // Repeated clicks do nothing once the player is below the threshold, so each qualifying
        // call advances exactly one level.
        if (this.DidPlayerLevelUp)
        {
            // The level is captured before the increment so that analytics gets the old and new
            // values in order.
            int prevLevel = this.currentLevel.Value;
            this.currentLevel.Value++;
            this.currentExperience.Value = this.currentExperience.Value - this.playerLevels[this.currentLevel.Value - 1].ExperienceRequired;

			CallarixAnalytics.OnLevelUp(prevLevel, this.currentLevel);

			this.OnPlayerLevelUp();
        }
    }

    /// <summary>
    /// Gets a value indicating whether the player did level up.
    /// </summary>
    /// <value><c>true</c> if this instance did player level up; otherwise, <c>false</c>.</value>
    public bool DidPlayerLevelUp
    {
        get
        {
            // For example, with ten rows, at level 3 with 120 experience and a requirement of 100
            // at index 3, this returns true. At level 10 it returns false because that index has
            // no row.
            if (this.currentLevel.Value < this.playerLevels.Count)
            {
                return (int) this.currentExperience >= this.playerLevels[this.currentLevel.Value].ExperienceRequired;
            }

            return false;
        }
    }
}
