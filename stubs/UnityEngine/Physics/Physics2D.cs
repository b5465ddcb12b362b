// Stand-in for UnityEngine.Physics2D (Unity engine): there is no physics world, so overlaps find only a contact the
// host gave with StandIn.Contacts.Hit/Stay, and casts find nothing, except a hit the host queued with
// StandIn.Contacts.RayHit.
namespace UnityEngine
{
    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            StandIn.Contacts.TakeRayHit2D(origin, layerMask, out RaycastHit2D hit);
            return hit;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
            => StandIn.Contacts.Overlap2D(point, radius, layerMask);
    }
}
