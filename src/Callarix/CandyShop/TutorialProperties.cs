/*
 * Tutorial hand positions, scale and timings; AnimationTime sets the drag duration used by
 * CandyShopController.
 */
using UnityEngine;

namespace Callarix.CandyShop
{
    public static class TutorialProperties
    {
        public static readonly Vector3 HandPosition = new Vector3(0f, -0.1f, 0f);
        public static readonly Vector3 EndHandPosition = new Vector3(0.8f, -0.1f, 0f);
        public static readonly float AnimationTime = 2f;
        public static readonly float Scale = 0.25f;
        public static readonly float TimeTillShowCursor = 6f;
        public static readonly float StartTimeAfterCursorShow = 1.5f;
    }
}
