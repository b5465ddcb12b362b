/*
 * Shows tutorial speech: SetMessageTerm makes the speech bubble visible with a localized term, and
 * HideSpeech hides the bubble again.
 */
using UnityEngine;

public class UI_Tutorial_Screen : MonoBehaviour 
{
	[SerializeField]
	private BasicTextUpdater _speechBubbleText;

	[SerializeField]
	private GameObject _speechBubble;

	#region MonoBehaviour METHODS
	void Start()
	{

	}

	void Update()
	{

	}
	#endregion

	#region PUBLIC METHODS
	public void SetMessageTerm(string messageTerm)
	{
		_speechBubble.SetActive(true);
		_speechBubbleText.SetTerm(messageTerm);
	}

	public void HideSpeech()
	{
		_speechBubble.SetActive(false);
	}
	#endregion

}
