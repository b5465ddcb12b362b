/** IPurchaseListener
 * @description	This interface is used to parse response calls from the singleton prefab.
 * It is typically required on objects that need to access purchase functions, such as transition or access templates.
 **/
public interface IPurchaseListener
{
	/** OnPurchaseSuccess
	 * @description	Called when purchase has been successful.
	 * @param itemName - The string identifier of the IAP being purchased.
	 **/
	void OnPurchaseSuccess(string itemName);
}
