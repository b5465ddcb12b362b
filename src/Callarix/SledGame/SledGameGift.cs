/*
 * Gives a gift a random material on start and, when a Sled enters its trigger, reports the pickup
 * to the sled and the SledGameController, then deactivates itself.
 */
using UnityEngine;

namespace Callarix.SledGame
{
    public class SledGameGift : MonoBehaviour
    {
        [SerializeField]
        Material[] giftMaterials;

        MeshRenderer meshRenderer;
        // Use this for initialization
        void Start()
        {
            meshRenderer = GetComponentInChildren<MeshRenderer>();
            Material newMaterial = giftMaterials[UnityEngine.Random.Range(0, giftMaterials.Length)];

            // The same material goes into both slots of the first child MeshRenderer.
            meshRenderer.materials = new Material[] { newMaterial, newMaterial };

        }

        protected void OnTriggerEnter2D(Collider2D col)
        {
            var hit = col.GetComponent<Sled>();
            if (hit != null)
            {
                hit.OnCollectGift();
                SledGameController.Instance.OnCollectPickup(transform.position);
                this.gameObject.SetActive(false);
            }
        }


    }
}
