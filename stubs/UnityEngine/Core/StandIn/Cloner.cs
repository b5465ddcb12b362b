// Stand-in for the Unity engine's internals: Object.Instantiate. A deep copy of the object, its children and its components;
// references to objects inside the copied hierarchy point into the copy. Project scripts get Unity's rules (new
// instance, serialized fields copied); the stand-ins' own components copy every field but [NonSerialized] ones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    internal static class Cloner
    {
        private sealed class Map : Dictionary<Object, Object>
        {
            internal readonly Dictionary<object, object> data = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        }

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return CloneAsset(original);

            var map = new Map();
            GameObject copy = CopyTree(source, map);
            foreach (var pair in map) if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";

            Transform t = copy.transform, st = source.transform;
            if (position.HasValue)
            {
                t.m_LocalPosition = position.Value;
                t.m_LocalRotation = rotation ?? Quaternion.identity;
                t.m_LocalScale = st.m_LocalScale;
                worldSpace = true;
            }
            else if (parent == null || worldSpace)
            {
                t.m_LocalPosition = st.position;
                t.m_LocalRotation = st.rotation;
                t.m_LocalScale = st.lossyScale;
            }

            // Built off-scene, then placed: scripts wake once the whole copy is there.
            if (parent != null) Hierarchy.SetParent(t, parent, worldSpace);
            else
            {
                SceneData scene = World.SceneForNewObject;
                copy.m_Scene = scene;
                scene.roots.Add(copy);
                if (copy.activeInHierarchy && !Lifecycle.Deferred(copy)) Lifecycle.Activate(copy);
            }
            return map[original];
        }

        private static GameObject CopyTree(GameObject src, Map map)
        {
            var go = new GameObject(src.name, (SceneData)null) { tag = src.tag, layer = src.layer };
            go.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = go;
            RectTransform t = (RectTransform)go.transform, st = (RectTransform)src.transform;
            t.m_LocalPosition = st.m_LocalPosition;
            t.m_LocalRotation = st.m_LocalRotation;
            t.m_LocalScale = st.m_LocalScale;
            t.CopyRectFrom(st);
            map[st] = t;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)nc).m_Enabled = b.m_Enabled;
                World.Attach(go, nc);
                map[c] = nc;
            }
            foreach (Transform child in src.transform.m_Children)
            {
                GameObject cc = CopyTree(child.gameObject, map);
                cc.transform.m_Parent = t;
                t.m_Children.Add(cc.transform);
            }
            return go;
        }

        private static bool IsStandIn(FieldInfo f) => f.DeclaringType.Assembly == typeof(Object).Assembly;

        private static bool Copied(FieldInfo f)
        {
            if (f.IsStatic || f.IsLiteral || f.IsNotSerialized) return false;
            return IsStandIn(f) ? !f.IsInitOnly : UnityFields.IsSerialized(f);
        }

        // Returned for a value Unity does not serialize: the copy keeps its own (fresh) value.
        private static readonly object Keep = new object();

        private static void CopyFields(object from, object to, Map map)
        {
            foreach (FieldInfo f in UnityFields.AllFields(from.GetType()))
            {
                if (!Copied(f)) continue;
                object v = CopyValue(f.GetValue(from), map, IsStandIn(f), 0);
                if (v != Keep) f.SetValue(to, v);
            }
        }

        private static object CopyValue(object v, Map map, bool standIn, int depth)
        {
            // A null field stays null in the copy. Unity's serializer gives a null serialized
            // array, List or plain [Serializable] class field an empty array, an empty list or a
            // new instance.
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string || depth > 10) return v;
            if (v is Delegate) return standIn ? v : Keep;
            // An object reached twice is copied once, so references that the original shares are
            // still shared in the copy. Unity's serializer gives each plain [Serializable] class
            // field without [SerializeReference] its own separate copy.
            if (map.data.TryGetValue(v, out object done)) return done;
            if (v is Array a)
            {
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                map.data[v] = na;
                for (int i = 0; i < a.Length; i++)
                {
                    object c = CopyValue(a.GetValue(i), map, standIn, depth + 1);
                    na.SetValue(c == Keep ? null : c, i);
                }
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                map.data[v] = nl;
                foreach (object item in (IList)v)
                {
                    object c = CopyValue(item, map, standIn, depth + 1);
                    nl.Add(c == Keep ? null : c);
                }
                return nl;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>)))
            {
                object nv = Activator.CreateInstance(t, true);
                map.data[v] = nv;
                foreach (FieldInfo f in UnityFields.AllFields(t))
                {
                    if (!Copied(f)) continue;
                    object c = CopyValue(f.GetValue(v), map, standIn || IsStandIn(f), depth + 1);
                    if (c != Keep) f.SetValue(nv, c);
                }
                return nv;
            }
            return standIn ? v : Keep;
        }

        // ScriptableObjects and other assets: a field-by-field copy under a new id.
        private static Object CloneAsset(Object original)
        {
            Object copy = original.CloneMembers();
            copy.m_InstanceID = Object.NewInstanceId();
            copy.m_Destroyed = false;
            copy.name = original.name + "(Clone)";
            World.RegisterAsset(copy);
            var map = new Map();
            foreach (FieldInfo f in UnityFields.AllFields(original.GetType()))
                if (!f.IsStatic && !f.IsLiteral && !f.IsInitOnly)
                {
                    object c = CopyValue(f.GetValue(original), map, true, 0);
                    if (c != Keep) f.SetValue(copy, c);
                }
            return copy;
        }
    }
}
