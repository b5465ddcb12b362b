/*
 * Keeps fixed timing values, plus a hand offset and scale, as static readonly fields in three
 * static classes, so tutorial, bag and UI animation code all read the same numbers.
 */
using UnityEngine;

namespace Callarix.FashionBoutique
{
	public static class TutorialClick
	{
		public static readonly float BounceInTime = 1f;
		public static readonly float HoldPressTime = 0.5f;
		public static readonly float BounceOutTime = 1f;
		
		/// <summary>
		/// Moves the hand 0.2 along x only.
		/// </summary>
		public static readonly Vector3 HandOffset = new Vector3(0.2f,0f,0f);
		public static readonly float HandScale = 0.4f;
	}

	public static class BagAnimationTimes
	{
		public static readonly float InitialDelay = 0.15f;

		public static readonly float LeftRightEndAnimOffsetTime = 0.8f;
		public static readonly float TopEndAnimOffsetTime = 0.25f;
		public static readonly float RevealObralioDelayOnIncorrect = 1.5f;
	}

	public static class UITiming
	{
		public static readonly float UpdateBagUITime = 0.75f;
	}
}
