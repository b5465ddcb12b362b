/*
 * Loads sticker textures from Resources by path and caches them, then hands them to list entries
 * or placed stickers. The instance is found lazily with FindObjectOfType on first access. Emote
 * list images use one dictionary. Character list images and placed stickers share the other, so a
 * texture loaded for one is reused by the other whenever their paths match.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Callarix.StationeryShop
{
	public class StickerImageManager : MonoBehaviour
	{
		/// <summary>
		/// Keyed by Resources path; filled by both ApplyObralioListImage and ApplyCallaRixticker.
		/// </summary>
		Dictionary<string, Texture2D> callaRixtickers = new Dictionary<string, Texture2D>();
		Dictionary<string, Texture2D> emoteStickers = new Dictionary<string, Texture2D>();

		private static StickerImageManager _instance;
		public static StickerImageManager Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = FindObjectOfType<StickerImageManager>();
				}
				return _instance;
			}
		}

		public void ApplyEmoteListImage(string path, GenericListItem listItem)
		{
			if (!emoteStickers.ContainsKey(path))
			{
				Texture2D tex = Resources.Load<Texture2D>(path);
				if (tex != null)
				{
					emoteStickers.Add(path, tex);
				}
				else
				{
					Debug.LogError("Null texture for " + path);
					return;
				}
			}
			listItem.SetImage(emoteStickers[path]);
		}

		public void ApplyObralioListImage(string path, GenericListItem sticker)
		{

			// This also reloads when the stored entry compares equal to null, which for Unity
			// objects includes a texture that was destroyed after it was cached.
			if (!callaRixtickers.ContainsKey(path) || callaRixtickers[path] == null)
			{
				Texture2D tex = Resources.Load<Texture2D>(path);
				if (tex != null)
				{
					callaRixtickers[path] = tex;
				}
				else
				{
					Debug.LogError("Null texture for " + path);
					return;
				}
			}
			sticker.SetImage(callaRixtickers[path]);
		}

		public void ApplyCallaRixticker(string path, CallaRixticker sticker)
		{
			if (!callaRixtickers.ContainsKey(path) || callaRixtickers[path] == null)
			{
				Texture2D tex = Resources.Load<Texture2D>(path);
				if (tex != null)
				{
					callaRixtickers[path] = tex;
				}
				else
				{
					Debug.LogError("Null texture for " + path);
					return;
				}
			}
			sticker.SetImage(callaRixtickers[path]);
		}

		/// <summary>
		/// Empties and releases both caches when the manager is destroyed.
		/// </summary>
		private void OnDestroy()
		{
			callaRixtickers.Clear();
			callaRixtickers = null;
			emoteStickers.Clear();
			emoteStickers = null;
		}
	}
}
