/*
 * A reusable message box. ShowDialog sets which buttons and spinner appear, the text, the show
 * type and two callbacks, then shows the panel. Either button runs its own callback, clears both
 * callbacks and hides, so each callback fires at most once per dialog. Close, which the back key
 * uses, acts as the close button when it is visible and otherwise as the tick.
 */
using TorvaRa;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System;

public class DialogPanel : Panel 
{
	[SerializeField]
	private TextMeshProUGUI panelTitleTMP = default;
	[SerializeField]
	private TextMeshProUGUI panelBodyTMP = default;
	[SerializeField]
	private GameObject yesButton = default;	
	[SerializeField]
	private GameObject noButton = default;	
	[SerializeField]
	private GameObject buttonParent = default;
	[SerializeField]
	private GameObject progressSpinner = default;

	private Action onCloseAction = null;
	private Action onTickAction = null;

	private string panelTitle = "Information";

	public void ShowDialog(
		string title, 
		string bodyText, 
		Action onTickPressed = null, 
		Action onClosePressed = null, 
		PanelShowType showType = PanelShowType.Modal,
		TextAlignmentOptions textAlignment = TextAlignmentOptions.Center,
		bool showTick = true,
		bool showClose = false,
	    bool showProgressSpinner = false
	)
	{
		yesButton.SetActive(showTick);
		noButton.SetActive(showClose);
		progressSpinner.SetActive(showProgressSpinner);
		// The button row is hidden when neither button is shown, for example for a message that
		// shows only the spinner.
		buttonParent.SetActive(yesButton.activeSelf || noButton.activeSelf);

		SetText(title, bodyText, textAlignment);

		// The show type stays on the panel after this call. The default, Modal, means the dialog
		// does not hide the normal panel beneath it.
		panelShowType = showType;
		onCloseAction = onClosePressed;
		onTickAction = onTickPressed;

		Show();
	}

	protected override void OnShow()
	{
		base.OnShow();
		// Rebuilds the first child's layout at once, so new text and switched buttons are measured
		// before the dialog is displayed.
		LayoutRebuilder.ForceRebuildLayoutImmediate (transform.GetChild(0).GetComponent<RectTransform>());
	}

	public void SetText (string title, string bodyText, TextAlignmentOptions alignment = TextAlignmentOptions.Left)
	{		
		panelTitle = title;
		panelTitleTMP.text = panelTitle;

		panelBodyTMP.alignment = alignment;
		panelBodyTMP.text = bodyText;
	}

	public void OnTickPressed ()
	{
		Action tickAction = onTickAction;

		// These lines run before the callback, so if the callback reopens this dialog with new
		// actions, those actions are kept and the dialog stays shown.
		onTickAction = null;
		onCloseAction = null;
		Hide();

		if (tickAction != null)
		{
			tickAction();
		}
	}

	public void OnClosePressed ()
	{
		Action closeAction = onCloseAction;

		// As for the tick, cleared before the callback, so a dialog it reopens keeps its actions.
		onTickAction = null;
		onCloseAction = null;
		Hide();

		if (closeAction != null)
		{
			closeAction();
		}
	}

	public override void Close()
	{
		// With no visible button, back does nothing.
		if(noButton.activeSelf)
			OnClosePressed();
		else if(yesButton.activeSelf)
			OnTickPressed();
	}
}
