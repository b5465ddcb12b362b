/*
 * Holds the names of server-side cloud functions, which callers pass to the Parse cloud-call
 * helpers as the routine to run.
 */
namespace Callarix.Constants.Parse
{
	public static class CloudCode
	{
		public const string ValidateUnlockCode = "validateUnlockCode";
		public const string CheckGameAlerts = "checkGameAlerts";
		public const string CheckGameUpdates = "checkGameUpdates";
		public const string CheckForceUpdate = "checkForceUpdate";
        /// <summary>
        /// From here on the names are static fields rather than constants, so their values are read
        /// at run time and not compiled into callers.
        /// </summary>
        public static string CheckAnnouncements = "checkAnnouncements";
        public static string CheckEventStoreUnlocks = "checkEventStoreUnlocks";
        public static string CheckEvents = "checkEvents";
        public static string CheckSpecials = "checkSpecials";
    }
}
