/*
 * Shared gesture types: D-pad slots, recognizer states, swipe directions, and an update callback
 * that receives a recognizer and its touches.
 */
using System.Collections.Generic;

namespace DigitalRubyShared
{
	public enum FingersDPadItem
	{
		Up,
		Right,
		Down,
		Left,
		Center
	}

	public enum GestureRecognizerState
	{
		Possible,
		Began,
		Executing,
		Ended,
		EndPending,
		Failed
	}

	public delegate void GestureRecognizerUpdated(GestureRecognizer gesture, ICollection<GestureTouch> touches);

	public enum SwipeGestureRecognizerDirection
	{
		Left,
		Right,
		Down,
		Up,
		Any
	}
}
