/*
 * On a pointer click, looks up which link in the attached TextMeshPro text lies under the current
 * mouse position, passing no camera; an index of -1 means no link was hit.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

[RequireComponent(typeof(TextMeshProUGUI))]
public class TextMeshLinkListener : MonoBehaviour, IPointerClickHandler {

    private TextMeshProUGUI textView;

	void Start () {
        textView = GetComponent<TextMeshProUGUI>();
	}

    public void OnPointerClick(PointerEventData eventData) {

        // Get intersecting link
        int linkIndex = TMP_TextUtilities.FindIntersectingLink(textView, Input.mousePosition, null);
        if(linkIndex != -1) {

        }

    }

}
