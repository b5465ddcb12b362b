// Stand-in for UnityEngine.Collision, Collision2D, ContactPoint, ContactPoint2D (Unity engine): the data of one delivered contact.
namespace UnityEngine
{
    public class Collision
    {
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get; internal set; }
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject != null ? gameObject.transform : null;
        public ContactPoint[] contacts { get; internal set; } = new ContactPoint[0];

        [System.Obsolete("Use Collision.gameObject instead.")]
        public Component other => (Component)rigidbody ?? collider;
    }

    public struct ContactPoint
    {
        /// <summary>
        /// Only the normal is kept; Unity's ContactPoint also gives the point, both colliders and
        /// the separation.
        /// </summary>
        public Vector3 normal { get; internal set; }
    }

    public class Collision2D
    {
        public Rigidbody2D rigidbody { get; internal set; }
        public GameObject gameObject { get; internal set; }
        public ContactPoint2D[] contacts { get; internal set; } = new ContactPoint2D[0];
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
    }
}
