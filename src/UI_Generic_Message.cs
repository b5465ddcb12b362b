/*
 * Shows a message in a scrollable text panel, split into pages at "<page>" markers, with back/next
 * paging buttons and either OK/cancel or a single purchase button. SetMessage, or a SetMessageTerm
 * overload that first translates a localization term, stores the pages, font size and alignment in
 * fields. The page buttons and OnEnable reuse those stored values. Each text change goes through
 * basicText, whose active rect becomes the scroll content, and then restarts ScrollToTop.
 * OnDisable empties the pages and text, so a message must be set again after the panel is
 * re-enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Text.RegularExpressions;


public class UI_Generic_Message : MonoBehaviour 
{

	[SerializeField]
	private BasicTextUpdater basicText;
	[SerializeField]
	private TMPro.TextMeshProUGUI messageText;

	[SerializeField]
	private ScrollRect scrollRect;

	[SerializeField]
	private UI_Navigation_Button backButton;
	[SerializeField]
	private UI_Navigation_Button nextButton;

	[SerializeField]
	private Image backButtonImage;
	[SerializeField]
	private Image nextButtonImage;

	[SerializeField]
	private UI_Navigation_Button okButton;
	[SerializeField]
	private UI_Navigation_Button cancelButton;

	[Header("VIP Purchase")]
	[SerializeField]
	private UI_Navigation_Button buyVIPButton;
	[SerializeField]
	private Text buyVIPText;

	[Header("Fashion Purchase")]
	[SerializeField]
	private UI_Navigation_Button buyFashionButton;
	[SerializeField]
	private Text buyFashionText;


	[Header("Item Hunt Purchase")]
	[SerializeField]
	private UI_Navigation_Button buyItemHuntButton;
	[SerializeField]
	private Text buyItemHuntText;

	public enum MessageType
	{
		General,
		BuyVIP,
		BuyFashion,
		BuyItemHunt
	}

	/// <summary>
	/// Index of the page on screen. ConfigurePages disables the paging buttons at either end, which
	/// keeps it within 0..pages.Length-1.
	/// </summary>
	private int currentPage;

	private string[] pages;

	private bool alignTopLeft;
	private bool useEnglish = false;

	/// <summary>
	/// -1 means auto-sized text; any other value is a fixed size that is reapplied on every page
	/// turn.
	/// </summary>
	private int fontSize = -1;

	void OnEnable()
	{
		if(alignTopLeft)
			messageText.alignment = TMPro.TextAlignmentOptions.TopLeft;
		else
			messageText.alignment = TMPro.TextAlignmentOptions.Center;

		StartCoroutine(ScrollToTop());
	}

	void OnDisable()
	{
		// Clearing the text and calling ForceMeshUpdate empties the mesh right away, so the old
		// message does not show when the panel is enabled again.
		messageText.text = string.Empty;
		pages = new string[0];

		currentPage = 0;
		messageText.ForceMeshUpdate();
	}

	public void SetMessage(string message, int fontSize = -1, bool alignTopLeft = false, bool forceEnglish = false,  bool cancelable = false, MessageType messageType = MessageType.General)
	{
		useEnglish = forceEnglish;

		// Splits at each "<page>" marker and drops the whitespace just before it, so "One
		// \n<page>Two" gives ["One", "Two"]. A message without markers gives a single page, so
		// pages[0] exists.
		pages = Regex.Split(message, @"\s*<page>");
		messageText.text = pages[0];
		currentPage = 0;

		if(fontSize == -1)
			messageText.enableAutoSizing = true;
		else
		{
			messageText.enableAutoSizing = false;
			messageText.fontSize = fontSize;
		}

		this.fontSize = fontSize;
		this.alignTopLeft = alignTopLeft;
		if(alignTopLeft)
			messageText.alignment = TMPro.TextAlignmentOptions.TopLeft;
		else
			messageText.alignment = TMPro.TextAlignmentOptions.Center;

		// messageText is set first. basicText then applies the language and size, and the scroll
		// view is pointed at whichever text rect basicText reports as active.
		basicText.ForceEnglish(useEnglish);
		basicText.UpdateText(fontSize);
		scrollRect.content = basicText.GetActiveRectTransfrom();

		ConfigurePages();
		ConfigureButtons(cancelable, messageType);

		StartCoroutine(ScrollToTop());
	}

	public void SetMessageTerm(string messageTerm, int fontSize = -1, bool alignTopLeft = false, bool messageHasPages = false, bool cancelable = false)
	{
		string message = I2.Loc.LocalizationManager.GetTermTranslation(messageTerm);
		// Paging comes from the "<page>" markers in the message, so messageHasPages needs no
		// forwarding and the translated text is never forced to English.
		SetMessage(message, fontSize, alignTopLeft, false, cancelable);
	}
	
	public void SetMessageTerm(string messageTerm, MessageType messageType)
	{
		string message = I2.Loc.LocalizationManager.GetTermTranslation(messageTerm);
		SetMessage(message, -1, false, false, false, messageType);
	}

	void ConfigurePages()
	{
		// With three pages, back is disabled and half transparent on page 0, and next is on page
		// 2. A single page hides both buttons.
		if(pages.Length > 1)
		{
			backButton.gameObject.SetActive(true);
			nextButton.gameObject.SetActive(true);

			backButtonImage.color = new Color(255, 255, 255, 1.0f);
			nextButtonImage.color = new Color(255, 255, 255, 1.0f);

			backButton.Interactable = true;
			nextButton.Interactable = true;

			if(currentPage == 0)
			{
				backButton.Interactable = false;
				backButtonImage.color = new Color(255, 255, 255, 0.5f);
			}

			if(currentPage == pages.Length - 1)
			{
				nextButton.Interactable = false;
				nextButtonImage.color = new Color(255, 255, 255, 0.5f);
			}
		}
		else
		{
			backButton.gameObject.SetActive(false);
			nextButton.gameObject.SetActive(false);
		}
	}

	void ConfigureButtons(bool cancelable, MessageType messageType)
	{
		if(messageType == MessageType.General)
		{
			buyVIPButton.gameObject.SetActive(false);
			buyFashionButton.gameObject.SetActive(false);
			buyItemHuntButton.gameObject.SetActive(false);

			cancelButton.gameObject.SetActive(cancelable);

			RectTransform okRect = okButton.GetComponent<RectTransform>();
			RectTransform cancelRect = cancelButton.GetComponent<RectTransform>();

			Vector2 okPos = okButton.GetComponent<RectTransform>().anchoredPosition;
			Vector2 cancelPos = cancelButton.GetComponent<RectTransform>().anchoredPosition;

			// OK and cancel are stacked around the centre. With an OK height of 80, OK sits at y
			// 40 and cancel at y -40; without cancel, OK sits at y 0.
			okPos.y = cancelable ? okRect.sizeDelta.y/2 : 0;
			cancelPos.y = -okPos.y;

			okRect.anchoredPosition = okPos;
			cancelRect.anchoredPosition = cancelPos;
		}
		else
		{
			// Only the purchase button matching messageType is shown and cancel is hidden. OK
			// drops by half its height, e.g. to y -40 for a height of 80.
			buyVIPButton.gameObject.SetActive(messageType == MessageType.BuyVIP);
			buyFashionButton.gameObject.SetActive(messageType == MessageType.BuyFashion);
			buyItemHuntButton.gameObject.SetActive(messageType == MessageType.BuyItemHunt);
			cancelButton.gameObject.SetActive(false);

			RectTransform okRect = okButton.GetComponent<RectTransform>();

			Vector2 okPos = okButton.GetComponent<RectTransform>().anchoredPosition;

			okPos.y = -okRect.sizeDelta.y/2;

			okRect.anchoredPosition = okPos;


			string priceText = string.Empty;

			// The price label comes from the IAP manager for the store item tied to this message
			// type.
			if(messageType == MessageType.BuyVIP)
			{
				priceText = TorvaRa.MKIAPManager.GetPriceForItem("vipcode", false);
				buyVIPText.text = priceText;
			}

			else if(messageType == MessageType.BuyFashion)
			{

				priceText =  TorvaRa.MKIAPManager.GetPriceForItem("mystery_store", false);
				buyFashionText.text = priceText;

			}
			else if(messageType == MessageType.BuyItemHunt)
			{
				priceText = TorvaRa.MKIAPManager.GetPriceForItem("party_store", false);
				buyItemHuntText.text = priceText;
			}
		}


	}

	public void NextButtonPressed()
	{
		// There is no bounds check; this relies on ConfigurePages having disabled next on the last
		// page.
		currentPage++;
		messageText.text = pages[currentPage];

		basicText.ForceEnglish(useEnglish);
		// Uses the font size stored by SetMessage, so every page keeps the same sizing.
		basicText.UpdateText(fontSize);
		ConfigurePages();

		StartCoroutine(ScrollToTop());
	}

	public void PreviousButtonPressed()
	{
		// This relies on back being disabled on page 0.
		currentPage-=1;
		messageText.text = pages[currentPage];

		basicText.ForceEnglish(useEnglish);
		basicText.UpdateText(fontSize);
		ConfigurePages();

		StartCoroutine(ScrollToTop());
	}

	/// <summary>
	/// Sets the scroll view to its top now, and again after the second and third frames, so content
	/// resized in those frames still starts at the top.
	/// </summary>
	IEnumerator ScrollToTop()
	{

		scrollRect.verticalNormalizedPosition = 1.0f;

		yield return null;
		yield return null;

		scrollRect.verticalNormalizedPosition = 1.0f;
		
		yield return null;

		scrollRect.verticalNormalizedPosition = 1.0f;
	}

}
