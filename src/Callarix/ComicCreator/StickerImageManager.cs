/*
 * Caches textures loaded from Resources by path: one dictionary for emote list images and one
 * shared by Obralio list items and page stickers. Each Apply method loads on a cache miss, logs a
 * failed load, and then passes the cached texture, or null, to the target's SetImage. The instance
 * is found in the scene on first use.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Callarix.ComicCreator
{
    public class StickerImageManager : MonoBehaviour
    {
        private static StickerImageManager _instance;
        public  static StickerImageManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Searched again on every access while none is cached, so the property returns
                    // null when the scene has no manager.
                    _instance = FindObjectOfType<StickerImageManager>();
                }

                return _instance;
            }
        }

        private Dictionary<string, Texture2D> callaRixtickers =
            new Dictionary<string, Texture2D>();

        private Dictionary<string, Texture2D> emoteStickers =
            new Dictionary<string, Texture2D>();

        public void ApplyEmoteListImage(string path, GenericListItem listItem)
        {
            if (!emoteStickers.ContainsKey(path))
            {
                var tex = Resources.Load<Texture2D>(path);
                // A failed load is not cached, so that path is tried again on the next call.
                if (tex != null)
                {
                    emoteStickers.Add(path, tex);
                }
                else
                {
                    Debug.LogError("Null texture for " + path);
                }
            }

            // On a failed load the item still receives null; GenericListItem.SetImage enables the
            // image anyway.
            listItem.SetImage(emoteStickers.TryGetValue(path, out var emoteTex) ? emoteTex : null);
        }

        public void ApplyObralioListImage(string          path,
                                          GenericListItem sticker)
        {
            // An entry is also reloaded when it holds null. This happens once
            // CallaRixticker.OnDestroy has unloaded it, because the unloaded texture then compares
            // equal to null.
            if (!callaRixtickers.ContainsKey(path)
             || callaRixtickers[path] == null)
            {
                var tex = Resources.Load<Texture2D>(path);
                if (tex != null)
                {
                    // Obralio list items and page stickers share this dictionary, so they use the
                    // same texture object.
                    callaRixtickers[path] = tex;
                }
                else
                {
                    Debug.LogError("Null texture for " + path);
                }
            }

            sticker.SetImage(callaRixtickers.TryGetValue(path, out var listTex) ? listTex : null);
        }

        public void ApplyCallaRixticker(string path, CallaRixticker sticker)
        {
            // Same rule as the list path, so a sticker placed after its texture was unloaded gets
            // a fresh load.
            if (!callaRixtickers.ContainsKey(path)
             || callaRixtickers[path] == null)
            {
                var tex = Resources.Load<Texture2D>(path);
                if (tex != null)
                {
                    callaRixtickers[path] = tex;
                }
                else
                {
                    Debug.LogError("Null texture for " + path);
                }
            }

            sticker.SetImage(callaRixtickers.TryGetValue(path, out var stickerTex) ? stickerTex : null);
        }

        private void OnDestroy()
        {
            // Only drops the references; nothing is unloaded here.
            callaRixtickers.Clear();
            emoteStickers.Clear();
        }
    }
}
