/*
 * Builds the sticker grid for one emote pack. FillList sizes the grid cells from the chosen
 * prefab, replaces the children with one item per sticker sorted by category, and keeps the pack
 * so RefreshUnlockState can update each item's lock state after a purchase. A sticker counts as
 * unlocked when its pack has no purchase id, when that purchase is unlocked, or when the sticker
 * is marked alwaysUnlocked.
 */
using UnityEngine;
using Callarix;
using System.Linq;
using UnityEngine.UI;

namespace Callarix.ComicCreator
{
	public class ComicCreatorEmojiPopulator : MonoBehaviour
	{
		private StickerCollection currentEmoteCollection;
		[SerializeField]private EmoteListItem genericStickerItem;
		[SerializeField]private EmoteListItem textEmoteStickerItem;
		[SerializeField]private ComicCreatorController gameController;

		[SerializeField]private BasicTextUpdater listTitle;

		public void FillList(string type)
		{
			// Case-insensitive match: the "stickers_text" pack uses the text item prefab and its
			// cell size, and every other pack uses the generic one.
			bool isTextCollection = type.ToLower().CompareTo ("stickers_text") == 0;
			GridLayoutGroup grid = GetComponent<GridLayoutGroup> ();
			LayoutElement layout = isTextCollection ? textEmoteStickerItem.GetComponent<LayoutElement> () : genericStickerItem.GetComponent<LayoutElement> ();
			grid.cellSize = new Vector2 (layout.preferredWidth, layout.preferredHeight);
			foreach (Transform child in transform)
			{
				// Destroy removes the old items at the end of the frame, not at once.
				Destroy (child.gameObject);
			}

			// Resources.Load returns null when no StickerCollection exists at this path, so type
			// must name a pack asset under EmotePacks.
			var pack = Resources.Load<StickerCollection> (string.Format ("EmotePacks/{0}", type));
			listTitle.SetTerm (pack.id);

			bool unlocked = true;
			if (!string.IsNullOrEmpty (pack.iapId) && !StoreController.Instance.IsItemUnlocked (pack.iapId))
				unlocked = false;

			foreach (StickerDef st in pack.stickers.OrderBy (st => st.category))
			{
				EmoteListItem item = Instantiate(isTextCollection ? textEmoteStickerItem : genericStickerItem);
				item.transform.SetParent(transform, false);
				// Items are named by sticker id so RefreshUnlockState can find them with
				// FindChild.
				item.name = st.id;
				item.SetEmoteItem(st.GetPath(pack), unlocked || st.alwaysUnlocked, !isTextCollection);
			}

			currentEmoteCollection = pack;
		}

		public void RefreshUnlockState()
		{
			if (currentEmoteCollection == null)
				return;

			bool unlocked = true;
			if (!string.IsNullOrEmpty (currentEmoteCollection.iapId) && !StoreController.Instance.IsItemUnlocked (currentEmoteCollection.iapId))
				unlocked = false;

			foreach (StickerDef st in currentEmoteCollection.stickers)
			{
				Transform childItem = transform.FindChild (st.id);
				EmoteListItem item = childItem != null ? childItem.GetComponent<EmoteListItem>() : null;
				if (item == null)
					continue;
				
				item.SetUnlockedState (unlocked || st.alwaysUnlocked);
			
			}
		}

	}

}
