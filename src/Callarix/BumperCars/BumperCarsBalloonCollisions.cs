/*
 * Sits on each balloon. When a car other than the balloon's owner overlaps it, the owner loses its
 * last balloon and the touching car gets the credit. The owner's flashing code can also swap this
 * balloon's material. carMovement and carCollider are set by the owning car when it spawns the
 * balloon.
 */
using UnityEngine;

namespace Callarix.BumperCars
{
    public class BumperCarsBalloonCollisions : MonoBehaviour
    {
        [SerializeField] public Material invincibleMaterial;
        [HideInInspector] public BumperCarsCarMovement carMovement;
        [HideInInspector] public Collider carCollider;
        [HideInInspector] public MeshRenderer meshRenderer;

        private Material startMaterial;

        private void Start()
        {
            meshRenderer = GetComponent<MeshRenderer>();
            // Reading .material yields this renderer's own instance, which is kept so
            // ResetMaterial can put it back.
            startMaterial = meshRenderer.material;
        }

        /// <summary>
        /// Fires on every physics step while overlapping; repeat pops are held back by the owner's
        /// invincible flag, which RemoveBalloon sets.
        /// </summary>
        private void OnTriggerStay(Collider other)
        {
            // Check for car
            if(other.tag == "Enemy" || other.tag == "Player")
            {
                // Remove balloon if collius with another player
                // And other car isnt this car
                if(other != carCollider)
                {
                    BumperCarsCarMovement otherCar = other.GetComponent<BumperCarsCarMovement>();
                    if (otherCar.alive && !otherCar.invincible)
                    {
                        // The owner's last balloon is removed, not necessarily the one touched.
                        carMovement.RemoveBalloon(otherCar);
                    }
                }
            }
        }

        public void SetInvincibleMaterial()
        {
            meshRenderer.material = invincibleMaterial;
        }

        public void ResetMaterial()
        {
            meshRenderer.material = startMaterial;
        }
    }
}
