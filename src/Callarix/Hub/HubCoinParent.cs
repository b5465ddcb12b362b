/*
 * Relays Finish from this parent object to the HubCoin it references.
 */
using UnityEngine;

namespace Callarix.Hub
{
    public class HubCoinParent : MonoBehaviour
    {
        [SerializeField]
        private HubCoin hubCoin;

        public void Finish()
        {
            hubCoin.Finish();
        }
    }
}
