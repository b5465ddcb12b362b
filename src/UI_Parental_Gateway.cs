/*
 * Parental gate that asks the user to tap the one of four buttons with a named colour and shape.
 * ConfigureParentalAdviceScreen shows the optional title and message terms, sizes the panel, picks
 * random colours and shapes, and records the correct button. ButtonClicked closes the panel on the
 * right answer. On a wrong answer it shakes the panel and builds a new question with the same
 * texts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using PolyAndCode.UI;

public class UI_Parental_Gateway : MonoBehaviour 
{

	[SerializeField]
	private BasicTextUpdater titleText;
	[SerializeField]
	private BasicTextUpdater messageText;
	[SerializeField]
	private BasicTextUpdater questionText;

	[SerializeField]
	private Animator panelAnim;

	[SerializeField]
	private Image[] buttons;

	/// <summary>
	/// Parallel arrays: colourNames[i] is the localization term for colours[i], and shapeNames[i]
	/// is the term for shapeImages[i].
	/// </summary>
	[SerializeField]
	private string[] colourNames;
	[SerializeField]
	private Color[] colours;

	[SerializeField]
	private string[] shapeNames;
	[SerializeField]
	private Sprite[] shapeImages;

	[SerializeField]
	private GameObject backButton;

	private int correctButton;

	/// <summary>
	/// Marks which of the four buttons already has a colour and shape while a question is being
	/// built.
	/// </summary>
	private bool[] buttonConfigured;

	private bool showBackButton = true;

	#region CONFIGURE
	public void ConfigureParentalAdviceScreen(string titleTerm, string messageTerm, bool showBackButton = true)
	{
		this.showBackButton = showBackButton;
		backButton.SetActive(showBackButton);
		buttonConfigured = new bool[4];

		titleText.gameObject.SetActive(!string.IsNullOrEmpty(titleTerm));
		messageText.gameObject.SetActive(!string.IsNullOrEmpty(messageTerm));

		// The panel is 1000 units tall when a title or message is shown and 500 when only the
		// question is.
		if(titleText.gameObject.activeSelf || messageText.gameObject.activeSelf)
		{
			titleText.SetTerm(titleTerm);
			messageText.SetTerm(messageTerm);

			SetPanelSize(1000.0f);
		}
		else
		{
			SetPanelSize(500.0f);
		}

		//Random question Generation
		int correctColourIndex = Random.Range(0, colourNames.Length);
		int decoyColourIndex = Random.Range(0, colourNames.Length);
		// Needs at least two colour names and two shape names; otherwise no distinct decoy can be
		// drawn and this loop never ends.
		while(decoyColourIndex == correctColourIndex)
			decoyColourIndex = Random.Range(0, colourNames.Length);

		int correctShapeIndex = Random.Range(0, shapeNames.Length);
		int decoyShapeIndex = Random.Range(0, shapeNames.Length);
		while(decoyShapeIndex == correctShapeIndex)
			decoyShapeIndex = Random.Range(0, shapeNames.Length);

		//Button config
		int correctButtonIndex = Random.Range(0, 4);
		correctButton = correctButtonIndex;
		buttons[correctButtonIndex].sprite = shapeImages[correctShapeIndex];
		buttons[correctButtonIndex].color = colours[correctColourIndex];
		buttonConfigured[correctButtonIndex] = true;

		int decoyIndex = Random.Range(0, 4);
		// Redraws until an unused button index comes up; Random.Range(0, 4) yields 0 to 3.
		while(buttonConfigured[decoyIndex])
			decoyIndex = Random.Range(0, 4);
		buttons[decoyIndex].sprite = shapeImages[correctShapeIndex];
		buttons[decoyIndex].color = colours[decoyColourIndex];
		buttonConfigured[decoyIndex] = true;

		decoyIndex = Random.Range(0, 4);
		while(buttonConfigured[decoyIndex])
			decoyIndex = Random.Range(0, 4);
		buttons[decoyIndex].sprite = shapeImages[decoyShapeIndex];
		buttons[decoyIndex].color = colours[correctColourIndex];
		buttonConfigured[decoyIndex] = true;

		decoyIndex = Random.Range(0, 4);
		while(buttonConfigured[decoyIndex])
			decoyIndex = Random.Range(0, 4);
		buttons[decoyIndex].sprite = shapeImages[decoyShapeIndex];
		buttons[decoyIndex].color = colours[decoyColourIndex];
		buttonConfigured[decoyIndex] = true;


		//Question config
		string questionTerm = I2.Loc.LocalizationManager.GetTermTranslation("ParentGate/ParentMessageQuestion");
		string correctColourTerm = I2.Loc.LocalizationManager.GetTermTranslation(colourNames[correctColourIndex]);
		string correctShapeTerm = I2.Loc.LocalizationManager.GetTermTranslation(shapeNames[correctShapeIndex]);

		// The question term takes the colour name as {0} and the shape name as {1}.
		questionText.SetText(string.Format(questionTerm, correctColourTerm, correctShapeTerm));
	}
	#endregion
	#region BUTTONS
	public void ButtonClicked(int index)
	{
		if(index == correctButton)
		{
			panelAnim.SetTrigger("CloseMe");
			StartCoroutine(CloseAfterDelay());
		}
		else
		{
			panelAnim.SetTrigger("Shake");
			// A wrong answer draws a fresh question and keeps the title and message terms only if
			// they were visible.
			ConfigureParentalAdviceScreen(titleText.gameObject.activeSelf ? titleText.Term : null,
			                              messageText.gameObject.activeSelf ? messageText.Term : null,
			                              showBackButton);
		}
	}

	public void BackButtonClicked()
	{
		panelAnim.SetTrigger("CloseMe");
		StartCoroutine(CloseAfterDelay(true));
	}

	IEnumerator CloseAfterDelay(bool cancelled = false)
	{
		yield return new WaitForSeconds(0.3f);
	}
	#endregion

	#region HELPERS
	void SetPanelSize(float height)
	{
		RectTransform rect = panelAnim.GetComponent<RectTransform>();
		Vector2 size = rect.sizeDelta;
		size.y = height;
		rect.sizeDelta = size;
	}
	#endregion

}
