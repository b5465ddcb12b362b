/*
 * Component with empty Start and Update, adding no behavior.
 */
using UnityEngine;

public class UI_MyCallarix : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
