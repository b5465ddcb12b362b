/*
 * Keeps a gift stack stable or breaks it, comparing SpeedFactor with BreakSpeed each frame. Below
 * BreakSpeed, the value drives the Animator's SpeedFactor float; at or above it, Break runs.
 */
using UnityEngine;
using UnityEngine.UI;
namespace GiftRun
{
    public class GiftStack : MonoBehaviour
    {
        public enum Stability
        {
            Stable,
            Broken
        }

        private Stability state;
        private Animator _animator;
        private float speedFactor;

        public float BreakSpeed { get; set; }

        public float ExplosionForce { get; set; }

        public float SpeedFactor
        {
            get { return speedFactor; }
            set { speedFactor = value; }
        }

        private void Start()
        {
            _animator = GetComponent<Animator>();
            state = Stability.Stable;
        }


        private void Update()
        {
            if (speedFactor < BreakSpeed) Stable();
            else Break();
        }


        private void Stable()
        {
            _animator.SetFloat("SpeedFactor", speedFactor);
        }


        public void Break(bool explode = true)
        {
            // The animator is disabled even when the stack is already broken; the state check
            // after it makes later calls detach nothing.
            _animator.enabled = false;
            if (state == Stability.Broken) return;

            var gifts = GetComponentsInChildren<Gift>();
            foreach (var g in gifts)
            {
                // With explode false the force is 0, so the gifts just drop; the radius is fixed
                // at 10.
                g.Detach(transform.position, explode ? ExplosionForce : 0, 10);
                g.transform.parent = transform;
            }
            state = Stability.Broken;
            // Disabling the component stops Update, so Break is not called again every frame.
            enabled = false;
        }
    }
}
