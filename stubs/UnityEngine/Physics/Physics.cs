// Stand-in for UnityEngine.Physics (Unity engine): gravity is kept; there is no physics world, so casts find
// nothing, except a hit the host queued with StandIn.Contacts.RayHit (handed to the next cast that reports hits).
namespace UnityEngine
{
    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        // A yes/no cast finds nothing (queued hits are kept for casts that report what they hit).
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
            => false;

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
            => StandIn.Contacts.TakeRayHit(origin, layerMask, out hitInfo);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
            => StandIn.Contacts.TakeRayHit(ray.origin, layerMask, out hitInfo);

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
            => StandIn.Contacts.TakeRayHit(ray.origin, layerMask, out RaycastHit hit) ? new[] { hit } : new RaycastHit[0];

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
            => StandIn.Contacts.TakeRayHit(origin, layerMask, out hitInfo);

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
            => StandIn.Contacts.TakeRayHit(ray.origin, layerMask, out hitInfo);

        // Nothing occupies space.
        public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers)
            => false;
    }
}
