/*
 * The selection outline of the sticker editors (StationeryShop and ComicCreator StickerPicker). It
 * sits just under the selected sticker among the same parent's children and follows that sticker's
 * place, turn, size and scale; with no sticker it stays where it is.
 */
using UnityEngine;

public class StickerOutline : MonoBehaviour
{
	/// <summary>
	/// The selected sticker: the CallaRixticker of either editor, or null.
	/// </summary>
	public MonoBehaviour sticker { get; set; }

	private void LateUpdate()
	{
		if (sticker == null)
		{
			return;
		}

		Transform target = sticker.transform;
		transform.position = target.position;
		transform.rotation = target.rotation;
		transform.localScale = target.localScale;

		RectTransform ownRect = transform as RectTransform;
		RectTransform targetRect = target as RectTransform;
		if (ownRect != null && targetRect != null)
		{
			ownRect.sizeDelta = targetRect.sizeDelta;
		}
	}
}
