// Stand-in for UnityEngine.Rigidbody2D (Unity engine): keeps the values set; no physics solver. MovePosition/MoveRotation set the transform.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float gravityScale { get; set; } = 1f;
        public RigidbodyType2D bodyType { get; set; } = RigidbodyType2D.Dynamic;
        public bool simulated { get; set; } = true;
        public RigidbodyConstraints2D constraints { get; set; }

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        public float rotation
        {
            get => transform.eulerAngles.z;
            set => transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, value);
        }

        // Forces are kept as the velocity change an impulse would give; nothing integrates them.
        public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);
        /// <summary>
        /// The mode is ignored, so Force and Impulse give the same velocity change.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force / (mass > 0f ? mass : 1f);

        /// <summary>
        /// The position is ignored, so an off-centre force adds no torque here, unlike Unity.
        /// </summary>
        public void AddForceAtPosition(Vector2 force, Vector2 position) => AddForce(force);

        public void AddTorque(float torque) => AddTorque(torque, ForceMode2D.Force);
        /// <summary>
        /// This divides by mass rather than by the rotational inertia Unity uses.
        /// </summary>
        public void AddTorque(float torque, ForceMode2D mode) => angularVelocity += torque / (mass > 0f ? mass : 1f);

        public void MovePosition(Vector2 position) => this.position = position;
        public void MoveRotation(float angle) => rotation = angle;
    }

    public enum RigidbodyType2D
    {
        Dynamic = 0,
        Kinematic = 1,
        Static = 2
    }

    public enum ForceMode2D
    {
        Force = 0,
        Impulse = 1
    }

    [System.Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezeRotation = 4,
        FreezePosition = 3,
        FreezeAll = 7
    }
}
