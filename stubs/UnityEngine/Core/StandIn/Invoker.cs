// Stand-in for the Unity engine's internals: MonoBehaviour.Invoke / InvokeRepeating timers on scaled time.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace StandIn
{
    internal static class Invoker
    {
        private sealed class Entry
        {
            public MonoBehaviour owner;
            public string name;
            public float due;
            public float rate;   // < 0: once
        }

        private static readonly List<Entry> s_Entries = new List<Entry>();

        internal static void Add(MonoBehaviour owner, string name, float time, float rate)
        {
            if (Lifecycle.Find(owner.GetType(), name) == null)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            s_Entries.Add(new Entry { owner = owner, name = name, due = Time.time + System.Math.Max(0f, time), rate = rate });
        }

        internal static void Cancel(MonoBehaviour owner, string name)
        {
            s_Entries.RemoveAll(e => e.owner == (object)owner && (name == null || e.name == name));
        }

        // Calls what is due; repeating timers are set to their next time.
        internal static void Run()
        {
            foreach (Entry e in s_Entries.ToArray())
            {
                if (!s_Entries.Contains(e)) continue;
                if (e.owner.m_Destroyed) { s_Entries.Remove(e); continue; }
                if (Time.time < e.due) continue;
                // A repeat rate of exactly 0 runs the method once every frame here, whereas Unity
                // rejects InvokeRepeating with a rate at or below a tiny positive minimum by
                // throwing.
                if (e.rate > 0f) e.due += e.rate;
                else if (e.rate == 0f) e.due = Time.time + Time.deltaTime;
                else s_Entries.Remove(e);
                Lifecycle.Call(e.owner, e.name);
            }
        }

        internal static void Reset() => s_Entries.Clear();
    }
}
