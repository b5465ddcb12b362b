/*
 * A list button for one brush effect: SetEffectData takes the id, button sprite and effect prefab
 * from a brush definition, SetUnlocked decides whether a click selects that effect or opens the
 * shop, and SetSelected toggles the highlight and background. OnButtonClicked runs from
 * GenericListButton once a press is released without dragging or timing out.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Callarix.ComicCreator;

public class EffectListItem : GenericListButton
{
	public GameObject effectPrefab;
	
	[SerializeField]
	private Image lockIconImage;
	[SerializeField]
	private Image selectedHighlight;
	[SerializeField]
	private Image effectImage;
	[SerializeField]
	private Sprite selectedBackground;
	[SerializeField]
	private Image buttonImage;

	/// <summary>
	/// False until SetUnlocked is called, so a fresh item opens the shop when clicked.
	/// </summary>
	private bool unlocked;

	protected override void OnButtonClicked()
	{
		// A locked effect opens the shop and never becomes the current effect.
		if (!unlocked)
		{
			FindObjectOfType<ComicCreatorController>().OpenShopUI();
			return;
		}

		if (unlocked)
		{
			// The Clicked trigger fires only when an Animator is attached; the effect is
			// registered with EffectListManager either way.
			Animator anim = GetComponent<Animator>();
			if (anim != null)
			{
				anim.SetTrigger("Clicked");
			}
			EffectListManager.Instance.SetCurrentEffect(effectPrefab);
		}
	}
	
	public void SetSelected(bool selected)
	{
		selectedHighlight.gameObject.SetActive(selected);
		// A null overrideSprite lets the Image fall back to its own sprite when deselected.
		buttonImage.overrideSprite = selected ? selectedBackground : null;
	}

	public void SetEffectData(BrushesCollection.BrushDef brushDef)
	{
		gameObject.name = brushDef.id;
		effectImage.sprite = brushDef.buttonImage;
		effectPrefab = brushDef.effect;
	}
	
	public void SetUnlocked(bool isUnlocked)
	{
		unlocked = isUnlocked;
		lockIconImage.gameObject.SetActive(!unlocked);
		// Locked buttons are tinted to 78% brightness.
		buttonImage.color = unlocked ? Color.white : Color.white * 0.78f;
		effectImage.color = unlocked ? Color.white : Color.white * 0.78f;
	}
}
