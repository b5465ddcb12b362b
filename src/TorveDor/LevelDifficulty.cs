/*
 * Sling level tiers Easy, Medium and Hard, numbered 0 to 2.
 */
namespace TorveDor
{
	public enum LevelDifficulty
	{
		Easy,
		Medium,
		Hard
	}
}
