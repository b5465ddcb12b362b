/*
 * Component flag showing whether this object has been thrown.
 */
using UnityEngine;

namespace Callarix.CandyShop
{
	public class ThrowingFish : MonoBehaviour {

	    [System.NonSerialized]
	    public bool isThrown;

	}
}
