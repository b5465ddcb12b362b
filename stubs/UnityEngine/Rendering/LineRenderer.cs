// Stand-in for UnityEngine.LineRenderer (Unity engine): keeps the points and settings; nothing is drawn.
using System;

namespace UnityEngine
{
    public class LineRenderer : Renderer
    {
        private Vector3[] points = new Vector3[2];

        [Obsolete("Use positionCount instead.")]
        public int numPositions
        {
            get => points.Length;
            set => Array.Resize(ref points, Math.Max(0, value));
        }

        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public LineTextureMode textureMode { get; set; }

        public void SetPositions(Vector3[] positions) => Array.Copy(positions, points, Math.Min(positions.Length, points.Length));
    }

    public enum LineTextureMode
    {
        Stretch = 0,
        Tile = 1,
        DistributePerSegment = 2,
        RepeatPerSegment = 3
    }
}
