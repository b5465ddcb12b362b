// Stand-in for UnityEngine.Font (Unity engine): a named font asset; no glyphs.
namespace UnityEngine
{
    public class Font : Object
    {
        public Material material { get; set; }
    }
}
