/*
 * Does nothing if mystery_store is already purchased; otherwise it only writes a log line.
 */
using UnityEngine;
using TorvaRa;

public class HubFashionUnlockHelpButton : MonoBehaviour
{
    public void ShowHelpMessage()
    {
        if (MKIAPManager.HasPurchasedItem("mystery_store"))
            return;

        Debug.Log("This should be replaced with a Special Dialog");
    }
}
