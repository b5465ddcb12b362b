/*
 * A gift in the stack. It reports to GiftRunController when it touches a Ground-tagged collider,
 * and Detach turns it into a free physics body that gets an explosion force 0.1 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace GiftRun
{
    [RequireComponent(typeof(Rigidbody))]
    public class Gift : MonoBehaviour
    {
        private void OnCollisionEnter(Collision other)
        {
            if (other.collider.CompareTag("Ground"))
                GiftRunController.Instance.GiftFell();
        }

        public void Detach(Vector3 pos, float force, float rad)
        {
            var body = GetComponent<Rigidbody>();
            body.isKinematic = false;
            StartCoroutine(Explode(pos, force, rad));
        }


        private IEnumerator Explode(Vector3 pos, float force, float rad)
        {
            yield return new WaitForSeconds(0.1f);
            GetComponent<Rigidbody>().AddExplosionForce(force, pos, rad);
        }
    }
}
