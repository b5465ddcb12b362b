/*
 * Spawn tuning; CandyShopController uses the overlap step height and the no-spawn time before the
 * end.
 */
using UnityEngine;

namespace Callarix.CandyShop
{
    public static class Spawn
    {
        public static readonly float spawnMaxXOffset = 0.2f;
        public static readonly float PreventOverlapHeight = 0.4f;
        public static readonly float StopSpawingTimeBeforeEnd = 3.6f;
        public static readonly float TimeAfterEnd = 1f;
    }
}
