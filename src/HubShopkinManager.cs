/*
 * Holds a serialized list of game objects and has no behaviour.
 */
using UnityEngine;
using Callarix;

public class HubShopkinManager : MonoBehaviour 
{
	[SerializeField]
	private GameObject[] callarix;
}
