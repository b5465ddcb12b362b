// Stand-in for the Unity engine's internals: parenting, scene roots and sibling lists.
using System.Collections.Generic;
using UnityEngine;

namespace StandIn
{
    internal static class Hierarchy
    {
        internal static int GetSiblingIndex(Transform t)
        {
            if (t.m_Parent != null) return t.m_Parent.m_Children.IndexOf(t);
            SceneData s = t.gameObject.m_Scene;
            return s == null ? 0 : s.roots.IndexOf(t.gameObject);
        }

        internal static void SetSiblingIndex(Transform t, int index)
        {
            if (t.m_Parent != null) Move(t.m_Parent.m_Children, t, index);
            else if (t.gameObject.m_Scene != null) Move(t.gameObject.m_Scene.roots, t.gameObject, index);
        }

        private static void Move<T>(List<T> list, T item, int index)
        {
            list.Remove(item);
            list.Insert(System.Math.Max(0, System.Math.Min(index, list.Count)), item);
        }

        // Takes the object out of its parent's children or its scene's roots.
        internal static void Detach(Transform t)
        {
            if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
            else t.gameObject.m_Scene?.roots.Remove(t.gameObject);
            t.m_Parent = null;
            t.gameObject.m_Scene = null;
        }

        internal static void SetParent(Transform t, Transform p, bool worldPositionStays)
        {
            if (p == t.m_Parent || t.m_Destroyed) return;
            if (p != null && p.IsChildOf(t))
            {
                Debug.LogError("Cannot make a GameObject a child of itself or of one of its children.");
                return;
            }
            GameObject go = t.gameObject;
            bool wasRunning = go.IsLive && go.activeInHierarchy && !Lifecycle.Deferred(go);
            SceneData oldScene = go.Root.m_Scene;
            Vector3 pos = t.position, scale = t.lossyScale;
            Quaternion rot = t.rotation;

            Detach(t);
            if (p != null)
            {
                t.m_Parent = p;
                p.m_Children.Add(t);
            }
            else if (oldScene != null)
            {
                go.m_Scene = oldScene;
                oldScene.roots.Add(go);
            }

            if (worldPositionStays)
            {
                t.m_LocalRotation = p == null ? rot : Quaternion.Inverse(p.rotation) * rot;
                t.m_LocalPosition = p == null ? pos : p.InverseTransformPoint(pos);
                Vector3 ps = p == null ? new Vector3(1f, 1f, 1f) : p.lossyScale;
                t.m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }

            bool nowRunning = go.IsLive && go.activeInHierarchy && !Lifecycle.Deferred(go);
            if (nowRunning && !wasRunning) Lifecycle.Activate(go);
            else if (wasRunning && !nowRunning) Lifecycle.Deactivate(go);
            // Only OnTransformParentChanged is sent here, to the moved object and its descendants;
            // Unity also sends OnTransformChildrenChanged to the parents whose child lists
            // changed, which this stub does not do.
            if (nowRunning) ParentChanged(go);
        }

        private static void ParentChanged(GameObject go)
        {
            foreach (GameObject each in World.Walk(go))
                foreach (Component c in each.m_Components.ToArray())
                    if (c is Behaviour b && b.m_Awoken && !b.m_Destroyed) Lifecycle.Call(b, "OnTransformParentChanged");
        }

        private static float Div(float a, float b) => b == 0f ? 0f : a / b;
    }
}
