/*
 * When an active Shopkin enters the trigger, its velocity is replaced by a purely vertical one
 * toward the vortex's height, at vortexSpeed.
 */
using UnityEngine;

namespace Callarix.SmallMart
{
    public class Vortex : MonoBehaviour
    {
        [SerializeField]
        private float vortexSpeed;
        private void OnTriggerEnter(Collider collider)
        {

            var shopkinObject = collider.GetComponent<Collider>().gameObject.GetComponent<Shopkin>();
            if (shopkinObject != null && shopkinObject.isActiveAndEnabled)
            {
                // Zeroing x and z drops sideways motion; a Shopkin below gets (0, vortexSpeed, 0),
                // and at equal heights the normalized vector is zero, so it stops.
                Vector3 currentPos = new Vector3(0, transform.position.y, 0);
                Vector3 shopkinPos = new Vector3(0, shopkinObject.transform.position.y, 0);
                var vecToTarget = currentPos - shopkinPos;
                shopkinObject.GetComponent<Rigidbody>().velocity = vecToTarget.normalized * vortexSpeed;
            }
        }
    }
}
