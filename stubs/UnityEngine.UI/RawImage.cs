// Stand-in for UnityEngine.UI.RawImage (Unity UI): texture and UV rect kept; nothing drawn.
namespace UnityEngine.UI
{
    public class RawImage : MaskableGraphic
    {
        [SerializeField] private Texture m_Texture;
        [SerializeField] private Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

        public Texture texture
        {
            get { return m_Texture; }
            set
            {
                if (m_Texture == value) return;
                m_Texture = value;
                SetVerticesDirty();
            }
        }

        public Rect uvRect { get { return m_UVRect; } set { m_UVRect = value; } }
    }
}
