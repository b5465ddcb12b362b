/*
 * Defines one emote button in the sticker list, which spawns a generic sticker from its image once
 * the emote is unlocked. Tapping or dragging a locked emote shows the purchase prompt instead, and
 * cancels the drag. Setting up the item loads its list image, sizes it, and keys its lock state by
 * the collection and sticker ids.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Callarix.StationeryShop
{
    public class EmoteListItem : GenericListItem
    {
        private string emoteName;

        [SerializeField]
        private ListItemLock lockState;

        /// <summary>
        /// atDefaultLocation places the sticker at the sticker parent's position. Otherwise it uses
        /// the given point, or this button's own position when none is given.
        /// </summary>
        public override void SpawnSticker(bool atDefaultLocation = false, Vector3? atSpecificLocation = null)
        {
            if (!lockState.IsUnlocked)
            {
                lockState.ShowPurchasePrompt();
                return;
            }

            if (atDefaultLocation)
            {
                StickerPicker.Instance.SpawnGenericSticker(image.texture as Texture2D);
            }
            else
            {
                StickerPicker.Instance.SpawnGenericSticker(image.texture as Texture2D, atSpecificLocation ?? transform.position);
            }
        }

        protected override void BeginDrag(PointerEventData eventData)
        {
            if (!lockState.IsUnlocked)
            {
                lockState.ShowPurchasePrompt();
                // Clearing pointerDrag stops the event system from sending further drag events to
                // this item for this gesture.
                eventData.pointerDrag = null;
                return;
            }
            base.BeginDrag(eventData);
        }

        public override Transform SpawnIcon()
        {
            // The drag icon copies this button's texture at native size, so it shows the emote at
            // full size while dragged.
            var go = Instantiate(draggedImagePrefab);
            var t = go.GetComponent<RawImage>();
            t.texture = image.texture;
            t.SetNativeSize();
            return go.transform;
        }

        public void SetEmoteItem(StickerCollection collection, StickerDef sticker, bool isUnlocked, bool setNativeSize = true)
        {
            name = sticker.id;
            
            StickerImageManager.Instance.ApplyEmoteListImage(sticker.GetPath(collection), this);

            if (setNativeSize)
            {
                image.SetNativeSize();
            }
            else
            {
                // Without native sizing the fitter keeps the texture's proportions inside the
                // parent. A 200 by 100 texture gives a ratio of 2.
                var aspectRatioFitter = image.GetComponent<UnityEngine.UI.AspectRatioFitter>();
                if (aspectRatioFitter != null)
                {
                    aspectRatioFitter.aspectRatio = (float)image.texture.width / image.texture.height;
                    aspectRatioFitter.aspectMode = UnityEngine.UI.AspectRatioFitter.AspectMode.FitInParent;
                }
            }

            // The lock key combines the collection id and the sticker id, so the same sticker id
            // in two collections gets separate purchase state.
            lockState.SetState(string.Format("StationeryShop_Bought_{0}_{1}", collection.id, sticker.id), isUnlocked);
        }
    }
}
