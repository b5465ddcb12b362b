// Stand-in for UnityEngine.RectTransform (Unity engine): every GameObject's transform here; keeps its UI rectangle values.
// anchoredPosition is the local position's x/y; the rect size is sizeDelta plus the anchored share of the parent's size.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal = 0, Vertical = 1 }

        internal Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        internal Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        internal Vector2 m_SizeDelta = new Vector2(100f, 100f);
        internal Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        public RectTransform() { }

        /// <summary>
        /// In Unity anchoredPosition is measured from the anchors' reference point, so it equals
        /// local x and y only when that point lies at the parent's pivot.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Vector2 anchorMin { get => m_AnchorMin; set => m_AnchorMin = value; }
        public Vector2 anchorMax { get => m_AnchorMax; set => m_AnchorMax = value; }
        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
        public Vector2 pivot { get => m_Pivot; set => m_Pivot = value; }

        private Vector2 ParentSize
        {
            get
            {
                if (parent is RectTransform p) return p.rect.size;
                return new Vector2(Screen.width, Screen.height);
            }
        }

        private Vector2 Size
        {
            get
            {
                Vector2 share = m_AnchorMax - m_AnchorMin;
                if (share.x == 0f && share.y == 0f) return m_SizeDelta;
                Vector2 ps = ParentSize;
                return new Vector2(ps.x * share.x + m_SizeDelta.x, ps.y * share.y + m_SizeDelta.y);
            }
        }

        public Rect rect
        {
            get
            {
                Vector2 size = Size;
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Vector2 share = m_AnchorMax - m_AnchorMin;
            Vector2 ps = (share.x == 0f && share.y == 0f) ? Vector2.zero : ParentSize;
            if (axis == Axis.Horizontal) m_SizeDelta.x = size - ps.x * share.x;
            else m_SizeDelta.y = size - ps.y * share.y;
        }

        /// <summary>
        /// This is private in this stub, while Unity exposes GetLocalCorners as a public method.
        /// </summary>
        private void GetLocalCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
            fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
            fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
            fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
        }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            GetLocalCorners(fourCornersArray);
            for (int i = 0; i < 4; i++) fourCornersArray[i] = TransformPoint(fourCornersArray[i]);
        }

        internal void CopyRectFrom(RectTransform other)
        {
            m_AnchorMin = other.m_AnchorMin;
            m_AnchorMax = other.m_AnchorMax;
            m_SizeDelta = other.m_SizeDelta;
            m_Pivot = other.m_Pivot;
        }
    }
}
