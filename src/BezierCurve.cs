/*
 * Evaluates a curve from four local-space control points through Bezier and returns world-space
 * positions, velocities and unit directions for a parameter t. Reset lays the four points along
 * local x at 1 to 4. A looping curve is closed: it ends back on points[0] instead of points[3],
 * and t wraps around 0..1, so 1.25 is the same place as 0.25.
 */
using UnityEngine;

public class BezierCurve : MonoBehaviour {
	public Vector3[] points;

    [SerializeField]
    private bool loop;

    public bool Loop
    {
        get { return loop; }
        set { loop = value; }
    }

    public Vector3 GetPoint(float t)
    {
        return transform.TransformPoint(Bezier.GetPoint(points[0], points[1], points[2], LastPoint, Wrap(t)));
    }

    public Vector3 GetVelocity(float t)
    {
        // Subtracting transform.position cancels the translation that TransformPoint adds, so the
        // derivative is only rotated and scaled.
        return transform.TransformPoint(Bezier.GetFirstDerivative(points[0], points[1], points[2], LastPoint, Wrap(t))) - transform.position;
    }

    private Vector3 LastPoint
    {
        get { return loop ? points[0] : points[3]; }
    }

    private float Wrap(float t)
    {
        return loop ? t - Mathf.Floor(t) : t;
    }

    public Vector3 GetDirection(float t)
    {
        return GetVelocity(t).normalized;
    }

    public void Reset()
    {
        points = new Vector3[]
        {
            new Vector3(1f, 0f, 0f),
            new Vector3(2f, 0f, 0f),
            new Vector3(3f, 0f, 0f),
            new Vector3(4f, 0f, 0f)
        };
    }
}
