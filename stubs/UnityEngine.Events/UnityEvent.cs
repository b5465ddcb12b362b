// Stand-in for UnityEngine.Events.UnityEvent and UnityAction (Unity engine): runtime listeners, invoked in the order added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    // Common part: a list of listeners. Listeners added at runtime are not copied by Instantiate (as in Unity).
    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] private List<Delegate> listeners;

        protected void AddDelegate(Delegate d)
        {
            if (d == null) return;
            if (listeners == null) listeners = new List<Delegate>();
            listeners.Add(d);
        }

        protected void RemoveDelegate(Delegate d)
        {
            if (listeners == null || d == null) return;
            int i = listeners.LastIndexOf(d);
            if (i >= 0) listeners.RemoveAt(i);
        }

        // A copy, so listeners may add or remove listeners while the event runs.
        protected Delegate[] Snapshot()
        {
            return listeners == null ? Array.Empty<Delegate>() : listeners.ToArray();
        }

        public void RemoveAllListeners()
        {
            if (listeners != null) listeners.Clear();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddDelegate(call); }
        public void RemoveListener(UnityAction call) { RemoveDelegate(call); }

        public void Invoke()
        {
            foreach (Delegate d in Snapshot()) ((UnityAction)d)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddDelegate(call); }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in Snapshot()) ((UnityAction<T0>)d)(arg0);
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { AddDelegate(call); }

        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (Delegate d in Snapshot()) ((UnityAction<T0, T1>)d)(arg0, arg1);
        }
    }
}
