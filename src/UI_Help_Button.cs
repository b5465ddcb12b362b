/*
 * Opens the EnterVIPanel through the PanelManager when a purchase callback reports the "vipcode"
 * item.
 */
using UnityEngine;

public class UI_Help_Button : MonoBehaviour 
{
	public void SetMessageText()
	{
	}

	void OnItemPurchased(string itemId)
	{
		if(itemId == "vipcode")
			Singleton<PanelManager>.Instance.GetPanel<EnterVIPanel>().ShowPanel(true);
	}

}
