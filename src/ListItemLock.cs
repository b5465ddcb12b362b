/*
 * A lock overlay for a list item priced in gems. SetState wraps the unlocked flag in an
 * observable, persisted under a pref key when one is given, and subscribes UpdateUnlocked, which
 * greys the linked graphics, shows the price and hides the overlay once unlocked.
 * ShowPurchasePrompt shows the gem counter and a modal dialog. PurchaseItem either spends gems and
 * sets the observable, which runs UpdateUnlocked, or opens the gem store when the player is short.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;
using I2.Loc;

public class ListItemLock : MonoBehaviour
{
	[SerializeField]
	private TMP_Text priceText;
	[SerializeField]
	private int gemPrice = 10;

	[SerializeField]
	private Graphic[] greyedImages;

	private Observable<bool> isUnlocked;
	public bool IsUnlocked { get { return (bool)isUnlocked; } }

	public void SetState(string isPurchasedPref, bool isUnlocked)
	{
		if (isPurchasedPref != null)
			this.isUnlocked = new ObservablePrefBool(isPurchasedPref, isUnlocked);
		else this.isUnlocked = new Observable<bool>(isUnlocked);
		this.isUnlocked.AddObserver(UpdateUnlocked);
		UpdateUnlocked();
	}

	private void UpdateUnlocked()
	{
		foreach (Graphic greyed in greyedImages)
		{
			// Multiplying a Color by a float scales alpha too, so locked graphics are drawn at 78%
			// brightness and 78% opacity.
			greyed.color = Color.white * ((bool)isUnlocked ? 1 : 0.78f);
		}
		priceText.text = PriceText;
		gameObject.SetActive(!(bool)isUnlocked);
	}

	private string PriceText { get { return "<sprite name=Gem>" + gemPrice; } }

	public void ShowPurchasePrompt()
	{
		Callarix.StationeryShop.StationeryShopController.Instance.SetActiveGems(true);
		PanelManager.Instance.GetPanel<DialogPanel>().ShowDialog(string.Empty, string.Format(ScriptLocalization.Store.UnlockThisItem, PriceText), PurchaseItem, PurchaseCancel, Panel.PanelShowType.Modal, TMPro.TextAlignmentOptions.Center);
	}

	private void PurchaseItem()
	{
		// The gem count must be at least the price; 10 gems are enough for a 10-gem item.
		if ((int)Singleton<PlayerCurrency>.Instance.Gems >= gemPrice)
		{
			Singleton<PlayerCurrency>.Instance.SpendGems(new GemsSpentData(gemPrice, name));
			isUnlocked.Value = true;
		}
		else PanelManager.Instance.GetPanel<IAPPanel>().ShowPanel<IAPGemSubPanel>();
		Callarix.StationeryShop.StationeryShopController.Instance.SetActiveGems(false);
	}

	private void PurchaseCancel()
	{
		Callarix.StationeryShop.StationeryShopController.Instance.SetActiveGems(false);
	}
}
