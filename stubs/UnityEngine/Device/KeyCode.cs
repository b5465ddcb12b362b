// Stand-in for UnityEngine.KeyCode (Unity engine): the keys the game reads, with Unity's values.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Space = 32,
        Alpha0 = 48,
        Alpha1 = 49,
        Alpha2 = 50,
        UpArrow = 273,
        DownArrow = 274
    }
}
