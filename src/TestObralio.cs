/*
 * After being flung, the object switches its collider off at once and destroys itself three
 * seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestObralio : MonoBehaviour
{
	public void Flung()
	{
		StartCoroutine (Delete ());

		GetComponent<Collider> ().enabled = false;
	}

	IEnumerator Delete()
	{
		yield return new WaitForSeconds (3f);

		Destroy (gameObject);
	}
}
