/*
 * Shows and hides the character panel and its speech bubble by setting OpenMe or CloseMe triggers
 * on their two Animators.
 */
using UnityEngine;

public class CupcakeUIRightChar : MonoBehaviour {
	[SerializeField]
	private Animator    characterTray;

	[SerializeField]
	private Animator    speechBubble;

	public void ShowCharacter()
	{
		characterTray.SetTrigger("OpenMe");
	}

	public void HideCharacter()
	{
		characterTray.SetTrigger("CloseMe");
	}

	public void ShowSpeechBubble()
	{
		speechBubble.SetTrigger("OpenMe");
	}

	public void HideSpeechBubble()
	{
		speechBubble.SetTrigger("CloseMe");
	}

	void Start () {
	
	}
	
	void Update () {
	
	}
}
