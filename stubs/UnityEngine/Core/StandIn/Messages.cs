// Stand-in for the Unity engine's internals: SendMessage / BroadcastMessage / SendMessageUpwards by method name through reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace StandIn
{
    internal static class Messages
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string, bool), MethodInfo> s_Cache = new Dictionary<(Type, string, bool), MethodInfo>();

        // A method of that name with 0 or 1 parameter; with a value the 1-parameter form is preferred, else the 0-parameter one.
        internal static MethodInfo FindMethod(Type type, string name, bool withValue)
        {
            if (s_Cache.TryGetValue((type, name, withValue), out MethodInfo found)) return found;
            MethodInfo zero = null, one = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Declared))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == 0 && zero == null) zero = m;
                    if (n == 1 && one == null) one = m;
                }
            }
            found = withValue ? (one ?? zero) : (zero ?? one);
            s_Cache[(type, name, withValue)] = found;
            return found;
        }

        // Calls the method on every script of the object; returns whether any had it.
        private static bool CallOn(GameObject go, string name, object value, bool hasValue)
        {
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || c.m_Destroyed) continue;
                MethodInfo m = FindMethod(c.GetType(), name, hasValue);
                if (m == null) continue;
                received = true;
                object[] args = null;
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1)
                {
                    if (!hasValue && !ps[0].HasDefaultValue)
                    {
                        Debug.LogError("Failed to call function " + name + " of class " + c.GetType().Name + "\nCalling function " + name + " with no parameters but the function requires 1.");
                        continue;
                    }
                    object arg = hasValue ? value : ps[0].DefaultValue;
                    if (!Fits(ps[0].ParameterType, arg))
                    {
                        Debug.LogError("Failed to call function " + name + " of class " + c.GetType().Name + "\nCalling function " + name + " with the wrong argument type.");
                        continue;
                    }
                    args = new[] { arg };
                }
                object result = Lifecycle.Invoke(mb, m, args);
                if (result is IEnumerator routine && !mb.m_Destroyed) Coroutines.Start(mb, routine);
            }
            return received;
        }

        private static bool Fits(Type t, object arg)
        {
            if (arg == null) return !t.IsValueType || Nullable.GetUnderlyingType(t) != null;
            return t.IsInstanceOfType(arg);
        }

        private static void NoReceiver(string name, SendMessageOptions options, bool received)
        {
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            // A destroyed object makes this stub return without a word, unlike Unity, where a call
            // on a destroyed GameObject throws a MissingReferenceException.
            if (go == null || go.m_Destroyed) return;
            NoReceiver(name, options, CallOn(go, name, value, hasValue));
        }

        internal static void Broadcast(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            if (go == null || go.m_Destroyed) return;
            bool received = false;
            foreach (GameObject each in World.Walk(go))
                if (each == go || each.activeInHierarchy) received |= CallOn(each, name, value, hasValue);
            NoReceiver(name, options, received);
        }

        internal static void Upwards(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            if (go == null || go.m_Destroyed) return;
            bool received = false;
            for (Transform t = go.transform; t != null; t = t.parent) received |= CallOn(t.gameObject, name, value, hasValue);
            NoReceiver(name, options, received);
        }
    }
}
