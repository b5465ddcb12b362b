/*
 * Holds the string keys under which player progress, currency, tutorial state and settings are
 * saved in PlayerPrefs. Code that reads or writes those values uses these constants, so each key
 * is spelled in one place.
 */
using UnityEngine;

public class PlayerPrefsKeys {
    /// <summary>
    /// The stored string, not the constant's name, is the key on the device; changing any value
    /// here leaves data saved under the old key unread, so existing players would lose it.
    /// </summary>
    public const string PLAYER_BLINDBOX_UNLOCK_COUNT = "current_level";
    public const string CURRENT_SESSION = "current_session";
    public const string TOTAL_COINS = "total_coins";
    public const string TOTAL_GEMS = "total_gems";
    public const string TOTAL_ROUNDS = "total_rounds";
    public const string TOTAL_ROUNDS_BONUS = "total_rounds_bonus";
    public const string PLAYER_NAME = "player_name";
    public const string PROGRESS = "progress";
    public const string GAME_UNLOCK_FASION_BOUTIQUE = "game_unlock_fasion_boutique";
    public const string GAME_UNLOCK_ITEM_HUNT = "game_unlock_item_hunt";
    public const string GAME_PROMOTED_BRIREZA_DASH = "game_promoted_brireza_dash";
    public const string GAME_PROMOTED_CHEF_CLUB = "game_promoted_chef_club";
    public const string TUTORIAL_ACTIVE = "tutorial_active";
    public const string TUTORIAL_STATE = "tutorial_state";
    public const string PLAYER_PREFS_TUTORIAL_SHOWN = "tutorial_shown";

    public const string PLAYED_FIRST_SESSION = "played_first_session";
    public const string UNLOCKED_BACKGROUNDS = "unlocked_backgrounds";
    public const string MUSIC_ON_STATUS = "is_music_on";
    public const string SFX_ON_STATUS = "is_sfx_on";
    public const string ADS_ON_STATUS = "ads_on";
    public const string LANGUAGE = "language";
}
