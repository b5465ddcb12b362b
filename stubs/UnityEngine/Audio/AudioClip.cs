// Stand-in for UnityEngine.AudioClip (Unity engine): a named length of sound; no samples are held.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        // A blank clip lasts one second unless set.
        public float length { get; set; } = 1f;
    }
}
