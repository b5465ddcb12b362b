/*
 * An emote sticker on the picture that resizes its RawImage to the texture's native pixel size on
 * every SetImage.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Callarix.StationeryShop
{
	public class EmoteSticker : CallaRixticker
	{
		public override void SetImage(Texture2D tex)
		{
			base.SetImage(tex);
			image.SetNativeSize();
		}
	}
}
