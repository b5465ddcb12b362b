/*
 * Base tap response for hub objects: Interact fires the animator's Use trigger and plays one
 * random clip from interactionSounds. When no Animator is assigned, the one on the same object is
 * used.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Callarix.Hub {
    public class HubInteractableObject : MonoBehaviour {
        [SerializeField] private AudioClip[] interactionSounds;
        private bool allowInteraction = true;

        [SerializeField] protected Animator animator;

        void Awake() {
            if (animator == null) {
                animator = GetComponent<Animator>();
            }
        }

        public virtual void Interact() {
            if (animator != null) {
                animator.SetTrigger("Use");
                // A sound plays only when an animator exists. Random.Range with ints excludes the
                // upper bound, so the index stays in range.
                if (interactionSounds.Length > 0) {
                    TorvaRa.MKAudioManager.Play(interactionSounds[Random.Range(0, interactionSounds.Length)]);
                }
            }
        }

    }
}
