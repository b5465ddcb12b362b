/*
 * Tuning limits for candy speed and spin.
 */
using UnityEngine;

namespace Callarix.CandyShop
{
    public static class CandyMovement
    {
        public static readonly float MaxVelocity = 5f;
        public static readonly float MinAngularVelocity = 20f;
        public static readonly float MaxAngularVelocity = 70f;
    }
}
