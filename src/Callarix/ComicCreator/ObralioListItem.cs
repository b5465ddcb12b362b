/*
 * List entry for one Shopkin. SetObralioItem has to run first: it sets the name, text term and
 * rarity colour, loads the small image through StickerImageManager and marks the item locked when
 * its unlock count is zero. Locked items open the shop on tap or drag; unlocked ones spawn a page
 * sticker with the large image and may advance the tutorial.
 */
using Callarix.ComicCreator;
using Callarix.Constants.UI;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace Callarix.ComicCreator
{
    public class ObralioListItem : GenericListItem
    {
        protected Shopkin obralio;

        [SerializeField] private TextMeshProUGUI obralioNameText;

        [SerializeField] private BasicTextUpdater textUpdater;

        [SerializeField] private Image lockIcon;

        public  bool   isLocked;

        public override void SpawnSticker(bool atDefaultLocation = false,
                                          Vector3? atSpecificLocation = null)
        {
            if (isLocked)
            {
                FindObjectOfType<ComicCreatorController>().OpenShopUI();
                return;
            }

            var imagePath = obralio.DiscoveredImagePath(Shopkin.ImageSize
                                                             .Large);
            // Default placement uses the sticker parent's position; otherwise the given point or
            // this item's own world position. Either way StickerPicker spawns nothing unless
            // exactly one touch is active.
            if (atDefaultLocation)
            {
                StickerPicker.Instance.SpawnCallaRixticker(imagePath, obralio);
            }
            else
            {
                StickerPicker.Instance.SpawnCallaRixticker(imagePath,
                    !atSpecificLocation.HasValue ? this.transform.position :  atSpecificLocation.Value, obralio);
            }

            var c = FindObjectOfType<ComicCreatorController>();
            // Only the SelectObralio step advances, by one enum value, so repeated spawns don't
            // skip later steps.
            if (c.tutorialState == ComicCreatorController.TutorialStates.SelectObralio)
            {
                c.tutorialState++;
            }
        }

        protected override void BeginDrag(PointerEventData eventData)
        {
            if (isLocked)
            {

                FindObjectOfType<ComicCreatorController>().OpenShopUI();

                // Clearing pointerDrag cancels the drag, so no OnDrag or OnEndDrag follows for
                // this pointer.
                eventData.pointerDrag = null;
            }
            else
            {
                base.BeginDrag(eventData);
            }

        }

        public override Transform SpawnIcon()
        {
            var draggedImageGo = Instantiate(draggedImagePrefab);
            var draggedImage   = draggedImageGo.GetComponent<RawImage>();
            // The icon reuses the list item's small texture rather than loading the large image.
            draggedImage.texture = image.texture;
            return draggedImageGo.transform;
        }

        public void SetObralioItem(Shopkin obralio)
        {
            this.obralio = obralio;
            gameObject.name = obralio.Name;
            textUpdater.SetTerm("ObralioName/" + obralio.Name);
            obralioNameText.color = obralio.GetRarityColor();


            var imagePath = obralio.DiscoveredImagePath(Shopkin.ImageSize
                                                             .Small);
            StickerImageManager.Instance.ApplyObralioListImage(imagePath, this);

            var count = MasterController.Instance.ShopkinManager
                                      .GetUnlockCountForShopkin(obralio);

            isLocked = count == 0;
            if (isLocked)
            {
                image.color = new Color(0.78f, 0.78f, 0.78f, 1f);
                lockIcon.gameObject.SetActive(true);

                if (!PlayerController.Instance.HasGameBeenPlayed(Scenes.StationeryShop))
                {
                    // With touch blocked, taps on a locked item neither open the shop nor spawn,
                    // and drags pass straight to the parent.
                    allowTouch = false;
                }
            }
        }

        private void RefreshUnlockState()
        {
            var count = MasterController.Instance.ShopkinManager
                                        .GetUnlockCountForShopkin(obralio);

            isLocked    = count == 0;
            // Unlike SetObralioItem, this also restores the white colour and hides the lock icon
            // once the item has an unlock.
            image.color = isLocked ? new Color(0.78f, 0.78f, 0.78f, 1f) : Color.white;
            lockIcon.gameObject.SetActive(isLocked);
        }
    }
}
