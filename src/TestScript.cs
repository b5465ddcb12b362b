/*
 * Shows a test alert with a title, message, cancel button and three more buttons on start, and
 * logs the tag and pressed index once the handler subscribes half a second after enabling.
 */
using UnityEngine;
using System.Collections;

public class TestScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		string[] buttonNames = new string[]{"Button1", "Button2", "Button3"};
		KTAlertView.sharedInstance.ShowAlertViewCS("Title CS", "Message CS", "Cancel", buttonNames, 10);
	}

	void OnEnable(){
		StartCoroutine(RegisterForAlertView());
	}
	void OnDisable(){
		// Unsubscribing here stops the disabled component from receiving alert results.
		StopAllCoroutines();
		KTAlertView.sharedInstance.AlertViewReturned -= AlertViewDelegate;
	}



	IEnumerator RegisterForAlertView(){
		yield return new WaitForSeconds(0.5f);
		KTAlertView.sharedInstance.AlertViewReturned += AlertViewDelegate;
	}

	void AlertViewDelegate(int tag, int clickedIndex){
 
		print("CS Alertview tag= "+tag+" clicked= "+ clickedIndex);
	}

}
