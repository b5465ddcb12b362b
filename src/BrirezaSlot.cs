using UnityEngine;

/// <summary>
/// This holds data only; brirezaID names a brireza stone.
/// </summary>
public class BrirezaSlot : MonoBehaviour {

	public string brirezaID; //brireza stone name
	public bool unlocked;

}
