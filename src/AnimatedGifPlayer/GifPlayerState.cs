/*
 * States a GIF player can be in, including Error and Disabled.
 */
namespace AnimatedGifPlayer
{
	public enum GifPlayerState
	{
		PreProcessing,
		Loading,
		Stopped,
		Playing,
		Error,
		Disabled
	}
}
