// Stand-in for the Unity engine's internals: one loaded scene (its roots in order) behind the SceneManagement.Scene handle.
using System.Collections.Generic;
using UnityEngine;

namespace StandIn
{
    internal sealed class SceneData
    {
        private static int s_NextHandle;

        internal readonly int handle = ++s_NextHandle;
        internal string name;
        internal int buildIndex = -1;
        internal bool isLoaded;
        internal bool building;
        internal readonly List<GameObject> roots = new List<GameObject>();

        internal SceneData(string name) { this.name = name; }
    }
}
