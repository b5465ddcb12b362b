/*
 * MiniGolf difficulty levels Easy, Medium and Hard, numbered 0 to 2.
 */
namespace Callarix.MiniGolf
{
	public enum Difficulty
	{
		Easy,
		Medium,
		Hard
	}
}
