// Stand-in for UnityEngine.TextGenerator and UICharInfo (Unity engine): no glyph layout is made, so the character list stays empty.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct UICharInfo
    {
        public Vector2 cursorPos;
        public float charWidth;
    }

    public sealed class TextGenerator
    {
        private readonly List<UICharInfo> m_Characters = new List<UICharInfo>();

        public IList<UICharInfo> characters
        {
            get { return m_Characters; }
        }
    }
}
