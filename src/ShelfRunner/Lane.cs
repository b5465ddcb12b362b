/*
 * Three runner lanes numbered -1, 0 and 1, from Bottom to Top.
 */
namespace ShelfRunner
{
	public enum Lane
	{
		Bottom = -1,
		Middle,
		Top
	}
}
