/*
 * The store panel: a TabPanel whose pages are the gem, key, blind box and specials offers
 * (IAPGemSubPanel, IAPKeySubPanel, IAPBlindBoxSubPanel, IAPSpecialsSubPanel). Its IAPButtons call
 * PurchaseItem with what the product gives; the purchase goes through IAPController to the store.
 * IAPController grants the currencies when the store reports the purchase paid; this panel then
 * shows what was bought in the gift panel, and unlocks the boxes of a pack limited to a team,
 * season or rarity. Nothing happens for a purchase the store refuses.
 */
using System;
using TorvaRa;
using UnityEngine;

public class IAPPanel : TabPanel, IPurchaseListener
{
	private const string SpecialPrefix = "special_";

	// What the purchase waiting for the store gives.
	private class PendingPurchase
	{
		public string friendlyID;
		public GiftOpenPanel.GiftType giftType;
		public int itemAmount1;
		public int itemAmount2;
		public int itemAmount3;
		public string teamName;
		public int season;
		public string rarity;
	}

	private PendingPurchase pendingPurchase;

	protected override void Awake()
	{
		base.Awake();
		MKIAPManager.RegisterListener(this);
	}

	/// <summary>
	/// For a special offer, IAPSpecial passes its friendly ID, colour amount and tag in the
	/// teamName, season and rarity slots; they are not read as a team, season or rarity then.
	/// </summary>
	public void PurchaseItem(IAPItem item, GiftOpenPanel.GiftType giftType, int itemAmount1, int itemAmount2, int itemAmount3, string teamName, int season, string rarity)
	{
		if (item == null || string.IsNullOrEmpty(item.friendlyID))
		{
			Debug.LogError("IAPPanel: no product to buy");
			return;
		}

		pendingPurchase = new PendingPurchase
		{
			friendlyID = item.friendlyID,
			giftType = giftType,
			itemAmount1 = itemAmount1,
			itemAmount2 = itemAmount2,
			itemAmount3 = itemAmount3,
			teamName = teamName,
			season = season,
			rarity = rarity
		};

		// Registering twice is ignored; this covers a purchase made before the panel woke.
		MKIAPManager.RegisterListener(this);

		IAPController controller = Singleton<IAPController>.Instance;
		if (controller != null)
		{
			controller.PurchaseItem(item);
		}
		else
		{
			MKIAPManager.PurchaseItem(item.friendlyID);
		}
	}

	void IPurchaseListener.OnPurchaseSuccess(string itemName)
	{
		if (pendingPurchase == null || pendingPurchase.friendlyID != itemName)
		{
			return;
		}

		PendingPurchase purchase = pendingPurchase;
		pendingPurchase = null;
		ShowPurchasedItems(purchase);
	}

	private void ShowPurchasedItems(PendingPurchase purchase)
	{
		if (purchase.itemAmount1 <= 0)
		{
			// A button with no amount set has nothing to show (the gift panel would make up a coin
			// amount for it).
			return;
		}

		bool isSpecialPurchase = purchase.friendlyID.StartsWith(SpecialPrefix, StringComparison.Ordinal);
		bool limitedBoxes = !string.IsNullOrEmpty(purchase.teamName) || purchase.season > 0 || !string.IsNullOrEmpty(purchase.rarity);

		if (purchase.giftType == GiftOpenPanel.GiftType.Boxes && limitedBoxes && !isSpecialPurchase)
		{
			// The gift panel would draw the boxes from every figure; this pack draws only from its
			// team, season or rarity.
			Singleton<PanelManager>.Instance.GetPanel<BlindBoxOpenPanel>().UnlockCallarix(
				BlindBoxOpenPanel.ShopkinUnlockSources.Store, null, purchase.itemAmount1, purchase.teamName, purchase.season, purchase.rarity);
			return;
		}

		// Currencies were granted by IAPController; the gift panel shows them (and opens the boxes
		// of a box pack when closed). A VIP box shows nothing there: IAPController opens the VIP
		// panel for it.
		Singleton<PanelManager>.Instance.GetPanel<GiftOpenPanel>().ShowGift(null, purchase.giftType,
			purchase.itemAmount1, purchase.itemAmount2, purchase.itemAmount3, isSpecialPurchase);
	}
}
