// Stand-in for UnityEngine.RaycastHit and RaycastHit2D (Unity engine): what a ray cast reports. The physics
// stand-in finds nothing, so these hold what whoever builds them sets (the collider hit, point, normal, distance).
namespace UnityEngine
{
    public struct RaycastHit
    {
        public RaycastHit(Collider collider, Vector3 point, Vector3 normal, float distance)
        {
            this.collider = collider;
            this.point = point;
            this.normal = normal;
            this.distance = distance;
        }

        public Collider collider { get; internal set; }
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    public struct RaycastHit2D
    {
        public RaycastHit2D(Collider2D collider, Vector2 point, Vector2 normal, float distance)
        {
            this.collider = collider;
            this.point = point;
            this.normal = normal;
            this.distance = distance;
        }

        public Collider2D collider { get; internal set; }
        public Vector2 point { get; set; }
        public Vector2 normal { get; set; }
        public float distance { get; set; }

        // A hit is true when it found a collider.
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }
}
