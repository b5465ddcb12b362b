/*
 * Pairs a list of Shopkin prefab transforms with the entry move they share.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Callarix.SmallMart
{
    [System.Serializable]
    public class ShopkinData
    {
        public List<Transform> prefabs;
        public ObralioInitMove shopkinInitMove;
    }
}
