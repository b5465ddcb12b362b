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
        public bool isLoaded => m_Data != null && m_Data.isLoaded;

        public bool IsValid() => m_Data != null;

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
