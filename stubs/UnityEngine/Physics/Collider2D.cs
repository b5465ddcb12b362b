// Stand-in for UnityEngine.Collider2D and the 2D colliders (Unity engine): keep the values set; no physics solver.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        /// <summary>
        /// Bounds here are the offset position with a fixed unit size, ignoring the transform's
        /// scale and rotation, which Unity's world-space bounds take in.
        /// </summary>
        public virtual Bounds bounds
        {
            get
            {
                Vector3 p = transform != null ? transform.position : Vector3.zero;
                return new Bounds(p + (Vector3)offset, new Vector3(1f, 1f, 0f));
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 p = transform != null ? transform.position : Vector3.zero;
                return new Bounds(p + (Vector3)offset, new Vector3(size.x, size.y, 0f));
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        public override Bounds bounds
        {
            get
            {
                Vector3 p = transform != null ? transform.position : Vector3.zero;
                return new Bounds(p + (Vector3)offset, new Vector3(radius * 2f, radius * 2f, 0f));
            }
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        // One path: a unit square until set.
        private Vector2[] _points = new Vector2[]
        {
            new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f)
        };

        public Vector2[] points
        {
            get => (Vector2[])_points.Clone();
            set => _points = value != null ? (Vector2[])value.Clone() : new Vector2[0];
        }

        public int GetTotalPointCount() => _points.Length;
    }
}
