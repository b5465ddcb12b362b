/*
 * Marks a collectible that, when the player's collider enters its trigger, boosts the player's
 * speed, spawns a particle effect and reports itself to the controller. In Awake it takes its
 * material from the controller's list by matching the material name to ID.
 */
using UnityEngine;
using TorvaRa;

namespace Callarix{
    public class Pickup : MonoBehaviour{
        public string ID;

        [SerializeField]
        GameObject pickUpItemParticles;

        #region Unity Functions
        void Awake()
        {
            SetupMaterials();
        }

        void OnTriggerEnter(Collider other)
        {
            if (other.GetComponent<Collider>().gameObject.CompareTag("Player"))
            {
                other.GetComponent<FashionParadePlayer>().SpeedUpPlayer();
                var particle = Instantiate(pickUpItemParticles);
                particle.transform.position = transform.position;
                FashionParadeGameController.Instance.PickupItem(this);
            }
        }
        #endregion
        /// <summary>
        /// The controller's Instance must exist when Awake runs. If no material name matches ID,
        /// the renderer keeps its current material; if several match, the last one applies.
        /// </summary>
        void SetupMaterials()
        {
            foreach (Material mat in FashionParadeGameController.Instance.pickupMaterials)
            {
                var rend = GetComponent<Renderer>();
                if (mat.name == ID && rend.material != mat)
                {
                    rend.material = mat;
                }
            }
        }
        
    }
}
