// Stand-in for UnityEngine.SceneManagement.Scene (Unity engine): a handle on a loaded scene.
using System.Collections.Generic;
using StandIn;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal readonly SceneData m_Data;

        internal Scene(SceneData data) { m_Data = data; }

        public int handle => m_Data?.handle ?? 0;
        public string name => m_Data?.name;
        public string path => m_Data == null ? "" : "Assets/Scenes/" + m_Data.name + ".unity";
        public int buildIndex => m_Data?.buildIndex ?? -1;
        public bool isLoaded => m_Data != null && m_Data.isLoaded;
        public int rootCount => m_Data?.roots.Count ?? 0;

        public bool IsValid() => m_Data != null;

        public GameObject[] GetRootGameObjects()
        {
            if (m_Data == null) return new GameObject[0];
            m_Data.roots.RemoveAll(g => g.m_Destroyed);
            return m_Data.roots.ToArray();
        }

        public void GetRootGameObjects(List<GameObject> rootGameObjects)
        {
            rootGameObjects.Clear();
            rootGameObjects.AddRange(GetRootGameObjects());
        }

        public static bool operator ==(Scene lhs, Scene rhs) => lhs.m_Data == rhs.m_Data;
        public static bool operator !=(Scene lhs, Scene rhs) => lhs.m_Data != rhs.m_Data;
        public override bool Equals(object other) => other is Scene s && s.m_Data == m_Data;
        public override int GetHashCode() => handle;
        public override string ToString() => name;
    }

    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }
}
