/*
 * The VIP panel, in one of two views. Code entry (ShowPanel(false), or a plain Show): the player
 * types a VIP code, which is upper-cased and handed to MasterController.ValidateCode; the field is
 * cleared either way and the panel stays up for the answer. Purchased (ShowPanel(true), after the
 * "vipcode" product was bought): the player picks a Brireza (SelectBrireza; none picked gives the
 * Brireza exclusives) and claims, which clears the saved "UnclaimedVIP" flag, closes the panel and
 * opens the VIP blind bags for SelectedBrireza. Closing without claiming keeps the flag, so the
 * panel comes back at the next start. VipIAPPurchased is true while the purchased view is up; the
 * PanelManager ignores the back key then.
 */
using I2.Loc;
using TMPro;
using TorvaRa;
using UnityEngine;
using UnityEngine.UI;

public class EnterVIPanel : Panel
{
	public const string UnclaimedVIPKey = "UnclaimedVIP";

	[Header("Enter VIP Panel")]
	[SerializeField]
	private TextMeshProUGUI titleText;
	[SerializeField]
	private InputField codeInputField;
	[SerializeField]
	private GameObject codeEntryView;
	[SerializeField]
	private GameObject purchasedView;

	private bool vipIAPPurchased;
	private string selectedBrireza = string.Empty;

	public bool VipIAPPurchased
	{
		get
		{
			return vipIAPPurchased;
		}
	}

	/// <summary>
	/// The Brireza whose figures a claimed VIP purchase unlocks: "" for the Brireza exclusives,
	/// "other", or a Brireza's name.
	/// </summary>
	public string SelectedBrireza
	{
		get
		{
			return selectedBrireza;
		}
	}

	public void ShowPanel(bool vipIAPPurchased)
	{
		this.vipIAPPurchased = vipIAPPurchased;
		selectedBrireza = string.Empty;

		if (isBeingPresented && gameObject.activeSelf)
		{
			UpdateView();
		}
		else
		{
			Show();
		}
	}

	protected override void OnShow()
	{
		base.OnShow();

		if (codeInputField != null)
		{
			codeInputField.text = string.Empty;
		}
		UpdateView();

		if (ShopkinRendererController.Instance != null)
		{
			ShopkinRendererController.Instance.SetCharacter(ShopkinRendererController.RendererCharacter.Poppette);
		}
	}

	protected override void OnHide()
	{
		base.OnHide();
		vipIAPPurchased = false;
	}

	/// <summary>
	/// The submit button. An empty field is ignored.
	/// </summary>
	public void ValidateCode()
	{
		string code = codeInputField.text.Trim();
		if (string.IsNullOrEmpty(code))
		{
			return;
		}

		codeInputField.text = string.Empty;
		Debug.Log("Validating code " + code);
		Singleton<MasterController>.Instance.ValidateCode(code.ToUpper());
	}

	public void SelectBrireza(string brireza)
	{
		selectedBrireza = brireza ?? string.Empty;
	}

	/// <summary>
	/// The claim button of the purchased view.
	/// </summary>
	public void ClaimVIP()
	{
		if (!vipIAPPurchased)
		{
			return;
		}

		MKPlayerPrefs.SetBool(UnclaimedVIPKey, false);
		MKPlayerPrefs.Save(true);

		Close();

		// BlindBoxOpenPanel reads SelectedBrireza, which stays set until the next ShowPanel.
		Singleton<PanelManager>.Instance.GetPanel<BlindBoxOpenPanel>().UnlockCallarix(BlindBoxOpenPanel.ShopkinUnlockSources.VIPCode, null, BlindBoxOpenPanel.StoreUnlockType.None);
	}

	private void UpdateView()
	{
		if (codeEntryView != null)
		{
			codeEntryView.SetActive(!vipIAPPurchased);
		}
		if (purchasedView != null)
		{
			purchasedView.SetActive(vipIAPPurchased);
		}
		if (titleText != null)
		{
			titleText.text = vipIAPPurchased ? ScriptLocalization.EnterVIPPanel.UseVIPCode : ScriptLocalization.EnterVIPPanel.VIPCode;
		}
	}
}
