/*
 * One card in the memory match. It holds its pair type, drives the animator's IsSelected and
 * IsMatched flags, and forwards taps on its button to the memory match controller.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

public class WildStyleCard : MonoBehaviour {
    
	[SerializeField] private Image image;
	[SerializeField] private WildStyleCardPairType pairType;

	private WildStyleCardStatus cardStatus;
	public WildStyleCardPairType PairType { get { return pairType; } }

	private BetterButton button;
	
	[SerializeField] private Animator animator;

	public void Initialise(Sprite facingSprite, WildStyleCardPairType pairType) {
		image.sprite = facingSprite;
		// The face image starts hidden; SwitchToFront and SwitchToBack turn it on and off.
		image.enabled = false;
		this.pairType = pairType;
		cardStatus = WildStyleCardStatus.Unmatched;
		// The listener is added only the first time, so calling Initialise again does not stack
		// handlers.
		if (button == null) {
			button = GetComponent<BetterButton>();
			button.OnClickHandler.AddListener(() => {
				Callarix.MemoryMatchController.Instance.SelectCard(this);
			});
		}
	}

	public void SelectCard() {
		animator.SetBool("IsSelected", true);
	}

	public void DeselectCard(float delay = 0) {
		if (delay <= 0) {
			animator.SetBool("IsSelected", false);
		} else {
			StartCoroutine(DeselectCardIE(delay));
		}
	}

	/// <summary>
	/// The wait uses realtime, so Time.timeScale does not stretch or stop the delay.
	/// </summary>
	private System.Collections.IEnumerator DeselectCardIE(float delay) {
		yield return new WaitForSecondsRealtime(delay);
		animator.SetBool("IsSelected", false);
	}

	public void Matched() {
		cardStatus = WildStyleCardStatus.Matched;
		animator.SetBool("IsMatched", true);
		// Disabling the button stops further taps from reaching SelectCard.
		button.Interactable = false;
	}

	public void SwitchToFront() {
		image.enabled = true;
	}

	public void SwitchToBack() {
		image.enabled = false;
	}

}
