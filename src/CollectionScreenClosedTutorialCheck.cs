/*
 * Declares one public, parameterless method with an empty body.
 */
using TorvaRa;
using UnityEngine;

public class CollectionScreenClosedTutorialCheck : MonoBehaviour
{
	public void CheckTutorialOnCollectionClose()
    {

    }
}
