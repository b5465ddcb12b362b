/*
 * The game's analytics front: each report is turned into a named event with a details dictionary
 * and handed to every analytics module (Flurry, Unity Analytics). The modules are the module assets
 * under Resources; without any, a Unity Analytics module is made at run time. The first report
 * also creates the session object, which counts sessions and adds the session length to game-over
 * reports. Game classes derive from this one to add their own reports (CallarixAnalytics).
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

namespace TorvaRa
{
    public class MKAnalytics
    {
        private static List<MKAnalyticsModule> modules;
        private static MKAnalyticsSession session;

        protected MKAnalytics ()
        {
        }

        /// <summary>
        /// When set, every report is also written to the log with its details.
        /// </summary>
        public static bool DebugMode { get; set; }

        /// <summary>
        /// The session object, made on first use on its own object kept across scene loads.
        /// </summary>
        public static MKAnalyticsSession sessionManager
        {
            get
            {
                // A destroyed session compares equal to null, so a new one is made after a reset.
                if (session == null)
                {
                    session = new GameObject("MKAnalyticsSession").AddComponent<MKAnalyticsSession>();
                }
                return session;
            }
        }

        private static List<MKAnalyticsModule> Modules
        {
            get
            {
                if (modules == null)
                    LoadModules();
                return modules;
            }
        }

        private static void LoadModules ()
        {
            modules = new List<MKAnalyticsModule>();
            MKAnalyticsModule[] assets = Resources.LoadAll<MKAnalyticsModule>("");
            if (assets != null)
                modules.AddRange(assets);

            if (modules.Count == 0)
            {
                MKLog.Log("No analytics module assets found, using Unity Analytics only");
                modules.Add(ScriptableObject.CreateInstance<UnityAnalyticsModule>());
            }

            foreach (MKAnalyticsModule module in modules)
            {
                module.InitSession();
            }
            // Makes the session object now, so its session count and timing start with the first
            // report.
            MKAnalyticsSession started = sessionManager;
        }

        public static void ReportEvent (string eventName)
        {
            if (DebugMode)
                MKLog.Log("[Analytics] " + eventName);

            foreach (MKAnalyticsModule module in Modules)
            {
                module.ReportEvent(eventName);
            }
        }

        public static void ReportEvent (string eventName, Dictionary<string, object> eventDetails)
        {
            // A report without details goes out as a plain event.
            if (eventDetails == null)
            {
                ReportEvent(eventName);
                return;
            }

            if (DebugMode)
                MKLog.Log("[Analytics] " + eventName + " " + AnalyticsEventDebugUtils.EventParametersToString(eventDetails));

            foreach (MKAnalyticsModule module in Modules)
            {
                module.ReportEvent(eventName, eventDetails);
            }
        }

        /// <summary>
        /// The details are filled in place; the session adds its length in minutes.
        /// </summary>
        public static void GameOver (Dictionary<string, object> gameOverDetails)
        {
            gameOverDetails = Details(gameOverDetails);
            sessionManager.AppendGameOverDetails(gameOverDetails);
            ReportEvent("game_over", gameOverDetails);
        }

        public static void LevelStart (string levelName, Dictionary<string, object> levelDetails)
        {
            levelDetails = Details(levelDetails);
            levelDetails["level_name"] = levelName;
            ReportEvent("level_start", levelDetails);
        }

        public static void LevelComplete (string levelName, Dictionary<string, object> levelDetails)
        {
            levelDetails = Details(levelDetails);
            levelDetails["level_name"] = levelName;
            ReportEvent("level_complete", levelDetails);
        }

        public static void LevelUp (int oldLevel, int newLevel, Dictionary<string, object> levelUpDetails)
        {
            levelUpDetails = Details(levelUpDetails);
            levelUpDetails["old_level"] = oldLevel;
            levelUpDetails["new_level"] = newLevel;
            ReportEvent("level_up", levelUpDetails);
        }

        /// <summary>
        /// An amount of a currency gained (soft or premium, and how), with the balance after it.
        /// </summary>
        public static void CurrencyAcquired (string currencyName, AcquisitionType type, AcquisitionSource source, int amount, int balance)
        {
            Dictionary<string, object> details = new Dictionary<string, object>()
            {
                { "currency", currencyName },
                { "currency_type", type.ToString() },
                { "source", source.ToString() },
                { "amount", amount },
                { "balance", balance }
            };
            ReportEvent("item_acquired", details);
        }

        /// <summary>
        /// An amount of a currency spent on an item, with what is left after it.
        /// </summary>
        public static void ConsumableSpent (string currencyName, int amountSpent, int remainingBalance, string itemBought, Dictionary<string, object> extraDetails)
        {
            Dictionary<string, object> details = Details(extraDetails);
            details["currency"] = currencyName;
            details["amount"] = amountSpent;
            details["balance"] = remainingBalance;
            details["item_bought"] = itemBought;
            ReportEvent("item_spent", details);
        }

        public static void AdOffer (string placement, string network = "", Dictionary<string, object> extraDetails = null)
        {
            Dictionary<string, object> details = Details(extraDetails);
            details["placement"] = placement;
            if (!string.IsNullOrEmpty(network))
                details["network"] = network;
            ReportEvent("ad_offer", details);
        }

        public static void AdComplete (string placement, string network = "")
        {
            Dictionary<string, object> details = new Dictionary<string, object>();
            details["placement"] = placement;
            if (!string.IsNullOrEmpty(network))
                details["network"] = network;
            ReportEvent("ad_complete", details);
        }

        public static void MoreGamesClicked (string game)
        {
            ReportEvent("more_games_clicked", new Dictionary<string, object>() { { "game", game } });
        }

        public static void TutorialStart (string tutorialName)
        {
            ReportEvent("tutorial_start", new Dictionary<string, object>() { { "tutorial", tutorialName } });
        }

        public static void TutorialStep (string tutorialName, int stepIndex, Dictionary<string, object> stepDetails)
        {
            stepDetails = Details(stepDetails);
            stepDetails["tutorial"] = tutorialName;
            stepDetails["step_index"] = stepIndex;
            ReportEvent("tutorial_step", stepDetails);
        }

        public static void TutorialComplete (string tutorialName)
        {
            ReportEvent("tutorial_complete", new Dictionary<string, object>() { { "tutorial", tutorialName } });
        }

        /// <summary>
        /// Which tutorial path the player was given, e.g. "long" or "short".
        /// </summary>
        public static void TutorialType (string tutorialType)
        {
            ReportEvent("tutorial_type", new Dictionary<string, object>() { { "type", tutorialType } });
        }

        private static Dictionary<string, object> Details (Dictionary<string, object> details)
        {
            return details ?? new Dictionary<string, object>();
        }
    }
}
