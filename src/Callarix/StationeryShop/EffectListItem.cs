/*
 * A list button for one brush effect. SetEffectItem fills it from a brush definition and ties its
 * lock to a purchase key; a click either opens the purchase prompt or makes this item's prefab the
 * current effect.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

namespace Callarix.StationeryShop
{
	public class EffectListItem : GenericListButton
	{
		[SerializeField]
		private Image selectedHighlight;
		[SerializeField]
		private Image effectImage;
		[SerializeField]
		private Image buttonImage;
		[SerializeField]
		private Sprite selectedBackground;
		
		[SerializeField]
		private ListItemLock lockState;

		public GameObject effectPrefab;

		public void SetEffectItem(BrushesCollection collection, BrushesCollection.BrushDef brush, bool isUnlocked)
		{
			gameObject.name = brush.id;
			effectImage.sprite = brush.buttonImage;
			effectPrefab = brush.effect;
			// The pref key joins the collection and brush ids, so collection "A" with brush "B"
			// gives "StationeryShop_Purchased_A_B".
			lockState.SetState(string.Format("StationeryShop_Purchased_{0}_{1}", collection.id, brush.id), isUnlocked);
		}

		protected override void OnButtonClicked()
		{
			if (!lockState.IsUnlocked)
			{
				lockState.ShowPurchasePrompt();
				return;
			}
			if (lockState.IsUnlocked)
			{
				Animator animator = GetComponent<Animator>();
				if (animator != null)
				{
					animator.SetTrigger("Clicked");
				}
				EffectListManager.Instance.SetCurrentEffect(effectPrefab);
			}
		}

		public void SetSelected(bool selected)
		{
			selectedHighlight.gameObject.SetActive(selected);
			// A null overrideSprite falls back to the Image's own sprite.
			buttonImage.overrideSprite = selected ? selectedBackground : null;
		}
	}
}
