// Stand-in for UnityEngine.Rect (Unity engine): a 2D rectangle by position and size.
using System.Globalization;

namespace UnityEngine
{
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y) { }

        public Vector2 size { get => new Vector2(width, height); set { width = value.x; height = value.y; } }

        public float xMin { get => Mathf.Min(x, x + width); set { float old = xMax; x = value; width = old - x; } }
        public float xMax { get => Mathf.Max(x, x + width); set { width = value - x; } }
        public float yMin { get => Mathf.Min(y, y + height); set { float old = yMax; y = value; height = old - y; } }
        public float yMax { get => Mathf.Max(y, y + height); set { height = value - y; } }

        public bool Contains(Vector2 point) => point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
        public bool Contains(Vector3 point) => Contains((Vector2)point);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
    }
}
