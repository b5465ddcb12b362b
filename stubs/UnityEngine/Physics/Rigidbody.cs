// Stand-in for UnityEngine.Rigidbody (Unity engine): keeps the values set; no physics solver. MovePosition/MoveRotation set the transform.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public bool freezeRotation { get; set; }
        public RigidbodyConstraints constraints { get; set; }

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        // Forces are kept as the velocity change an impulse would give; nothing integrates them.
        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);

        public void AddForce(Vector3 force, ForceMode mode)
        {
            // Acceleration is added whole here, like VelocityChange, while Unity spreads it over
            // the physics time step; both ignore mass.
            if (mode == ForceMode.VelocityChange || mode == ForceMode.Acceleration)
                velocity += force;
            else
                velocity += force / (mass > 0f ? mass : 1f);
        }

        /// <summary>
        /// Torque is divided by mass here, whereas Unity turns torque into spin through the body's
        /// inertia tensor.
        /// </summary>
        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            if (mode == ForceMode.VelocityChange || mode == ForceMode.Acceleration)
                angularVelocity += torque;
            else
                angularVelocity += torque / (mass > 0f ? mass : 1f);
        }

        /// <summary>
        /// Every body inside the radius gets the full force, without the falloff with distance that
        /// Unity applies.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = position - explosionPosition;
            if (explosionRadius > 0f && away.magnitude > explosionRadius)
                return;
            AddForce(away.normalized * explosionForce, ForceMode.Force);
        }

        public void MovePosition(Vector3 position) => transform.position = position;
        public void MoveRotation(Quaternion rot) => transform.rotation = rot;
    }

    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5,
        Impulse = 1,
        VelocityChange = 2
    }

    [System.Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }
}
