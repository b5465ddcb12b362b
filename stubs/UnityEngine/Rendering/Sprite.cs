// Stand-in for UnityEngine.Sprite (Unity engine): a named rectangle of pixels; nothing is drawn.
namespace UnityEngine
{
    public class Sprite : Object
    {
        // For blank placeholders made by the engine: 100x100 pixels at 100 pixels a unit, no border.
        private Sprite() { }

        public Rect rect { get; private set; } = new Rect(0f, 0f, 100f, 100f);
        public float pixelsPerUnit { get; private set; } = 100f;
        public Vector4 border { get; private set; }
    }
}
