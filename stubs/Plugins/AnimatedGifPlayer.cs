// Stand-in for the Animated GIF Player component (AnimatedGifPlayer): keeps its settings; decodes and shows nothing.
using UnityEngine;

namespace AnimatedGifPlayer
{
    public class AnimatedGifPlayer : MonoBehaviour
    {
        // Path of the GIF under StreamingAssets.
        public string FileName = "";

        // Multiplies each frame's time.
        public float FrameTimeModifier = 1f;

        public bool Loop = true;

        // Loads the file and starts playing: nothing to load or show in this stand-in.
        public void Init()
        {
        }
    }
}
