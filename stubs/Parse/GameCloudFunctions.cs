// Stand-in for the game's Parse cloud code: the functions the game calls, answered from the stand-in server's rows. The unlock-code functions always refuse.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Parse;

namespace StandIn
{
    internal static class GameCloudFunctions
    {
        /// <summary>Column order of one special, as IAPSpecial.Initialise reads the CSV line.</summary>
        private static readonly string[] SpecialColumns =
        {
            "version", "iapName", "giftType", "amount",
            "titleEnglish", "titleSpanish", "titleJapanese", "titleChinese",
            "descriptionEnglish", "descriptionSpanish", "descriptionJapanese", "descriptionChinese",
            "friendlyID", "colorAmount", "tag"
        };

        public static void Register(IDictionary<string, Func<IDictionary<string, object>, object>> functions)
        {
            functions["checkEvents"] = CheckEvents;
            functions["checkEventStoreUnlocks"] = CheckEventStoreUnlocks;
            functions["checkSpecials"] = CheckSpecials;
            functions["checkAnnouncements"] = p => NewestAfter("Announcements", p);
            functions["checkGameAlerts"] = p => NewestAfter("Notification", p);
            functions["checkForceUpdate"] = CheckForceUpdate;
            functions["validateUnlockCode"] = Refuse;
            functions["generateUnlockCode"] = Refuse;
            functions["generateSpecialUnlockCode"] = Refuse;
        }

        /// <summary>Unlock codes are a purchase check: the stand-in never accepts or makes one.</summary>
        private static object Refuse(IDictionary<string, object> parameters)
        {
            throw new ParseException(ParseException.ErrorCode.ScriptFailed, "Unlock codes are not available on this server.");
        }

        /// <summary>The event running now (from its start date up to its end date, the buy-out days included) for this version.</summary>
        private static object CheckEvents(IDictionary<string, object> parameters)
        {
            string version = Text(parameters, "version");
            ParseServer.Row row = ActiveEvents()
                .Where(r => string.IsNullOrEmpty(Text(r.Fields, "Debug_Version")) || Text(r.Fields, "Debug_Version") == version)
                .FirstOrDefault();
            if (row == null)
                throw new ParseException(ParseException.ErrorCode.ObjectNotFound, "No event is running.");
            return row;
        }

        /// <summary>A store is unlocked while a running event sells in it; otherwise the call fails.</summary>
        private static object CheckEventStoreUnlocks(IDictionary<string, object> parameters)
        {
            string store = Text(parameters, "store");
            ParseServer.Row row = ActiveEvents().FirstOrDefault(r => Text(r.Fields, "EventStore") == store);
            if (row == null)
                throw new ParseException(ParseException.ErrorCode.ObjectNotFound, "Store " + store + " is not unlocked by an event.");
            return row;
        }

        /// <summary>One CSV line per row of the Specials data, in stored order; empty when there is none.</summary>
        private static object CheckSpecials(IDictionary<string, object> parameters)
        {
            var lines = ParseServer.Rows("Specials")
                .Select(r => string.Join(",", SpecialColumns.Select(c => Text(r.Fields, c))));
            return string.Join("\n", lines);
        }

        /// <summary>The newest row of a class created after lastDateChecked; fails when there is none.</summary>
        private static object NewestAfter(string className, IDictionary<string, object> parameters)
        {
            DateTime since = parameters.ContainsKey("lastDateChecked") && parameters["lastDateChecked"] != null
                ? ParseServer.Universal(ParseServer.ToDate(parameters["lastDateChecked"]))
                : DateTime.MinValue;
            ParseServer.Row row = ParseServer.Rows(className)
                .Where(r => ParseServer.Universal(r.CreatedAt) > since)
                .OrderByDescending(r => r.CreatedAt)
                .FirstOrDefault();
            if (row == null)
                throw new ParseException(ParseException.ErrorCode.ObjectNotFound, "Nothing new in " + className + ".");
            return row;
        }

        /// <summary>
        /// Answers only when a ForceUpdate row says this version must update: the row's "platform" (empty = all)
        /// matches and either its "version" is this version or this version is below its "minVersion".
        /// No such row: the call fails, which the game takes as "no update".
        /// </summary>
        private static object CheckForceUpdate(IDictionary<string, object> parameters)
        {
            string version = Text(parameters, "version");
            string platform = Text(parameters, "platform");
            ParseServer.Row row = ParseServer.Rows("ForceUpdate").FirstOrDefault(r =>
            {
                string rowPlatform = Text(r.Fields, "platform");
                if (!string.IsNullOrEmpty(rowPlatform) && rowPlatform != platform)
                    return false;
                string rowVersion = Text(r.Fields, "version");
                string minVersion = Text(r.Fields, "minVersion");
                return rowVersion == version || (!string.IsNullOrEmpty(minVersion) && VersionBelow(version, minVersion));
            });
            if (row == null)
                throw new ParseException(ParseException.ErrorCode.ObjectNotFound, "No update required.");
            return row;
        }

        private static IEnumerable<ParseServer.Row> ActiveEvents()
        {
            DateTime now = ParseServer.Universal(ParseServer.Clock());
            return ParseServer.Rows("Events")
                .Where(r => r.Fields.ContainsKey("StartDate") && r.Fields.ContainsKey("EndDate"))
                .Where(r => ParseServer.Universal(ParseServer.ToDate(r.Fields["StartDate"])) <= now
                    && now < ParseServer.Universal(ParseServer.ToDate(r.Fields["EndDate"])))
                .OrderBy(r => ParseServer.ToDate(r.Fields["StartDate"]));
        }

        private static bool VersionBelow(string version, string minimum)
        {
            Version a, b;
            if (Version.TryParse(version, out a) && Version.TryParse(minimum, out b))
                return a < b;
            return false;
        }

        private static string Text(IDictionary<string, object> values, string key)
        {
            object value;
            if (values == null || !values.TryGetValue(key, out value) || value == null)
                return string.Empty;
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
