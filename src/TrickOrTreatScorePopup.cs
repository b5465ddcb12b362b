/*
 * Shows a score change as two layered texts: the back one on this object and a front one assigned
 * in the inspector. Only the front text is coloured, with one of two fixed colours chosen by good.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TrickOrTreatScorePopup : MonoBehaviour {

    TextMeshPro backText;
        [SerializeField]
    TextMeshPro frontText;

    void Awake() {
        // backText comes from this object's own TextMeshPro, so that component must exist before
        // UpdateScore runs.
        backText = GetComponent<TextMeshPro>();
    }

	public void UpdateScore(string score, bool good) {
        backText.SetText(score);
        frontText.SetText(score);
        if (good) {
            frontText.color = new Color32 (129,255,8,255);
        } else { frontText.color = new Color32 (255,100,0,255); } 
        }		
        }
