/*
 * What audio does once a fade ends: Stop, Pause or Nothing.
 */
namespace TorvaRa.Audio
{
	public enum AfterFadeAction
	{
		Stop,
		Pause,
		Nothing
	}
}
