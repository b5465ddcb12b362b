// Stand-in for the UnityEngine.Rendering namespace (Unity engine), which the game imports: its shadow-casting enum.
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off = 0,
        On = 1,
        TwoSided = 2,
        ShadowsOnly = 3
    }
}
