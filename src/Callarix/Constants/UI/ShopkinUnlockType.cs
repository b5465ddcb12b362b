/*
 * Ways a Shopkin gets unlocked, such as Gift, VIP or IAP.
 */
namespace Callarix.Constants.UI
{
	public enum ShopkinUnlockType
	{
		HubCoin,
		Gift,
		VIP,
		Restart,
		ReturnToHub,
		IAP,
		ValentinesGift,
		ChristmasGifts
	}
}
