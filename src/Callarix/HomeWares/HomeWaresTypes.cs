/*
 * Serializable float structs for a min-max range and the four sides of a rectangle, which Unity
 * can store in component fields.
 */
using System;

namespace Callarix.HomeWares
{
	[Serializable]
	public struct Range
	{
		public float min;
		public float max;
	}

	[Serializable]
	public struct RectSides
	{
		public float left;
		public float right;
		public float bottom;
		public float top;
	}
}
