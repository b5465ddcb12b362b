/*
 * Returns a particle effect to the pool, or only hides it when OnlyDeactivate is set, once every
 * particle, including those of child systems, has died. It checks every 0.2 seconds, starting
 * again on each enable.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class PoolAfterParticleComplete : Poolable
{
    public bool OnlyDeactivate;

    private void OnEnable()
    {
        StartCoroutine(CheckIfAlive());
    }

    private IEnumerator CheckIfAlive()
    {
        ParticleSystem ps = GetComponent<ParticleSystem>();
        while (ps != null)
        {
            yield return new WaitForSeconds(0.2f);
            if (!ps.IsAlive(true))
            {
                if (OnlyDeactivate)
                {
                    gameObject.SetActive(false);
                }
                else
                {
                    Pool();
                }
                break;
            }
        }
    }
}
