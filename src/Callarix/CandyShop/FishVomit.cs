/*
 * Tuning for the dead fish that CandyBag throws: the delay, the lifetime, the launch velocity and
 * the width of the centre band.
 */
using UnityEngine;

namespace Callarix.CandyShop
{
    public static class FishVomit
    {
        public static readonly float DelayThrowFishTime = 0.8f;
        public static readonly float ReclaimFishTime = 3f;
        public static readonly Vector3 Velocity = new Vector3(-2f, 3.5f, -2.5f);
        public static readonly float StraightOnThrowDistance = 0.5f;
    }
}
