/*
 * The event names Unity Analytics reserves for its standard events (the AnalyticsEvent calls).
 * UnityAnalyticsModule sends only events outside this list as custom events.
 */
using System.Collections.Generic;

public static class StandardEventNames
{
    private static readonly HashSet<string> names = new HashSet<string>
    {
        "achievement_step", "achievement_unlocked",
        "ad_complete", "ad_offer", "ad_skip", "ad_start",
        "chat_msg_sent", "cutscene_skip", "cutscene_start",
        "first_interaction", "game_over", "game_start",
        "iap_transaction", "item_acquired", "item_spent",
        "level_complete", "level_fail", "level_quit", "level_skip", "level_start", "level_up",
        "post_ad_action", "push_notification_click", "push_notification_enable",
        "screen_visit", "social_share", "social_share_accept",
        "store_item_click", "store_opened",
        "tutorial_complete", "tutorial_skip", "tutorial_start", "tutorial_step",
        "user_signup"
    };

    public static bool IsStandardEvent(string eventName)
    {
        return eventName != null && names.Contains(eventName);
    }
}
