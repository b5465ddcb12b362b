// Stand-in for the Unity engine's internals: the registry of objects, components and pending destroys.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    internal static class World
    {
        // Every Behaviour ever added (creation order); destroyed ones are dropped lazily.
        internal static readonly List<Behaviour> Behaviours = new List<Behaviour>();

        // Objects that are neither GameObjects nor Components (ScriptableObjects, sprites, clips...), weakly held.
        private static readonly List<WeakReference<Object>> s_Assets = new List<WeakReference<Object>>();
        private static int s_AssetPrune = 256;

        private struct PendingDestroy { public Object obj; public float due; }
        private static readonly List<PendingDestroy> s_Destroys = new List<PendingDestroy>();

        // New GameObjects go into the scene being built, else the active scene.
        internal static SceneData SceneForNewObject => Scenes.Building ?? Scenes.Active;

        internal static void RegisterAsset(Object o)
        {
            // Assets are held weakly, so one that nothing else references can drop out of Assets()
            // after a garbage collection. Unity keeps such an object until it is destroyed or
            // unloaded.
            s_Assets.Add(new WeakReference<Object>(o));
            if (s_Assets.Count < s_AssetPrune) return;
            s_Assets.RemoveAll(w => !w.TryGetTarget(out Object x) || x.m_Destroyed);
            s_AssetPrune = Math.Max(256, s_Assets.Count * 2);
        }

        internal static IEnumerable<Object> Assets()
        {
            foreach (WeakReference<Object> w in s_Assets.ToArray())
                if (w.TryGetTarget(out Object o) && !o.m_Destroyed) yield return o;
        }

        // --- Components ----------------------------------------------------

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (go == null || go.m_Destroyed || type == null) return null;
            if (typeof(Transform).IsAssignableFrom(type)) return go.transform;
            if (type.IsAbstract || type.IsInterface || !typeof(Component).IsAssignableFrom(type))
            {
                Debug.LogError("AddComponent with type " + type.Name + " is not allowed (abstract or not a Component)");
                return null;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (t != null && !t.IsAbstract && go.GetComponent(t) == null) AddComponent(go, t);

            // There is no [DisallowMultipleComponent] check here, so a second instance is added.
            // Unity logs an error and returns null instead.
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(go, c);
            if (c is Behaviour b) Lifecycle.ComponentAdded(b);
            return c;
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (c is Behaviour b) Behaviours.Add(b);
        }

        // --- Destroy -------------------------------------------------------

        internal static void QueueDestroy(Object obj, float t)
        {
            s_Destroys.Add(new PendingDestroy { obj = obj, due = t > 0f ? Time.time + t : float.NegativeInfinity });
        }

        // End of frame: destroy what was asked this frame and what is due.
        internal static void ProcessDestroys()
        {
            var now = new List<Object>();
            for (int i = 0; i < s_Destroys.Count; i++)
            {
                if (s_Destroys[i].due > Time.time) continue;
                now.Add(s_Destroys[i].obj);
                s_Destroys.RemoveAt(i--);
            }
            foreach (Object o in now) DestroyNow(o);
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject go) DestroyGameObject(go);
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (obj is Component c) DestroyComponent(c);
            else obj.m_Destroyed = true;
        }

        private static void DestroyGameObject(GameObject go)
        {
            if (go.IsLive && go.activeInHierarchy && !Lifecycle.Deferred(go)) Lifecycle.Deactivate(go);
            CallOnDestroy(go);
            Hierarchy.Detach(go.transform);
            MarkDestroyed(go);
        }

        private static void CallOnDestroy(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
                if (c is Behaviour b && b.m_Awoken && !b.m_Destroyed) Lifecycle.Call(b, "OnDestroy");
            foreach (Transform child in go.transform.m_Children.ToArray()) CallOnDestroy(child.gameObject);
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            foreach (Component c in go.m_Components)
            {
                c.m_Destroyed = true;
                if (c is MonoBehaviour mb) { Coroutines.StopAll(mb); Invoker.Cancel(mb, null); }
            }
            foreach (Transform child in go.transform.m_Children) MarkDestroyed(child.gameObject);
        }

        /// <summary>
        /// Nothing stops destroying a component that another component's [RequireComponent] depends
        /// on. Unity logs an error and keeps that component.
        /// </summary>
        private static void DestroyComponent(Component c)
        {
            if (c is Behaviour b)
            {
                if (b.m_OnEnabled) { b.m_OnEnabled = false; Lifecycle.Call(b, "OnDisable"); }
                if (b.m_Awoken) Lifecycle.Call(b, "OnDestroy");
            }
            if (c is MonoBehaviour mb) { Coroutines.StopAll(mb); Invoker.Cancel(mb, null); }
            c.m_Destroyed = true;
            c.gameObject?.m_Components.Remove(c);
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (Object.IsNull(go)) return;
            if (go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            if (go.m_Scene == null || go.m_Scene == Scenes.DontDestroy) return;
            if (go.m_Scene.building) Scenes.BuiltKeepers.Add(go);
            go.m_Scene.roots.Remove(go);
            go.m_Scene = Scenes.DontDestroy;
            go.m_Scene.roots.Add(go);
        }

        // --- Finding -------------------------------------------------------

        // Every GameObject in a loaded scene (and DontDestroyOnLoad), roots in order, children depth first.
        internal static IEnumerable<GameObject> AllInScenes()
        {
            foreach (SceneData s in Scenes.AllWithObjects())
                foreach (GameObject root in s.roots.ToArray())
                    foreach (GameObject go in Walk(root))
                        yield return go;
        }

        internal static IEnumerable<GameObject> Walk(GameObject root)
        {
            if (root.m_Destroyed) yield break;
            yield return root;
            foreach (Transform child in root.transform.m_Children.ToArray())
                foreach (GameObject go in Walk(child.gameObject))
                    yield return go;
        }

        internal static GameObject FindByName(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.Contains("/"))
            {
                bool fromRoot = name.StartsWith("/");
                string[] parts = name.Trim('/').Split('/');
                foreach (GameObject go in AllInScenes())
                {
                    if (go.name != parts[0] || (fromRoot && go.transform.parent != null)) continue;
                    Transform t = go.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in AllInScenes())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        internal static List<Object> FindObjects(Type type, bool includeInactive)
        {
            var result = new List<Object>();
            if (typeof(GameObject).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type) || type.IsInterface || type == typeof(Object))
            {
                foreach (GameObject go in AllInScenes())
                {
                    if (!includeInactive && !go.activeInHierarchy) continue;
                    if (type.IsInstanceOfType(go)) result.Add(go);
                    foreach (Component c in go.m_Components)
                        if (!c.m_Destroyed && type.IsInstanceOfType(c)) result.Add(c);
                }
            }
            if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
                foreach (Object o in Assets())
                    if (type.IsInstanceOfType(o)) result.Add(o);
            return result;
        }

        internal static void Reset()
        {
            Behaviours.Clear();
            s_Assets.Clear();
            s_Destroys.Clear();
        }
    }
}
