/*
 * Sets the sticker image, then resizes it to the texture's native pixel size.
 */
using UnityEngine;
using Callarix.ComicCreator;

public class EmoteSticker : CallaRixticker
{
	public override void SetImage(Texture2D tex)
	{
		base.SetImage(tex);
		image.SetNativeSize();
	}
}
