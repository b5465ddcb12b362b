/*
 * Screen spacing and start timing constants for the Candy Shop.
 */
using UnityEngine;

namespace Callarix.CandyShop
{
    public static class Spacing
    {
        public static readonly float UIRight = 0.6f;
        /// <summary>
        /// Read once, when the class is first initialized, so a later change in aspect is not
        /// picked up.
        /// </summary>
        public static readonly float MovementSpan = Camera.main.aspect + 0.1f;
    }

    public static class Timing
    {
        public static readonly float StartDelay = 3f;
        public static readonly float MusicPlayDelay = 0.75f;
        public static readonly float InitialDelay = 0.5f;
    }
}
