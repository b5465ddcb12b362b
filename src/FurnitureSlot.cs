/*
 * Holds data only: a furniture ID, its cafe object type and an offset transform.
 */
using UnityEngine;

public class FurnitureSlot : MonoBehaviour {

	public string furnitureID; //furniture prefab name
	public CafeObjectType furnitureType;
	public Transform offset;

}
