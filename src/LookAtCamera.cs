/*
 * Turns this object every frame to face the lookatThing transform.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour {

    [SerializeField]
    Transform lookatThing;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    transform.LookAt(lookatThing);
	}
}
