/*
 * Purchase button that shows an item's price or purchase state. When clicked, it either tells the
 * player the item is already bought or hands the purchase, with its reward fields, to IAPPanel.
 * The reward fields come from the inspector unless Initialise overwrites them.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class IAPButton : BetterButton
{
	[SerializeField] GiftOpenPanel.GiftType giftType;
	[SerializeField] int itemAmount1;
	[SerializeField] int itemAmount2;
	[SerializeField] int itemAmount3;
	[SerializeField] string teamName;
	[SerializeField] int season;
	[SerializeField] string rarity;
	[Header("IAP References")]
	[SerializeField] IAPItem iapItem;
	[SerializeField] TMP_Text priceText;

	public void Initialise(string friendlyID, GiftOpenPanel.GiftType giftType, int itemAmount1, int itemAmount2 = 0, int itemAmount3 = 0, string teamName = "", int season = 0, string rarity = "")
	{
		this.giftType = giftType;
		this.itemAmount1 = itemAmount1;
		this.itemAmount2 = itemAmount2;
		this.itemAmount3 = itemAmount3;
		this.teamName = teamName;
		this.season = season;
		this.rarity = rarity;
		// The price label is not refreshed here. A new ID shows up only on the next OnEnable or an
		// explicit RefreshPurchasedState call.
		this.iapItem.name = friendlyID;
		this.iapItem.friendlyID = friendlyID;
	}

	override protected void OnEnable()
	{
		base.OnEnable();
		RefreshPurchasedState();
	}

	override public void OnClick()
	{
		base.OnClick();
		if (TorvaRa.MKIAPManager.HasPurchasedItem(iapItem.friendlyID))
		{
			Singleton<PanelManager>.Instance.GetPanel<DialogPanel>().ShowDialog(string.Empty, ScriptLocalization.Get("General/AlreadyPurchased"));
		}
		else
		{
			Singleton<PanelManager>.Instance.GetPanel<IAPPanel>().PurchaseItem(iapItem, giftType, itemAmount1, itemAmount2, itemAmount3, teamName, season, rarity);
		}
	}

	public void RefreshPurchasedState()
	{
		bool purchased = TorvaRa.MKIAPManager.HasPurchasedItem(iapItem.friendlyID);
		string price = TorvaRa.MKIAPManager.GetPriceForItem(iapItem.friendlyID, false);

		// The "Unavailable" string from GetPriceForItem takes priority over purchase state, so an
		// owned item whose price cannot be fetched still shows the unavailable text.
		if (price == "Unavailable")
		{
			priceText.text = ScriptLocalization.Get("General/Unavailable");
		}
		else if (!purchased)
		{
			priceText.text = price;
		}
		else
		{
			priceText.text = ScriptLocalization.Get("General/Purchased");
		}
	}
}
