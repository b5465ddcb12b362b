/*
 * Fills the sticker list with one button per sticker of an emote pack. The pack is the
 * StickerCollection asset at Resources/EmotePacks/<type>; its stickers are listed by category. The
 * "stickers_text" pack uses the text button prefab and its cell size, and its stickers keep the
 * button's size instead of the texture's. A pack with an iapId is locked until the store has it,
 * except for stickers marked alwaysUnlocked.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Callarix.StationeryShop
{
	public class StationeryShopEmojiPopulator : MonoBehaviour
	{
		[SerializeField] private EmoteListItem genericStickerItem;
		[SerializeField] private EmoteListItem textEmoteStickerItem;
		[SerializeField] private BasicTextUpdater listTitle;

		public void FillList(string type)
		{
			bool isTextCollection = type.ToLower() == "stickers_text";
			EmoteListItem prefab = isTextCollection ? textEmoteStickerItem : genericStickerItem;

			// The grid takes its cell size from the prefab's preferred size.
			GridLayoutGroup grid = GetComponent<GridLayoutGroup>();
			LayoutElement layout = prefab.GetComponent<LayoutElement>();
			grid.cellSize = new Vector2(layout.preferredWidth, layout.preferredHeight);

			// Destroy is deferred to the end of the frame, so the old buttons are still children
			// while the new ones are added.
			foreach (Transform child in transform)
			{
				Destroy(child.gameObject);
			}

			StickerCollection pack = Resources.Load<StickerCollection>(string.Format("EmotePacks/{0}", type));
			if (pack == null)
			{
				Debug.LogError("No emote pack " + type);
				return;
			}
			listTitle.SetTerm(pack.id);

			bool unlocked = string.IsNullOrEmpty(pack.iapId) ||
				(StoreController.Instance != null && StoreController.Instance.IsItemUnlocked(pack.iapId));

			foreach (StickerDef sticker in pack.stickers.OrderBy(st => st.category))
			{
				EmoteListItem item = Instantiate(prefab);
				item.transform.SetParent(transform, false);
				item.SetEmoteItem(pack, sticker, unlocked || sticker.alwaysUnlocked, !isTextCollection);
			}
		}
	}
}
