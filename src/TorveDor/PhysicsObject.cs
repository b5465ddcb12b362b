/*
 * Moves its transform along a closed-form projectile path rather than by physics forces.
 * SetVelocity records the launch point and velocity, and each fixed step places the object at the
 * point on the parabola for the elapsed time. Setting Simulated to false pauses the motion.
 */
using UnityEngine;

namespace TorveDor
{
    public class PhysicsObject : MonoBehaviour
    {
        public bool Simulated { get; set; }

        public float Gravity
        {
            get { return gravity; }
        }

        private Vector2 startVel;
        private Vector3 startPos;
        private float t;

        private Vector2 velEstimate;
        private Vector2 lastPosition;

        public float VelMagnitude;
        private float theta;
        [SerializeField] private float gravity;

        // Use this for initialization
        void Start()
        {
            // -1 marks that no launch has happened yet; FixedUpdate does nothing until then.
            theta = -1;
            Simulated = true;
        }

        public void SetVelocity(Vector2 vel)
        {
            if (vel == Vector2.zero) { return; }
            startPos = transform.position;
            startVel = vel;
            VelMagnitude = startVel.magnitude;
            t = 0;
            // Launch angle in radians, carrying the sign of vel.y: (1,1) gives π/4 and (1,-1)
            // gives -π/4.
            theta = Mathf.Acos(startVel.x / startVel.magnitude) * (vel.y < 0 ? -1 : 1);
            Simulated = true;
        }

        public float GetVelocityMagnitude()
        {
            return startVel.magnitude;
        }

        public Vector2 GetVelocityEstimate()
        {
            return velEstimate;
        }

        // Update is called once per frame
        public void FixedUpdate()
        {

            if (theta == -1 || !Simulated) { return; }

            float x = startVel.x * t; //s=vt
            // y = Gravity / (2·speed²·cos²θ) · x² + x·tanθ, so a negative Gravity bends the path
            // downward.
            float y = ((Gravity * (1f / Mathf.Pow(Mathf.Cos(theta), 2))) / (2 * Mathf.Pow(startVel.magnitude, 2))) * Mathf.Pow(x, 2) + x * Mathf.Tan(theta);
            Vector3 offset = new Vector3(x, y, 0);
            transform.position = startPos + offset;
            t += Time.fixedDeltaTime;
            // This is the displacement over one fixed step, not a per-second velocity.
            velEstimate = (Vector2)transform.position - lastPosition;
            lastPosition = transform.position;
        }
    }
}
