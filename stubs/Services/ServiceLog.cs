// Stand-in helper (no Unity counterpart): the plugin stand-ins' log lines (through Debug.Log) and their "answer on a later frame" queue.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StandIn
{
    internal static class ServiceLog
    {
        public static void Log(string line)
        {
            Debug.Log(line);
        }
    }

    /// <summary>Runs plugin answers (store, restore, web replies) on a frame after the one that asked, from the player loop.</summary>
    internal static class NextFrame
    {
        private static readonly List<KeyValuePair<int, Func<bool>>> pending = new List<KeyValuePair<int, Func<bool>>>();
        private static bool hooked;

        /// <summary>Runs the action once, on a later frame.</summary>
        public static void Run(Action action)
        {
            When(() => true, action);
        }

        /// <summary>Runs the action on the first later frame at which ready() holds.</summary>
        public static void When(Func<bool> ready, Action action)
        {
            lock (pending)
            {
                if (!hooked)
                {
                    Player.OnUpdate += Tick;
                    hooked = true;
                }
                pending.Add(new KeyValuePair<int, Func<bool>>(Time.frameCount, () =>
                {
                    if (!ready())
                        return false;
                    action();
                    return true;
                }));
            }
        }

        private static void Tick()
        {
            List<KeyValuePair<int, Func<bool>>> due;
            lock (pending)
            {
                // A frame count below the asking frame means the player was reset: those answers are dropped.
                pending.RemoveAll(p => Time.frameCount < p.Key);
                due = pending.FindAll(p => Time.frameCount > p.Key);
            }
            foreach (var item in due)
            {
                bool done = true;
                try
                {
                    done = item.Value();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                if (done)
                    lock (pending)
                        pending.Remove(item);
            }
        }
    }
}
