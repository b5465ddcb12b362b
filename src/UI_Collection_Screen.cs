/*
 * Shows the collection screen header and a count of unlocked figures out of the total. While
 * enabled it hides the street scene and the blind bag object, and it restores both when disabled.
 * The count is refreshed every three seconds.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;
using I2.Loc;
using Callarix.Hub;

public class UI_Collection_Screen : MonoBehaviour
{
	[SerializeField]
	private GameObject blindBag;
	[SerializeField]
	private BasicTextUpdater nameHeader;
	[SerializeField]
	private Text shopkinCount;
	private float countUpdateTime = 0f;

	private void OnEnable()
	{
		// An empty player name uses the default title. Otherwise the name fills the title format
		// term.
		if (string.IsNullOrEmpty(PlayerController.Instance.PlayerName))
		{
			nameHeader.SetText(LocalizationManager.GetTermTranslation("Collection/Title/DefaultTitle"));
		}
		else
		{
			nameHeader.SetText(string.Format(ScriptLocalization.Get("Collection/Title/PlayersTitleFormat"), PlayerController.Instance.PlayerName));
		}
		blindBag.SetActive(value: false);
		shopkinCount.text = Singleton<MasterController>.Instance.ShopkinManager.GetShopkinUnlockCount() + "/" + Singleton<MasterController>.Instance.ShopkinManager.GetShopkinCount();

		HubController.Instance.ShowStreetScene(false);
	}

	void OnDisable()
	{
		HubController.Instance.ShowStreetScene(true);
		blindBag.SetActive(true);
	}
	private void Update()
	{
		// Adds up frame time and rebuilds the count text once it passes 3 seconds, e.g. "12/150".
		countUpdateTime += Time.deltaTime;
		if (countUpdateTime > 3f)
        {
			countUpdateTime = 0f;
			shopkinCount.text = Singleton<MasterController>.Instance.ShopkinManager.GetShopkinUnlockCount() + "/" + Singleton<MasterController>.Instance.ShopkinManager.GetShopkinCount();
		}
	}
}
