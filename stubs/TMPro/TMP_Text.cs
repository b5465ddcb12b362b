// Stand-in for TMPro.TMP_Text, TextMeshProUGUI, TextMeshPro and TMP_TextInfo (TextMesh Pro): text components keep their text and settings; no mesh is built.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = string.Empty;
        [SerializeField] protected TMP_FontAsset m_fontAsset;
        [SerializeField] protected Material m_sharedMaterial;
        [SerializeField] protected float m_fontSize = 36f;
        [SerializeField] protected float m_fontSizeMax = 72f;
        [SerializeField] protected bool m_enableAutoSizing;
        [SerializeField] protected TextAlignmentOptions m_textAlignment = TextAlignmentOptions.TopLeft;
        [SerializeField] protected FontStyles m_fontStyle = FontStyles.Normal;
        [SerializeField] protected Color32 m_faceColor = new Color32(255, 255, 255, 255);
        [SerializeField] protected float m_outlineWidth;
        [SerializeField] protected Color32 m_outlineColor = new Color32(0, 0, 0, 255);
        private TMP_TextInfo m_textInfo;

        // Setting the text marks the vertices dirty, as TextMesh Pro does (TextMeshProxyUGUI copies its text there).
        public virtual string text
        {
            get { return m_text; }
            set
            {
                string v = value ?? string.Empty;
                if (m_text == v) return;
                m_text = v;
                SetVerticesDirty();
            }
        }

        public void SetText(string text)
        {
            this.text = text;
        }

        public TMP_FontAsset font { get { return m_fontAsset; } set { m_fontAsset = value; } }

        public virtual Material fontSharedMaterial { get { return m_sharedMaterial; } set { m_sharedMaterial = value; } }

        // The instance material: the shared one here, as nothing is rendered.
        public virtual Material fontMaterial { get { return m_sharedMaterial; } set { m_sharedMaterial = value; } }

        public float fontSize { get { return m_fontSize; } set { m_fontSize = value; } }
        public float fontSizeMax { get { return m_fontSizeMax; } set { m_fontSizeMax = value; } }
        public bool enableAutoSizing { get { return m_enableAutoSizing; } set { m_enableAutoSizing = value; } }
        public TextAlignmentOptions alignment { get { return m_textAlignment; } set { m_textAlignment = value; } }
        public FontStyles fontStyle { get { return m_fontStyle; } set { m_fontStyle = value; } }
        public Color32 faceColor { get { return m_faceColor; } set { m_faceColor = value; } }
        public float outlineWidth { get { return m_outlineWidth; } set { m_outlineWidth = value; } }
        public Color32 outlineColor { get { return m_outlineColor; } set { m_outlineColor = value; } }

        // The line count only (explicit line breaks; no wrapping is computed).
        public TMP_TextInfo textInfo
        {
            get
            {
                if (m_textInfo == null) ForceMeshUpdate();
                return m_textInfo;
            }
        }

        public virtual void ForceMeshUpdate()
        {
            if (m_textInfo == null) m_textInfo = new TMP_TextInfo();
            m_textInfo.lineCount = m_text.Length == 0 ? 0 : m_text.Split('\n').Length;
        }
    }

    public class TMP_TextInfo
    {
        public int lineCount;
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }

    public class TMP_FontAsset : ScriptableObject { }

    // Shader property ids for the TextMesh Pro materials.
    public static class ShaderUtilities
    {
        public static int ID_UnderlayColor = Shader.PropertyToID("_UnderlayColor");
        public static int ID_UnderlayOffsetX = Shader.PropertyToID("_UnderlayOffsetX");
        public static int ID_UnderlayOffsetY = Shader.PropertyToID("_UnderlayOffsetY");
    }

    public static class TMP_TextUtilities
    {
        // No glyph layout exists, so no link is ever under the pointer.
        public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera)
        {
            return -1;
        }
    }
}
