/*
 * Tutorial display kinds: Text or Gif.
 */
namespace Callarix
{
	public enum TutorialType
	{
		Text,
		Gif
	}
}
