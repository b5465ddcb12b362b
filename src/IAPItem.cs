/*
 * A store product as the purchase buttons refer to it: friendlyID is the product id the store
 * knows (for example "gem_pack_1"); the asset's name is kept equal to it.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "IAPItem", menuName = "Callarix/IAPItem", order = 1)]
public class IAPItem : ScriptableObject
{
	public string friendlyID;
}
