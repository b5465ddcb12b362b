/*
 * When a drag ends over this UI element and the dragged object has a GenericListItem, asks that
 * item to spawn a sticker at the pointer's screen position.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Callarix.ComicCreator
{
	public class ComicCreatorStickerDropTarget : UIBehaviour, IDropHandler {

		#region IDropHandler implementation

		public void OnDrop (PointerEventData eventData)
		{
			GenericListItem item = eventData.pointerDrag.GetComponent<GenericListItem> ();
			if (item == null)
				return;

			item.SpawnSticker (false, eventData.position);
		}

		#endregion
	}

}
