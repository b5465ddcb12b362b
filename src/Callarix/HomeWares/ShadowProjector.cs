/*
 * Keeps this object aimed straight down (90° about x) and following its parent's x each frame, and
 * destroys it at start on one particular graphics device vendor.
 */
namespace Callarix.HomeWares
{
    using UnityEngine;


    public class ShadowProjector : MonoBehaviour
    {
        void Start()
        {
            if (SystemInfo.graphicsDeviceVendor == "NVIDIA Corporation" || SystemInfo.graphicsDeviceVendor.Equals("NVIDIA Corporation"))
            {
                GameObject.Destroy(gameObject);
            }
        }

        void Update()
        {
            transform.eulerAngles = new Vector3(90, 0, 0);
            transform.position = new Vector3(transform.parent.transform.position.x, transform.position.y, transform.position.z);
        }

    }
}
