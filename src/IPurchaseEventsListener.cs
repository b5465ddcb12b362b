using UnityEngine.Purchasing;

/** IPurchaseEventsListener
 * @description	This interface is an extension on the "IPurchaseListener" interface, which is used to parse responses from the singleton
 * prefab. It is typically used on a component which accesses the prefab in order for it to subscribe and parse for callback
 * responses.
 **/
public interface IPurchaseEventsListener
{
	/** OnPurchasesInitialized
	 * @description Called when the billing system is properly initialized.
	 **/
	void OnPurchasesInitialized();
	
	/** OnPurchaseStart
	 * @description Call when a purchase call is initiated.
	 * @param itemName - The string identifier of the IAP being purchased.
	 **/
	void OnPurchaseStart(string itemName);

	/** OnPurchaseSuccess
	 * @description	Called when purchase has been successful.
	 * @param itemName - The string identifier of the IAP being purchased.
	 **/
	void OnPurchaseSuccess(string itemName);
	
	/** OnPurchaseFailure
	 * @description	Called when purchase has failed.
	 * @param itemName - The string identifier of the IAP being purchased.
	 * @param error - The error that occurred during the purchase attempt.
	 **/
	void OnPurchaseFailure(string itemName, PurchaseFailureReason error);
	
	/** OnRestoreStart
	 * @description	Called when the user initiates a restore request.
	 **/
	void OnRestoreStart();

	/** OnPurchasesRestored
	 * @description	Called when the restore request has completed.
	 * @param success - Boolean value for success.
	 * @param restoreCount - The number of items that were successfully restored.
	 **/
	void OnPurchasesRestored(bool success, int restoreCount);
}
