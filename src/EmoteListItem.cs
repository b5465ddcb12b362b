/*
 * A draggable emote in the sticker list: SetEmoteItem loads its image through StickerImageManager,
 * sizes it natively or through an AspectRatioFitter, and records the lock state via
 * SetUnlockedState. SpawnSticker and BeginDrag both check that state, so unlocked emotes spawn a
 * generic sticker from the item's texture or start the base drag, while locked ones open the shop
 * instead.
 */
using UnityEngine;
using UnityEngine.UI;
using Callarix.ComicCreator;

public class EmoteListItem : GenericListItem
{
	private string emoteName;

	[SerializeField]
	private Image lockImage;

	/// <summary>
	/// Starts unlocked so an item with no state set still spawns.
	/// </summary>
	private bool unlocked = true;

	public override void SpawnSticker(bool atDefaultLocation = false, Vector3? atSpecificLocation = null)
	{
		if (!unlocked)
		{
			FindObjectOfType<ComicCreatorController>().OpenShopUI();
		}
		else
		{
			if (atDefaultLocation)
			{
				StickerPicker.Instance.SpawnGenericSticker(image.texture as Texture2D);
			}
			else
			{
				// Without the default flag the sticker goes to the given location, or to this
				// item's own position when none is passed.
				StickerPicker.Instance.SpawnGenericSticker(image.texture as Texture2D, atSpecificLocation == null ? transform.position : (Vector3)atSpecificLocation);
			}
		}
	}

	protected override void BeginDrag(UnityEngine.EventSystems.PointerEventData eventData)
	{
		if (!unlocked)
		{
			FindObjectOfType<ComicCreatorController>().OpenShopUI();
			// Clearing pointerDrag cancels the drag for locked emotes.
			eventData.pointerDrag = null;
		}
		else
		{
			base.BeginDrag(eventData);
		}
	}
	
	public override Transform SpawnIcon()
	{
		// The drag icon copies the list texture at native size, regardless of how the list image
		// itself was fitted.
		GameObject go = Instantiate(draggedImagePrefab);
		
		RawImage draggedImage = go.GetComponent<RawImage>();
		draggedImage.texture = image.texture;
		draggedImage.SetNativeSize();
		
		return go.transform;
	}
	
	public void SetEmoteItem(string path, bool isUnlocked, bool setNativeSize = true)
	{
		StickerImageManager.Instance.ApplyEmoteListImage(path, this);

		if (setNativeSize)
		{
			image.SetNativeSize();
		}
		else
		{
			var fitter = image.GetComponent<AspectRatioFitter>();
			if (fitter != null)
			{
				// Fits the texture's ratio inside the parent, e.g. 200x100 gives 2.0.
				fitter.aspectRatio = (float)image.texture.width / (float)image.texture.height;
				fitter.aspectMode = AspectRatioFitter.AspectMode.FitInParent;
			}
		}

		SetUnlockedState(isUnlocked);
	}
	
	public void SetUnlockedState(bool isUnlocked)
	{
		unlocked = isUnlocked;
		lockImage.gameObject.SetActive(!unlocked);
		image.color = Color.white * (!isUnlocked ? 0.78f : 1f);
	}
}
