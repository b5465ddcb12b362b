// Stand-in for UnityEngine.UI.Text (Unity UI): keeps its text and layout settings; nothing drawn, no glyphs laid out.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField] private string m_Text = string.Empty;
        [SerializeField] private Font m_Font;
        [SerializeField] private int m_FontSize = 14;
        [SerializeField] private TextAnchor m_Alignment = TextAnchor.UpperLeft;
        [SerializeField] private FontStyle m_FontStyle = FontStyle.Normal;
        [SerializeField] private float m_LineSpacing = 1f;
        [SerializeField] private bool m_ResizeTextForBestFit;
        [SerializeField] private int m_ResizeTextMinSize = 10;
        [SerializeField] private int m_ResizeTextMaxSize = 40;
        [SerializeField] private HorizontalWrapMode m_HorizontalOverflow = HorizontalWrapMode.Wrap;
        [SerializeField] private VerticalWrapMode m_VerticalOverflow = VerticalWrapMode.Truncate;

        public virtual string text
        {
            get { return m_Text; }
            set
            {
                string v = value ?? string.Empty;
                if (m_Text == v) return;
                m_Text = v;
                // Unlike Unity, the layout is not marked dirty.
                SetVerticesDirty();
            }
        }

        /// <summary>
        /// Unlike Unity, these setters mark nothing dirty, so a change starts no redraw or
        /// relayout.
        /// </summary>
        public Font font { get { return m_Font; } set { m_Font = value; } }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
        public TextAnchor alignment { get { return m_Alignment; } set { m_Alignment = value; } }
        public FontStyle fontStyle { get { return m_FontStyle; } set { m_FontStyle = value; } }
        public float lineSpacing { get { return m_LineSpacing; } set { m_LineSpacing = value; } }
        public bool resizeTextForBestFit { get { return m_ResizeTextForBestFit; } set { m_ResizeTextForBestFit = value; } }
        public int resizeTextMinSize { get { return m_ResizeTextMinSize; } set { m_ResizeTextMinSize = value; } }
        public int resizeTextMaxSize { get { return m_ResizeTextMaxSize; } set { m_ResizeTextMaxSize = value; } }
        public HorizontalWrapMode horizontalOverflow { get { return m_HorizontalOverflow; } set { m_HorizontalOverflow = value; } }
        public VerticalWrapMode verticalOverflow { get { return m_VerticalOverflow; } set { m_VerticalOverflow = value; } }

        // No glyph layout is made: the generator holds no characters, as before Unity's first layout.
        public TextGenerator cachedTextGenerator
        {
            get
            {
                if (m_Generator == null) m_Generator = new TextGenerator();
                return m_Generator;
            }
        }

        private TextGenerator m_Generator;

        // Canvas pixels per unit (a scale factor of 1).
        public float pixelsPerUnit
        {
            // Unity derives this from the canvas scale factor, and from the font size for
            // non-dynamic fonts; here it is fixed.
            get { return 1f; }
        }
    }
}
