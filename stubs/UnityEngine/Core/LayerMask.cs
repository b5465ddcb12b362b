// Stand-in for UnityEngine.LayerMask (Unity engine): a bit mask of layers. Unity's built-in layers keep their numbers;
// a project layer gets the next free number (from 8) the first time it is named.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly string[] s_BuiltIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null };
        private static readonly List<string> s_Project = new List<string>();

        private int m_Mask;

        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            int builtIn = System.Array.IndexOf(s_BuiltIn, layerName);
            if (builtIn >= 0) return builtIn;
            int i = s_Project.IndexOf(layerName);
            // Unity never creates a layer this way: a name not set up in the project's layer
            // settings gives -1.
            if (i < 0)
            {
                if (s_Project.Count >= 24) return -1;
                s_Project.Add(layerName);
                i = s_Project.Count - 1;
            }
            return 8 + i;
        }

        public static string LayerToName(int layer)
        {
            if (layer >= 0 && layer < 8) return s_BuiltIn[layer] ?? "";
            int i = layer - 8;
            return i >= 0 && i < s_Project.Count ? s_Project[i] : "";
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }

        internal static void Reset() => s_Project.Clear();
    }
}
