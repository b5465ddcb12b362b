/*
 * Drives the character's Animator, firing Turn when the AI starts collecting and Throw for each
 * food thrown.
 */
namespace Callarix.TrolleyStack
{
    using TorvaRa;
    using UnityEngine;

    public class TrolleyStackObralio : MonoBehaviour
    {
        [SerializeField]
        private Animator animator;

        public void PlayCollectFood()
        {
            animator.SetTrigger("Turn");
        }

        public void PlayThrow()
        {
            animator.SetTrigger("Throw");
        }
    }
}
