// Stand-in for Pigeon Coop's Trails smoke plume (PigeonCoopToolkit.Effects.Trails): keeps its settings; draws nothing.
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
    public class SmokePlume : MonoBehaviour
    {
        // Whether the plume is emitting.
        public bool Emit;

        public PCTrailRendererData TrailData = new PCTrailRendererData();
    }

    // The look of a trail (serialized in place on the plume, as in Unity).
    [System.Serializable]
    public class PCTrailRendererData
    {
        public Material TrailMaterial;
    }
}
