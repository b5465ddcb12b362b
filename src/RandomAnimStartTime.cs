/*
 * Restarts the Animator's current base-layer state at a random normalized time whenever the object
 * is enabled.
 */
using UnityEngine;

[RequireComponent (typeof(Animator))]
public class RandomAnimStartTime : MonoBehaviour
{
    void OnEnable()
    {
        var a = GetComponent<Animator>();
        a.Play(a.GetCurrentAnimatorStateInfo(0).fullPathHash, 0, Random.value);
    }
}
