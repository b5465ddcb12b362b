/*
 * Turns play moments into analytics reports by building a fresh details dictionary per call and
 * passing it to an inherited MKAnalytics call. That call is either a dedicated one, such as
 * GameOver, LevelStart or LevelUp, or the generic ReportEvent with a fixed event name. Nearly
 * every payload carries app_info from AnalyticsUtils and the session number from sessionManager,
 * and most also read the level from PlayerLevelController. Those sources must therefore be ready
 * before any method runs. The class keeps no state of its own between calls.
 */
using System.Collections.Generic;
using TorvaRa;
using UnityEngine.Analytics.Experimental;
using UnityEngine.Analytics;

public class CallarixAnalytics: MKAnalytics
{
    /// <summary>
    /// The caller supplies only the scene name; level and session number are read at the moment the
    /// session ends and go out through the dedicated GameOver call.
    /// </summary>
    public static void GameSessionEnded(string lastLoadedScene)
    {
        Dictionary<string, object> gameOverDetails = new Dictionary<string, object>()
		{
            {"app_info", AnalyticsUtils.AppInfoJsonString },
			{"last_loaded_scene",  lastLoadedScene},
            {"player_level",  PlayerLevelController.Instance.CurrentLevel},
            {"session_number",  sessionManager.CurrentSessionNumber}
		};

        GameOver(gameOverDetails);
    }

    public static void MiniGameBegan(string minigameName)
    {
        Dictionary<string, object> levelStartDetails = new Dictionary<string, object>()
        {
            { "app_info", AnalyticsUtils.AppInfoJsonString },
            { "session_number",  sessionManager.CurrentSessionNumber},
            { "player_level",  PlayerLevelController.Instance.CurrentLevel}
        };

        // The mini-game name is used as the level name, so MiniGameCompleted must be given the
        // same string for start and completion to match.
        LevelStart(minigameName, levelStartDetails);
    }

    public static void MiniGameCompleted(string minigameName, int coinScore)
    {
        Dictionary<string, object> levelCompleteDetails = new Dictionary<string, object>()
        {
            { "app_info", AnalyticsUtils.AppInfoJsonString },
            { "coin_score",  coinScore},
            { "session_number",  sessionManager.CurrentSessionNumber},
            { "player_level",  PlayerLevelController.Instance.CurrentLevel}

        };
        LevelComplete(minigameName, levelCompleteDetails);
        // Two reports go out in this order: the completion first, then a soft, earned coin gain of
        // coinScore with PlayerController.Instance.TotalCoins as the balance value.
        CurrencyAcquired("coins", AcquisitionType.Soft, AcquisitionSource.Earned, coinScore
            , PlayerController.Instance.TotalCoins);
    }

    public static void OnLevelUp(int oldLevelIndex, int newLevelIndex)
    {
        // There is no player_level key here because the old and new level indices are passed as
        // arguments. The shopkin unlock count from MasterController's ShopkinManager is sent
        // instead.
        Dictionary<string, object> levelUpDetails = new Dictionary<string, object>()
        {
            { "app_info", AnalyticsUtils.AppInfoJsonString },
            {"session_number",  sessionManager.CurrentSessionNumber},
            {"callarix_unlocked", Singleton<MasterController>.Instance.ShopkinManager.GetShopkinUnlockCount() }
        };

        LevelUp(oldLevelIndex, newLevelIndex, levelUpDetails);
    }

    public static void TrophyCompleted(string trophyName, int trophyTier)
    {
        Dictionary<string, object> trophyCompleteDetails = new Dictionary<string, object>()
        {
            { "app_info", AnalyticsUtils.AppInfoJsonString },
            {"trophy_name", trophyName},
            {"trophy_tier", trophyTier},
            { "player_level",  PlayerLevelController.Instance.CurrentLevel},
            {"session_number",  sessionManager.CurrentSessionNumber}
        };

        // The event name is a fixed string literal, and it alone tells this report apart from the
        // other ReportEvent calls below.
        ReportEvent("trophy_completed", trophyCompleteDetails);
    }

    public static void QuestCompleted(string questName, string questDescription, int gemReward)
    {
        Dictionary<string, object> questCompleteDetails = new Dictionary<string, object>()
        {
            { "app_info", AnalyticsUtils.AppInfoJsonString },
            {"quest_name", questName},
            {"quest_description", questDescription},
            {"gem_reward", gemReward},
            { "player_level",  PlayerLevelController.Instance.CurrentLevel},
            {"session_number",  sessionManager.CurrentSessionNumber}
        };

        ReportEvent("quest_completed", questCompleteDetails);
    }

    public static void EventQuestCompleted()
	{
		// Event reports carry event_level from EventController instead of player_level. They take
		// no arguments because everything is read from singletons at call time.
		Dictionary<string, object> questCompleteDetails = new Dictionary<string, object>()
		{
            { "app_info", AnalyticsUtils.AppInfoJsonString },
			{"event_level", EventController.Instance.EventLevel},
			{"session_number",  sessionManager.CurrentSessionNumber}
		};

		ReportEvent("event_quest_completed", questCompleteDetails);
	}

	public static void EventBought()
	{
		Dictionary<string, object> eventBoughtDetails = new Dictionary<string, object>()
		{
            { "app_info", AnalyticsUtils.AppInfoJsonString },
			{"event_level", EventController.Instance.EventLevel},
			{"session_number",  sessionManager.CurrentSessionNumber}
		};

		ReportEvent("event_bought", eventBoughtDetails);
	}

	public static void QuestSkipped(string questName, string questDescription, int gemReward)
	{
		// Uses the same keys as QuestCompleted and differs only in the event name, so skipped and
		// completed quests can be compared field for field.
		Dictionary<string, object> questSkippedDetails = new Dictionary<string, object>()
		{
            { "app_info", AnalyticsUtils.AppInfoJsonString },
			{"quest_name", questName},
			{"quest_description", questDescription},
			{"gem_reward", gemReward},
			{ "player_level",  PlayerLevelController.Instance.CurrentLevel},
			{"session_number",  sessionManager.CurrentSessionNumber}
		};

		ReportEvent("quest_skipped", questSkippedDetails);
	}

	public static void QuestPaidDaily(System.TimeSpan timeLeft)
	{
		Dictionary<string, object> questPaidDailyDetails = new Dictionary<string, object>()
		{
            { "app_info", AnalyticsUtils.AppInfoJsonString },
			{"time_left", timeLeft.ToString()},
			{ "player_level",  PlayerLevelController.Instance.CurrentLevel},
			{"session_number",  sessionManager.CurrentSessionNumber}
		};

		ReportEvent("unlocked_extra_daily_slot", questPaidDailyDetails);
	}

    public static void ConsumableSpent(CurrencySpentData transactionData, Dictionary<string, object> extraDetails = null)
    {
        // A null argument gets a new empty dictionary. A supplied one is filled in place, so the
        // caller's dictionary holds the two added keys afterwards.
        if(extraDetails == null)
        {
            extraDetails = new Dictionary<string, object>();
        }
        // Dictionary.Add throws ArgumentException on a duplicate key. Callers must not pre-fill
        // app_info or player_level, and passing the same dictionary twice also throws.
        extraDetails.Add("app_info", AnalyticsUtils.AppInfoJsonString);
        extraDetails.Add("player_level", PlayerLevelController.Instance.CurrentLevel);

        // This calls the inherited five-argument ConsumableSpent overload, not this method again,
        // because the parameter lists differ.
        ConsumableSpent(transactionData.CurrencyName, transactionData.AmountSpent, transactionData.RemainingBalance, transactionData.ItemBought, extraDetails);
    }

	public static void FurniturePurchased(string name, int levelRequirement)
	{
		Dictionary<string, object> furniturePurchasedDetails = new Dictionary<string, object>()
		{
            { "app_info", AnalyticsUtils.AppInfoJsonString },
			{"furniture_name", name},
			{"level_requirement", levelRequirement},
			{ "player_level",  PlayerLevelController.Instance.CurrentLevel},
			{"session_number",  sessionManager.CurrentSessionNumber}
		};

		ReportEvent("furniture_purchased", furniturePurchasedDetails);
	}
    /// <summary>
    /// Only the name and session number are sent here, without the level fields that
    /// FurniturePurchased includes.
    /// </summary>
    public static void EventFurnitureUsed(string name)
    {
	    Dictionary<string, object> furnitureUsedDetails = new Dictionary<string, object>()
	    {
		    { "app_info", AnalyticsUtils.AppInfoJsonString },
		    {"furniture_name", name},
		    {"session_number",  sessionManager.CurrentSessionNumber}
	    };

	    ReportEvent("event_furniture_used", furnitureUsedDetails);
    }

    /// <summary>
    /// The free-coins video offer: accepted is true when the player asks for the ad, false when
    /// the offer is cancelled.
    /// </summary>
    public static void OfferFreeCoins(bool accepted)
    {
        Dictionary<string, object> offerDetails = new Dictionary<string, object>()
        {
            { "app_info", AnalyticsUtils.AppInfoJsonString },
            {"accepted", accepted},
            { "player_level",  PlayerLevelController.Instance.CurrentLevel},
            {"session_number",  sessionManager.CurrentSessionNumber}
        };

        ReportEvent("offer_free_coins", offerDetails);
    }

    public static void MakePurchase(string itemId, string shopLayout)
    {
        Dictionary<string, object> purchaseDetails = new Dictionary<string, object>()
        {
            { "app_info", AnalyticsUtils.AppInfoJsonString },
            {"item_id", itemId},
            {"shop_layout", shopLayout},
            { "player_level",  PlayerLevelController.Instance.CurrentLevel},
            {"session_number",  sessionManager.CurrentSessionNumber}
        };

        ReportEvent("make_purchase", purchaseDetails);
    }

    public static void UnlockedAllCallarix()
    {
        Dictionary<string, object> unlockedAllDetails = new Dictionary<string, object>()
        {
            { "app_info", AnalyticsUtils.AppInfoJsonString },
            { "player_level",  PlayerLevelController.Instance.CurrentLevel},
            {"session_number",  sessionManager.CurrentSessionNumber}
        };

        ReportEvent("unlocked_all_callarix", unlockedAllDetails);
    }

    /// <summary>
    /// One figure revealed from a blind bag; rarity is the figure's rarity name, e.g. "Ultra Rare".
    /// </summary>
    public static void UnlockCharacter(string characterName, bool vip, string rarity)
    {
        Dictionary<string, object> unlockDetails = new Dictionary<string, object>()
        {
            { "app_info", AnalyticsUtils.AppInfoJsonString },
            {"character_name", characterName},
            {"vip", vip},
            {"rarity", rarity},
            { "player_level",  PlayerLevelController.Instance.CurrentLevel},
            {"session_number",  sessionManager.CurrentSessionNumber}
        };

        ReportEvent("unlock_character", unlockDetails);
    }

    /// <summary>
    /// An advent calendar door claimed; day counts from 1.
    /// </summary>
    public static void ClaimChristmasReward(int day)
    {
        Dictionary<string, object> rewardDetails = new Dictionary<string, object>()
        {
            { "app_info", AnalyticsUtils.AppInfoJsonString },
            {"day", day},
            { "player_level",  PlayerLevelController.Instance.CurrentLevel},
            {"session_number",  sessionManager.CurrentSessionNumber}
        };

        ReportEvent("claim_christmas_reward", rewardDetails);
    }
}
