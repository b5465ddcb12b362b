/*
 * Moves a separate caret object to the input field's caret position, reading character cursor
 * positions from the child Text's cached text generator. Positions are divided by pixelsPerUnit to
 * give local units, and singleLine keeps the caret object's own vertical position.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Caret : MonoBehaviour {

	[SerializeField]
	private InputField inputField;
	[SerializeField]
	private GameObject caretObject;
	[SerializeField]
	private bool singleLine;

	private int caretIndex;
	private float textWidth;

	void OnEnable () {

		if(inputField == null) { return; }

		SetCaretToEnd();
		CaretPosition();

	}
	
	void LateUpdate () {

		CaretPosition();
		
	}

	public void CaretPosition() {

		if (inputField == null || caretObject == null) { return; }

		Text localText = inputField.GetComponentInChildren<Text>();

		if(localText == null) { return; }

		// Skips work unless the caret index or the total text width changed since the last
		// placement, so editing text at an unchanged index still repositions the caret.
		if(caretIndex == inputField.caretPosition && textWidth == GetTextWidth()) { return; }

		textWidth = GetTextWidth();

		caretIndex = inputField.caretPosition;

		TextGenerator generator = localText.cachedTextGenerator;

		// An index past the generated characters leaves the caret where it was.
		if(caretIndex >= generator.characters.Count) { return; }

		UICharInfo info = generator.characters[caretIndex];

		float characterX = info.cursorPos.x / localText.pixelsPerUnit;
		float characterY = info.cursorPos.y / localText.pixelsPerUnit;

		Vector3 target = caretObject.transform.localPosition;
		Vector3 pos = localText.transform.localPosition;

		target.x = characterX - pos.x;
		if (!singleLine) {
			target.y = characterY - pos.y;
		}

		caretObject.transform.localPosition = target;

	}

	float GetTextWidth() {
		float width = 0;

		Text localText = inputField.GetComponentInChildren<Text>();

		if (localText == null) { return width; }

		TextGenerator generator = localText.cachedTextGenerator;
		foreach (UICharInfo info in generator.characters) {
			width += info.charWidth;
		}
		width /= localText.pixelsPerUnit;

		return width;
	}

	void SetCaretToEnd() {
        Text localText = inputField.GetComponentInChildren<Text>();
        if (localText == null) { return; }
        TextGenerator generator = localText.cachedTextGenerator;
        // With no characters this is -1, which differs from any caret position, so the next
        // CaretPosition call recomputes.
        caretIndex = generator.characters.Count - 1;
    }
}
