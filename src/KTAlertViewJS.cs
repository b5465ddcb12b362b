/*
 * Forwards an alert request, on iPhone only, as SendMessage calls to other components on this
 * GameObject. It sets every field first and sends ShowJSAlertView last; the tapped result is only
 * printed.
 */
using System;
using UnityEngine;

[Serializable]
public class KTAlertViewJS : MonoBehaviour
{
	[NonSerialized]
	public static KTAlertViewJS sharedInstance;

	public void Awake()
	{
		// Only the first instance to wake becomes shared; later ones keep running.
		if(sharedInstance == null)
			sharedInstance = this;
	}
	
	public void ShowAlertViewJS(string title ,string message ,string cancelButton ,string[] buttons ,int tag )
	{
		// On other platforms the call does nothing.
		if(Application.platform==RuntimePlatform.IPhonePlayer)
		{
			gameObject.SendMessage("SetTitle",title,SendMessageOptions.DontRequireReceiver);
			gameObject.SendMessage("SetMessage",message,SendMessageOptions.DontRequireReceiver);
			gameObject.SendMessage("SetCancelButton",cancelButton,SendMessageOptions.DontRequireReceiver);
			gameObject.SendMessage("SetButtons",buttons,SendMessageOptions.DontRequireReceiver);
			gameObject.SendMessage("SetTag",tag,SendMessageOptions.DontRequireReceiver);
			// Sent after the setters so every field is in place before showing.
			gameObject.SendMessage("ShowJSAlertView",SendMessageOptions.DontRequireReceiver);
		}
	}

	public void AlertViewTappedJS(string resultString)
	{
		print("result= "+resultString);
	}
}
