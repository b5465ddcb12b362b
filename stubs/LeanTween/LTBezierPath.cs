// Stand-in for LeanTween's LTBezierPath (Dented Pixel): a path of cubic Bezier segments, walked by fraction of its length.
using System;
using UnityEngine;

public class LTBezierPath
{
    // When set, place() also turns the transform to face along the path.
    public bool orientToPath;

    // Total length of the path.
    public float length;

    const int SamplesPerSegment = 30;

    Vector3[] pts = new Vector3[0];
    float[] cumulative = new float[0];   // length from the start at each sample

    public LTBezierPath()
    {
    }

    // Points come in groups of four per segment, as LeanTween reads them: start, end control,
    // start control, end.
    public void setPoints(Vector3[] pts)
    {
        this.pts = pts ?? new Vector3[0];
        int segments = this.pts.Length / 4;
        cumulative = new float[segments * SamplesPerSegment + 1];
        length = 0f;
        Vector3 previous = segments > 0 ? this.pts[0] : Vector3.zero;
        for (int i = 1; i < cumulative.Length; i++)
        {
            Vector3 next = SegmentPoint((i - 1) / SamplesPerSegment, (float)(((i - 1) % SamplesPerSegment) + 1) / SamplesPerSegment);
            length += (next - previous).magnitude;
            cumulative[i] = length;
            previous = next;
        }
    }

    // The point at `ratio` (0..1) of the path's length.
    public Vector3 point(float ratio)
    {
        int segments = pts.Length / 4;
        if (segments == 0) return pts.Length > 0 ? pts[0] : Vector3.zero;
        ratio = Mathf.Clamp01(ratio);
        if (length <= 0f) return SegmentPoint(0, 0f);

        // Find the sample span holding that distance, then go the rest of the way within it.
        float target = ratio * length;
        int i = Array.BinarySearch(cumulative, target);
        if (i < 0) i = ~i;
        i = Math.Max(1, Math.Min(i, cumulative.Length - 1));
        float span = cumulative[i] - cumulative[i - 1];
        float within = span > 0f ? (target - cumulative[i - 1]) / span : 0f;
        float sample = (i - 1 + within) / SamplesPerSegment;
        int segment = Math.Min((int)sample, segments - 1);
        return SegmentPoint(segment, sample - segment);
    }

    // Puts the transform at `ratio` of the way along; with orientToPath it looks ahead along the path.
    public void place(Transform transform, float ratio)
    {
        transform.position = point(ratio);
        if (orientToPath && ratio + 0.001f <= 1f)
        {
            transform.LookAt(point(ratio + 0.001f));
        }
    }

    Vector3 SegmentPoint(int segment, float t)
    {
        Vector3 start = pts[segment * 4];
        Vector3 endControl = pts[segment * 4 + 1];
        Vector3 startControl = pts[segment * 4 + 2];
        Vector3 end = pts[segment * 4 + 3];
        float u = 1f - t;
        return u * u * u * start + 3f * u * u * t * startControl + 3f * u * t * t * endControl + t * t * t * end;
    }
}
