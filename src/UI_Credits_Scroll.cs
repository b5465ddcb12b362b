/*
 * Scrolls the credits text from its start position down to its bottom after a wait. Touching the
 * credits pauses the scroll with a fresh wait, and scrolling then resumes from wherever the text
 * was left.
 */
using UnityEngine;

public class UI_Credits_Scroll : MonoBehaviour 
{
	[SerializeField]
	private RectTransform _scrollView;
	[SerializeField]
	private RectTransform _text;

	private float textStartY;
	private float textDistanceToBottom;
	private Vector3 origin;
	private Vector3 dest;
	private float coverage;
	[SerializeField]
	private float animateSpeed;
	private bool isScrolling;
	[SerializeField]
	private float waitTimeTillScrolling;
	private float waitingTime;

	void Awake(){
		textStartY = _text.anchoredPosition.y;
		// The scroll distance is the scaled text height minus the viewport height, e.g. 2000 * 1 -
		// 800 gives 1200.
		textDistanceToBottom = _text.transform.localScale.y * _text.sizeDelta.y - _scrollView.sizeDelta.y;
		origin = _text.anchoredPosition;
		dest = _text.anchoredPosition;
		dest.y = textStartY + textDistanceToBottom;
	}

	void OnEnable(){
		_text.anchoredPosition = origin;
		coverage = 0f;
		isScrolling = false;
		waitingTime = waitTimeTillScrolling;
	}
	
	void Update(){
		
		if (isScrolling) {
			coverage += animateSpeed * Time.deltaTime;
			_text.anchoredPosition = Vector3.Lerp (origin, dest, coverage);
			if (coverage >= 1f) {
				isScrolling = false;
			}
		} else {
			waitingTime -= Time.deltaTime;
			if (waitingTime <= 0f) {
				isScrolling = true;
				// Progress is recomputed from the current position, so a resumed scroll continues
				// instead of starting over.
				coverage = (_text.anchoredPosition.y - textStartY) / textDistanceToBottom;
			}
		}
	}

	public void OnCreditsTouched(){
		waitingTime = waitTimeTillScrolling;
		isScrolling = false;
	}
}
