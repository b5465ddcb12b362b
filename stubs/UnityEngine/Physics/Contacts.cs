// Stand-in for the physics engine's contact delivery and ray hits (Unity engine): the host says which two objects
// touch, and this sends the messages Unity's physics would send (OnTriggerEnter/OnCollisionEnter, 2D or 3D, and
// Stay), and 2D overlap queries find the pair; or it queues the object the next ray cast hits.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace StandIn
{
    public static class Contacts
    {
        private enum Phase { Enter, Stay }

        /// <summary>A and B start touching. Returns whether either side had a collider.</summary>
        public static bool Hit(GameObject a, GameObject b) => Deliver(a, b, Phase.Enter);

        /// <summary>A and B keep touching (one physics step).</summary>
        public static bool Stay(GameObject a, GameObject b) => Deliver(a, b, Phase.Stay);

        private static readonly List<GameObject> rayHits = new List<GameObject>();

        /// <summary>
        /// Queues a ray hit on the target's collider: the next cast that reports what it hit (Physics.Raycast with a
        /// RaycastHit, RaycastAll, SphereCast; Physics2D.Raycast for a 2D collider) and whose layer mask admits the
        /// target's layer returns it, once. Yes/no casts and overlaps still find nothing.
        /// </summary>
        public static void RayHit(GameObject target)
        {
            if (target != null)
                rayHits.Add(target);
        }

        public static void ClearRayHits() => rayHits.Clear();

        internal static bool TakeRayHit(Vector3 origin, int layerMask, out RaycastHit hit)
        {
            hit = default;
            for (int i = 0; i < rayHits.Count; i++)
            {
                GameObject go = rayHits[i];
                if (go == null) { rayHits.RemoveAt(i--); continue; }
                Collider c = Find3D(go);
                if (c == null || !c.enabled || !go.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0)
                    continue;
                rayHits.RemoveAt(i);
                Vector3 point = c.transform.position;
                hit = new RaycastHit(c, point, (origin - point).normalized, Vector3.Distance(origin, point));
                return true;
            }
            return false;
        }

        internal static bool TakeRayHit2D(Vector2 origin, int layerMask, out RaycastHit2D hit)
        {
            hit = default;
            for (int i = 0; i < rayHits.Count; i++)
            {
                GameObject go = rayHits[i];
                if (go == null) { rayHits.RemoveAt(i--); continue; }
                Collider2D c = Find2D(go);
                if (c == null || !c.enabled || !go.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0)
                    continue;
                rayHits.RemoveAt(i);
                Vector2 point = c.transform.position;
                hit = new RaycastHit2D(c, point, (origin - point).normalized, Vector2.Distance(origin, point));
                return true;
            }
            return false;
        }

        // The 2D pairs the host says are touching (entered or staying), which overlap queries report.
        private static readonly List<KeyValuePair<GameObject, GameObject>> touching2D = new List<KeyValuePair<GameObject, GameObject>>();

        /// <summary>
        /// Physics2D.OverlapCircle: of the touching pairs, the one whose nearer side sits within the circle gives the other
        /// side's collider (active, enabled, admitted by the layer mask); else null.
        /// </summary>
        internal static Collider2D Overlap2D(Vector2 point, float radius, int layerMask)
        {
            touching2D.RemoveAll(p => p.Key == null || p.Value == null);
            foreach (KeyValuePair<GameObject, GameObject> pair in touching2D)
            {
                bool keyNearer = Vector2.Distance(pair.Key.transform.position, point) <= Vector2.Distance(pair.Value.transform.position, point);
                GameObject self = keyNearer ? pair.Key : pair.Value, other = keyNearer ? pair.Value : pair.Key;
                if (!self.activeInHierarchy || Vector2.Distance(self.transform.position, point) > radius)
                    continue;
                Collider2D c = Find2D(other);
                if (c != null && c.enabled && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0)
                    return c;
            }
            return null;
        }

        private static bool Deliver(GameObject a, GameObject b, Phase phase)
        {
            if (a == null || b == null)
                return false;

            Collider2D a2 = Find2D(a), b2 = Find2D(b);
            Collider a3 = Find3D(a), b3 = Find3D(b);
            if (a2 == null && b2 == null && a3 == null && b3 == null)
                return false;
            // A switched-off collider touches nothing: the physics engine reports no contact with it.
            if ((a2 != null && !a2.enabled) || (a3 != null && !a3.enabled) || (b2 != null && !b2.enabled) || (b3 != null && !b3.enabled))
                return false;

            touching2D.RemoveAll(p => (p.Key == a && p.Value == b) || (p.Key == b && p.Value == a));
            if (a2 != null && b2 != null)
                touching2D.Add(new KeyValuePair<GameObject, GameObject>(a, b));

            // Each side hears about the contact in the kind (2D or 3D) its own collider declares.
            if (a2 != null) Send2D(a, a2, b, b2, phase);
            else if (a3 != null) Send3D(a, a3, b, b3, phase);

            if (b2 != null) Send2D(b, b2, a, a2, phase);
            else if (b3 != null) Send3D(b, b3, a, a3, phase);

            return true;
        }

        private static Collider Find3D(GameObject go)
        {
            Collider c = go.GetComponent<Collider>();
            return c != null ? c : go.GetComponentInChildren<Collider>();
        }

        private static Collider2D Find2D(GameObject go)
        {
            Collider2D c = go.GetComponent<Collider2D>();
            return c != null ? c : go.GetComponentInChildren<Collider2D>();
        }

        private static void Send3D(GameObject self, Collider selfCol, GameObject other, Collider otherCol, Phase phase)
        {
            bool trigger = selfCol.isTrigger || (otherCol != null && otherCol.isTrigger);
            Rigidbody selfBody = selfCol.attachedRigidbody;
            if (trigger)
            {
                Send(Targets(self, selfCol.gameObject, selfBody != null ? selfBody.gameObject : null),
                    "OnTrigger" + phase, otherCol);
                return;
            }

            Rigidbody otherBody = otherCol != null ? otherCol.attachedRigidbody : other.GetComponent<Rigidbody>();
            Vector3 selfPos = self.transform.position, otherPos = other.transform.position;
            var collision = new Collision
            {
                collider = otherCol,
                rigidbody = otherBody,
                gameObject = otherCol != null ? otherCol.gameObject : other,
                contacts = new[]
                {
                    new ContactPoint
                    {
                        normal = (selfPos - otherPos).normalized
                    }
                }
            };
            Send(Targets(self, selfCol.gameObject, selfBody != null ? selfBody.gameObject : null),
                "OnCollision" + phase, collision);
        }

        private static void Send2D(GameObject self, Collider2D selfCol, GameObject other, Collider2D otherCol, Phase phase)
        {
            bool trigger = selfCol.isTrigger || (otherCol != null && otherCol.isTrigger);
            Rigidbody2D selfBody = selfCol.attachedRigidbody;
            if (trigger)
            {
                Send(Targets(self, selfCol.gameObject, selfBody != null ? selfBody.gameObject : null),
                    "OnTrigger" + phase + "2D", otherCol);
                return;
            }

            Rigidbody2D otherBody = otherCol != null ? otherCol.attachedRigidbody : other.GetComponent<Rigidbody2D>();
            Vector2 selfPos = self.transform.position, otherPos = other.transform.position;
            var collision = new Collision2D
            {
                rigidbody = otherBody,
                gameObject = otherCol != null ? otherCol.gameObject : other,
                contacts = new[]
                {
                    new ContactPoint2D
                    {
                        point = (selfPos + otherPos) * 0.5f,
                        normal = (selfPos - otherPos).normalized
                    }
                }
            };
            Send(Targets(self, selfCol.gameObject, selfBody != null ? selfBody.gameObject : null),
                "OnCollision" + phase + "2D", collision);
        }

        // Unity sends contact messages to the collider's object and to its rigidbody's object.
        private static List<GameObject> Targets(params GameObject[] objects)
        {
            var list = new List<GameObject>();
            foreach (GameObject go in objects)
                if (go != null && !list.Contains(go))
                    list.Add(go);
            return list;
        }

        // Like SendMessage: every MonoBehaviour on the object (disabled ones too, as Unity does for
        // physics messages), public or private, with one matching parameter or none.
        private static void Send(List<GameObject> targets, string method, object arg)
        {
            foreach (GameObject go in targets)
            {
                if (go == null || !go.activeInHierarchy)
                    continue;
                foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>())
                {
                    if (behaviour == null)
                        continue;
                    MethodInfo m = FindMethod(behaviour.GetType(), method, arg);
                    if (m == null)
                        continue;
                    object result = m.Invoke(behaviour, m.GetParameters().Length == 1 ? new[] { arg } : null);
                    if (result is IEnumerator routine)
                        behaviour.StartCoroutine(routine);
                }
            }
        }

        private static MethodInfo FindMethod(Type type, string name, object arg)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo none = null;
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name != name)
                        continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg)))
                        return m;
                    if (ps.Length == 0)
                        none = m;
                }
                if (none != null)
                    return none;
            }
            return null;
        }
    }
}
