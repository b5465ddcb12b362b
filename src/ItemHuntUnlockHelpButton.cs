/*
 * Does nothing once party_store is purchased; otherwise it disables this component and writes a
 * log line.
 */
using UnityEngine;
using TorvaRa;

public class ItemHuntUnlockHelpButton : MonoBehaviour
{
    public void OnClick()
    {
        ShowHelpMessage();
    }

    public void ShowHelpMessage()
    {
        if (MKIAPManager.HasPurchasedItem("party_store"))
            return;

        this.enabled = false;

        Debug.Log("This should be replaced with a Special Dialog");
    }
}
