// Stand-in for UnityEngine.Collider and the 3D colliders (Unity engine): keep the values set; no physics solver.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

        // A unit box at the object's position unless a subclass knows better.
        public virtual Bounds bounds => new Bounds(transform != null ? transform.position : Vector3.zero, Vector3.one);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds =>
            new Bounds((transform != null ? transform.position : Vector3.zero) + center, size);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        public override Bounds bounds =>
            new Bounds((transform != null ? transform.position : Vector3.zero) + center, Vector3.one * (radius * 2f));
    }
}
