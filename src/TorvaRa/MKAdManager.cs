/*
 * Rewarded video ads, shown through the ad network (AdNetwork). The player's ads setting is saved;
 * with ads off no ad is available. An ad asked for is logged with its placement, and onComplete
 * runs once the network reports it watched to the end.
 */
using System;

namespace TorvaRa
{
    public static class MKAdManager
    {
        /// <summary>
        /// The player's choice to see ads, saved at once; on until turned off.
        /// </summary>
        public static bool AdsEnabled
        {
            get
            {
                return MKPlayerPrefs.GetBool(PlayerPrefsKeys.ADS_ON_STATUS, true);
            }
            set
            {
                MKPlayerPrefs.SetBool(PlayerPrefsKeys.ADS_ON_STATUS, value);
                MKPlayerPrefs.Save();
            }
        }

        /// <summary>
        /// Whether this device can show ads at all, whatever the player's setting.
        /// </summary>
        public static bool AdProviderAvailable ()
        {
            return AdNetwork.Available;
        }

        /// <summary>
        /// True when an ad can be shown now: the device supports ads and the player has them on.
        /// </summary>
        public static bool AdAvailable ()
        {
            return AdProviderAvailable() && AdsEnabled;
        }

        /// <summary>
        /// Shows an ad for the placement (e.g. "FreeCoins"). onComplete runs once it has been
        /// watched to the end; onFail gets the reason if it cannot be shown.
        /// </summary>
        public static void ShowAd (string placement, Action onComplete, Action<string> onFail)
        {
            if (!AdAvailable())
            {
                string reason = "No ad available";
                MKLog.Log("Ad for " + placement + " not shown: " + reason);
                if (onFail != null)
                    onFail(reason);
                return;
            }

            MKLog.Log("Showing ad for placement " + placement);
            AdNetwork.Show(placement, () =>
            {
                MKLog.Log("Ad for placement " + placement + " watched to the end");
                if (onComplete != null)
                    onComplete();
            });
        }
    }
}
