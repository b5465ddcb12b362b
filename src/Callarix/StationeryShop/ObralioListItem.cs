/*
 * A list entry for a collectible character. SetObralioItem fills in its name, rarity color and
 * small image, then sets the lock from the player's unlock count. A locked entry opens the
 * blind-box purchase panel when tapped or dragged. An unlocked one spawns the large-image sticker
 * through StickerPicker and moves the tutorial on from its character-selection step.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using I2.Loc;
using TorvaRa;

namespace Callarix.StationeryShop
{
	public class ObralioListItem : GenericListItem
	{
		protected Shopkin obralio;
		[SerializeField] private TextMeshProxyUGUI obralioNameText;
		[SerializeField] private ListItemLock lockState;

		public bool IsUnlocked
		{
			get
			{
				return lockState.IsUnlocked;
			}
		}

		public override void SpawnSticker(bool atDefaultLocation = false, Vector3? atSpecificLocation = null)
		{
			if (!lockState.IsUnlocked)
			{
				ShowIAPPanel();
				return;
			}

			string imagePath = obralio.DiscoveredImagePath(Shopkin.ImageSize.Large);
			if (atDefaultLocation)
			{
				StickerPicker.Instance.SpawnCallaRixticker(imagePath, obralio);
			}
			else
			{
				// With no explicit location, the sticker spawns at this list entry's world
				// position.
				StickerPicker.Instance.SpawnCallaRixticker(imagePath, atSpecificLocation.HasValue ? atSpecificLocation.Value: transform.position, obralio);
			}

			StationeryShopController sc = StationeryShopController.Instance;
			// The step advances only from SelectObralio, so later spawns never skip further
			// tutorial steps.
			if(sc.tutorialState == StationeryShopController.TutorialStates.SelectShopkin)
			{
				sc.tutorialState++;
			}
		}

		protected override void BeginDrag(PointerEventData eventData)
		{
			if (!lockState.IsUnlocked)
			{
				ShowIAPPanel();
				// Clearing pointerDrag drops this gesture's remaining drag events, so no icon is
				// created and the list is not scrolled.
				eventData.pointerDrag = null;
			}
			else
			{
				base.BeginDrag(eventData);
			}
		}

		public override Transform SpawnIcon()
		{
			GameObject go = Instantiate<GameObject>(draggedImagePrefab);
			RawImage rawImage = go.GetComponent<RawImage>();
			// The drag icon reuses the list entry's texture, so nothing is loaded again.
			rawImage.texture = image.texture;
			return go.transform;
		}

		public void SetObralioItem(Shopkin obralio)
		{
			this.obralio = obralio;
			gameObject.name = obralio.Name;
			obralioNameText.text = obralio.Name;
			obralioNameText.Child.color = obralio.GetRarityColor();

			string imagePath = obralio.DiscoveredImagePath(Shopkin.ImageSize.Small);
			StickerImageManager.Instance.ApplyObralioListImage(imagePath, this);
			RefreshUnlockState();

			// A locked character on a player who has not yet played this scene turns touch off.
			// OnPointerDown then returns before setting held, so taps and drags on it do nothing.
			if (!lockState.IsUnlocked && !PlayerController.Instance.HasGameBeenPlayed(Scenes.StationeryShop))
			{
				allowTouch = false;
			}
		}

		private void RefreshUnlockState()
		{
			int unlockCount = Singleton<MasterController>.Instance.ShopkinManager.GetUnlockCountForShopkin(obralio);
			// An unlock count above zero unlocks the entry; a count of 0 leaves it locked.
			lockState.SetState(null, unlockCount > 0);
		}

		private void ShowIAPPanel()
		{
			Singleton<PanelManager>.Instance.GetPanel<IAPPanel>().ShowPanel<IAPBlindBoxSubPanel>();
		}
	}
}
