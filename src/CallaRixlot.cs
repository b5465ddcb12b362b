/*
 * Holds data only: an obralio ID and whether that entry is unlocked.
 */
using UnityEngine;

public class CallaRixlot : MonoBehaviour {

	public string obralioID;
	public bool unlocked;

}
