// Stand-in for the Unity engine's internals: runs coroutines; nested enumerators and coroutines are waited for, yields resume in their phase.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace StandIn
{
    internal enum Phase { Preloading, FixedUpdate, Update, EndOfFrame }

    internal static class Coroutines
    {
        private static readonly List<Coroutine> s_Running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
            GameObject go = owner.gameObject;
            if (owner.m_Destroyed || go == null || !go.IsLive || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + (go != null ? go.name : "") + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = owner, m_Root = routine };
            co.m_Stack.Push(routine);
            s_Running.Add(co);
            Step(co);
            return co;
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in s_Running)
                if (co.m_Owner == (object)owner && ReferenceEquals(co.m_Root, routine)) co.m_Done = true;
        }

        internal static void Stop(MonoBehaviour owner, Coroutine routine)
        {
            if ((object)routine != null) routine.m_Done = true;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_Running)
                if (co.m_Owner == (object)owner) co.m_Done = true;
        }

        // Resumes the coroutines whose wait is over in this phase of the frame.
        internal static void Resume(Phase phase)
        {
            foreach (Coroutine co in s_Running.ToArray())
            {
                if (co.m_Done) continue;
                GameObject go = co.m_Owner.gameObject;
                if (co.m_Owner.m_Destroyed || go == null || !go.activeInHierarchy) { co.m_Done = true; continue; }
                if (Due(co, phase)) Step(co);
            }
            s_Running.RemoveAll(c => c.m_Done);
        }

        private static bool Due(Coroutine co, Phase phase)
        {
            object w = co.m_Wait;
            bool later = Time.frameCount > co.m_YieldFrame;
            switch (w)
            {
                case WaitForEndOfFrame _: return phase == Phase.EndOfFrame;
                case WaitForFixedUpdate _: return phase == Phase.FixedUpdate;
                case WaitForSeconds _: return phase == Phase.Update && later && Time.time >= co.m_ResumeAt;
                case Coroutine other: return phase == Phase.Update && other.m_Done;
                case AsyncOperation op: return (phase == Phase.Preloading || phase == Phase.Update) && op.isDone;
                default: return phase == Phase.Update && later;
            }
        }

        // Runs the coroutine until it yields something to wait on, or ends.
        private static void Step(Coroutine co)
        {
            co.m_Wait = null;
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.m_Done = true;
                    return;
                }
                if (co.m_Done) return;
                if (!moved)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) { co.m_Done = true; return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.m_Stack.Push(nested); continue; }
                if (y is Coroutine other && ((object)other == co || other.m_Done)) continue;
                if (y is AsyncOperation op && op.isDone) continue;
                if (y is WaitForSeconds ws) co.m_ResumeAt = Time.time + ws.m_Seconds;
                co.m_Wait = y;
                co.m_YieldFrame = Time.frameCount;
                return;
            }
        }

        internal static void Reset() => s_Running.Clear();
    }
}
