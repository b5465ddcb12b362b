// Stand-in for the Unity engine's internals: the script lifecycle (Awake, OnEnable, Start, OnDisable...) found by name through reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace StandIn
{
    internal static class Lifecycle
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

        // The most derived parameterless method of that name, public or private, below the engine's own classes.
        internal static MethodInfo Find(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Declared))
                    if (m.Name == name && m.GetParameters().Length == 0 && !m.IsGenericMethodDefinition) { found = m; break; }
                if (found != null) break;
            }
            s_Methods[(type, name)] = found;
            return found;
        }

        // Calls the method if the script has it; a fault is logged as Unity does and the frame goes on.
        internal static void Call(Behaviour b, string name)
        {
            MethodInfo m = Find(b.GetType(), name);
            if (m == null) return;
            object result = Invoke(b, m, null);
            // Any called method that returns an enumerator starts as a coroutine, Update,
            // FixedUpdate and LateUpdate included; Unity runs Start this way but reports
            // Update-type methods that return an enumerator as script errors instead of running
            // them.
            if (result is IEnumerator routine && b is MonoBehaviour mb && !b.m_Destroyed) Coroutines.Start(mb, routine);
        }

        // For objects that are not Behaviours (ScriptableObject.Awake/OnEnable).
        internal static void CallPlain(object target, string name)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m != null) Invoke(target, m, null);
        }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        // During a scene build scripts wait until the builder returned and placeholders were filled.
        internal static bool Deferred(GameObject go)
        {
            GameObject root = go.Root;
            SceneData s = root.m_Scene;
            return s != null && (s.building || Scenes.BuiltKeepers.Contains(root));
        }

        private static bool Runs(GameObject go) => go.IsLive && !Deferred(go);

        internal static void ComponentAdded(Behaviour b)
        {
            GameObject go = b.gameObject;
            if (Runs(go) && go.activeInHierarchy) AwakeAndEnable(b);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (!Runs(go)) return;
            if (nowActive) Activate(go);
            else Deactivate(go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            GameObject go = b.gameObject;
            if (go == null || b.m_Destroyed || !Runs(go) || !go.activeInHierarchy) return;
            if (b.m_Enabled) AwakeAndEnable(b);
            else if (b.m_OnEnabled)
            {
                b.m_OnEnabled = false;
                Call(b, "OnDisable");
            }
        }

        // Awake then OnEnable for each script of the object, then its active children.
        internal static void Activate(GameObject go)
        {
            if (go.m_Destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToArray())
                if (c is Behaviour b) AwakeAndEnable(b);
            foreach (Transform child in go.transform.m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf) Activate(child.gameObject);
        }

        private static void AwakeAndEnable(Behaviour b)
        {
            GameObject go = b.gameObject;
            if (b.m_Destroyed || go == null || !go.activeInHierarchy) return;
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                Call(b, "Awake");
            }
            if (b.m_Enabled && !b.m_OnEnabled && !b.m_Destroyed && go.activeInHierarchy)
            {
                b.m_OnEnabled = true;
                Call(b, "OnEnable");
            }
        }

        // OnDisable for each enabled script; coroutines of the object stop.
        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is Behaviour b && b.m_OnEnabled)
                {
                    b.m_OnEnabled = false;
                    Call(b, "OnDisable");
                }
                if (c is MonoBehaviour mb) Coroutines.StopAll(mb);
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf) Deactivate(child.gameObject);
        }

        // --- Per frame -----------------------------------------------------

        private static bool Ready(Behaviour b) => !b.m_Destroyed && b.m_Awoken && b.isActiveAndEnabled && b.gameObject.IsLive;

        // Start for every script that is enabled and has not started yet (repeated for scripts those Starts create).
        internal static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                bool any = false;
                foreach (Behaviour b in Snapshot())
                {
                    if (b.m_Started || !Ready(b)) continue;
                    b.m_Started = true;
                    any = true;
                    Call(b, "Start");
                }
                if (!any) break;
            }
        }

        internal static void RunUpdate(string name)
        {
            foreach (Behaviour b in Snapshot())
                if (b.m_Started && Ready(b)) Call(b, name);
        }

        private static Behaviour[] Snapshot()
        {
            World.Behaviours.RemoveAll(b => b.m_Destroyed);
            return World.Behaviours.ToArray();
        }

        // A message to every running script (OnApplicationPause(bool), OnApplicationQuit...).
        internal static void MessageAll(string name, object value, bool hasValue)
        {
            foreach (Behaviour b in Snapshot())
            {
                if (!Ready(b) || !(b is MonoBehaviour)) continue;
                MethodInfo m = Messages.FindMethod(b.GetType(), name, hasValue);
                if (m == null) continue;
                int n = m.GetParameters().Length;
                if (n == 0) Invoke(b, m, null);
                else if (hasValue) Invoke(b, m, new[] { value });
            }
        }
    }
}
