/*
 * Groups fixed tuning values into static classes of readonly fields: tutorial hand placement and
 * timing, hit wait ranges and delays, collision bounce velocities, Obralio movement parameters and
 * end-game movement bounds. None of them holds state or logic.
 */
using UnityEngine;

namespace Callarix.HomeWares
{
    public static class TutorialProperties
    {
        /// <summary>
        /// HandPosition and EndHandPosition differ by 7.2 in x, 0 in y and 7.5 in z.
        /// </summary>
        public static readonly Vector3 HandPosition = new Vector3(1f, 1f, -2f);
        public static readonly Vector3 EndHandPosition = new Vector3(8.2f, 1f, 5.5f);

        public static readonly float AnimationTime = 2f;
        public static readonly float Scale = 2f;
        public static readonly float TimeToWaitForTutorials = 7.5f;
    }


    public static class Timing
    {
        /// <summary>
        /// The small and big hit waits are each given as a lower and an upper bound; each max
        /// exceeds its min by 0.1.
        /// </summary>
        public static readonly float OnHitSmallWaitMin = 0.3f;
        public static readonly float OnHitSmallWaitMax = 0.4f;

        public static readonly float OnHitBigWaitMin = 0.5f;
        public static readonly float OnHitBigWaitMax = 0.6f;

        public static readonly float ShowEndScreenDelay = 1.25f;
        public static readonly float InitialDelay = 0.5f;
    }


    public static class CollisionConsts
    {
        public static readonly float DraggerToObralioBounceVel = 2f;
        public static readonly float ObralioToObralioBounceVel = 8.5f;
    }


    public static class ObralioMovement
    {
        public static readonly float MinLookAhead = 4f;
        public static readonly float MaxLookAhead = 6f;

        public static readonly float AngleRaycastVariation = 35f;
        public static readonly int MaxSearchRaycasts = 5;
        public static readonly float RaycastDist = 4f;

        public static readonly float WalkStopDistance = 0.3f;
        public static readonly float WaitTime = 1.5f;

        public static readonly float AnchorWeight = 0.2f;
        public static readonly float WaitAfterZ = 3.5f;

        public static readonly float ExitAnchorWeight = 0.35f;

        public static readonly float ObralioMaxHeight = 0.1f;

        public static readonly int NumBumps = 3;
        public static readonly string BumpState = "Bump";
        public static readonly float RepeatBumpAfter = 0.75f;

        public static readonly float CheckInfrontInterval = 0.25f;
        public static readonly float LookAhead = 1f;

        public static readonly float TopDragLimitZ = 13f;

        public static readonly float SpawnCheckAhead = 4f;

        /// <summary>
        /// Has no initializer, so it keeps the float default of 0.
        /// </summary>
        public static readonly float SideThreshold;
    }


    public static class EndGameMovement
    {
        public static readonly float Velocity = 4.5f;

        public static readonly float ClearPoolIn = 0.8f;

        /// <summary>
        /// The start and end X values are symmetric about zero and span 19 units.
        /// </summary>
        public static readonly float ShopHalfStartX = -9.5f;
        public static readonly float ShopHalfEndX = 9.5f;

        public static readonly float CorridorXCutoff = 11f;
        public static readonly float MoveToBottomCutoff = -1.3f;


        /// <summary>
        /// The four Hide values bound a rectangle from x -3 to 3 and z 0 to 4, so it is 6 by 4
        /// units.
        /// </summary>
        public static readonly float HideAreaStartX = -3f;
        public static readonly float HideAreaEndX = 3f;
        public static readonly float HideAreaStartZ = 0f;
        public static readonly float HideAreaEndZ = 4f;

        public static readonly float TopBottomMoveBy = 10f;
    }
}
