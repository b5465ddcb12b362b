/*
 * Named code strings for VIP access, data reset, max coins, unlock all and debug mode.
 */
namespace Callarix.Constants
{
    public class Cheats
    {
        public const string VIPCode = "<VIP_CODE>";
        public const string ResetData = "<RESET_DATA_CODE>";
        public const string MaxCoins = "<MAX_COINS_CODE>";
        public const string UnlockAll = "<UNLOCK_ALL_CODE>";
        public const string DebugMode = "<DEBUG_MODE_CODE>";
    }
}
