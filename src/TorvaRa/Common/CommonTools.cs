/*
 * Builds solid-colour textures, caches a shared 1×1 white and black texture, and switches the
 * active state of every direct child of an object.
 */
using UnityEngine;
namespace TorvaRa.Common
{
	public class CommonTools {
	private static Texture2D whiteTexture;
	private static Texture2D blackTexture;

	public static Texture2D WhiteTexture
	{
		get
		{
			// Made on first access and reused after that; a destroyed texture compares equal to
			// null in Unity, so a new one is built.
			if (whiteTexture == null)
			{
				whiteTexture = new Texture2D(1, 1);
				whiteTexture.SetPixel(0, 0, Color.white);
				whiteTexture.Apply();
			}
			return whiteTexture;
		}
	}
	public static Texture2D BlackTexture
	{
		get
		{
			if (blackTexture == null)
			{
				blackTexture = new Texture2D(1, 1);
				blackTexture.SetPixel(0, 0, Color.black);
				blackTexture.Apply();
			}
			return blackTexture;
		}
	}

	public static Texture2D MakeTexture(Color color)
	{
		return MakeTexture(1, 1, color);
	}

	public static Texture2D MakeTexture(int width, int height, Color color)
	{
		Texture2D texture = new Texture2D(width, height);
		// Each pixel is set one by one and Apply uploads them once after the loop, so a 4×2
		// texture makes 8 SetPixel calls and one upload.
		for(int i = 0 ; i < width ; i ++)
		{
			for(int j = 0; j < height ; j ++)
			{
				texture.SetPixel(i, j, color);
			}
		}
		texture.Apply();
		return texture;
	}



	public static void SetActiveAllChildren(GameObject gameObject, bool active) {
		for (int i = 0; i < gameObject.transform.childCount; i++) {
			gameObject.transform.GetChild (i).gameObject.SetActive (active);
		}
	}

}
}
