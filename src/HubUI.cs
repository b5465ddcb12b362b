/*
 * The hub navigation bar. Show activates the bar and sets whether the collection and blind bag
 * button groups appear. SetInteractible locks or unlocks six navigation buttons together.
 */
using UnityEngine;

public class HubUI : MonoBehaviour
{
	#region Inspector fields

	[SerializeField]
	private GameObject collectionButtonParent;

	[SerializeField]
	private GameObject blindBagButtonParent;

	[SerializeField]
	private UI_Navigation_Button collectionButton;

	[SerializeField]
	private UI_Navigation_Button blindBagButton;

	[SerializeField]
	private UI_Navigation_Button storeButton;

	[SerializeField]
	private UI_Navigation_Button settingsButton;

	[SerializeField]
	private UI_Navigation_Button giftButton;

	[SerializeField]
	private UI_Navigation_Button moreGamesButton;

	[SerializeField]
	private UI_Navigation_Button[] lockableButtons;
	#endregion

	public void Show(bool showCollectionButton, bool showBlindBagButton)
	{
		// By default, buttons are always shown.
		this.gameObject.SetActive(true);

		// Perform additional adjustments if need be...
		collectionButtonParent.SetActive(showCollectionButton);
		// Deactivating first means that, when showBlindBagButton is true, the group goes through
		// an inactive-to-active change, so its OnDisable and OnEnable run again even if it was
		// already shown.
		blindBagButtonParent.SetActive(false);
		blindBagButtonParent.SetActive(showBlindBagButton);
	}

	public void SetInteractible(bool interactable)
	{
		// Lock/Unlock the navigation buttons...
		collectionButton.Interactable = interactable;
		blindBagButton.Interactable = interactable;
		settingsButton.Interactable = interactable;
		giftButton.Interactable = interactable;
		moreGamesButton.Interactable = interactable;
		storeButton.Interactable = interactable;
	}
}
