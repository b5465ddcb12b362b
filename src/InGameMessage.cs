/*
 * Shows a text message that closes on the first finished touch and then runs a one-shot completion
 * callback. Touches are ignored for half a second after each show.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InGameMessage : MonoBehaviour
{
	public delegate void OnMessageComplete();

	[SerializeField]
	private BasicTextUpdater _speechText;

	public OnMessageComplete onCompleteCallback;

	private bool lockTouch;

	public void ShowSingleMessage(string message)
	{
		SetMessageTerm(message);
		// Toggling off and on forces OnEnable even when the message is already visible, which
		// restarts the touch lock.
		gameObject.SetActive(false);
		gameObject.SetActive(true);
	}

	private void OnEnable()
	{
		StartCoroutine(BlockTouchOnShow());
	}

	private void OnDisable()
	{
		onCompleteCallback = null;
	}

	public void HideScreen()
	{
		gameObject.SetActive(false);
	}

	private void SetMessageTerm(string messageTerm)
	{
		_speechText.SetTerm(messageTerm);
	}

	private IEnumerator BlockTouchOnShow()
	{
		lockTouch = true;
		yield return new WaitForSeconds(0.5f);
		lockTouch = false;
	}

	private void Update()
	{
		if (lockTouch)
		{
			return;
		}

		var touches = InputHelper.GetTouches();

		bool touched = false;
		for (int i = 0; i < touches.Count; i++)
		{
			touched |= (touches[i].phase == TouchPhase.Ended);
		}

		if (touched == true)
		{
			// Copied first because deactivating runs OnDisable, which clears the field. The
			// callback then runs after the object is hidden.
			var callback = onCompleteCallback;
			onCompleteCallback = null;
			gameObject.SetActive(false);
			if (callback != null)
			{
				callback();
			}
		}
	}

}
