/*
 * Turns the object's PolygonCollider2D points into a flat filled mesh, with UVs stretched over the
 * points' bounding box, and hands it to the MeshFilter. It rebuilds on enable, in edit mode too
 * because of ExecuteInEditMode, and whenever UpdateMesh is called. Subclasses replace the
 * parameterless UpdateMesh, and the array overload writes new collider points before calling it.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[ExecuteInEditMode]
[RequireComponent(typeof(PolygonCollider2D))]
public class ColliderToMesh : MonoBehaviour
{
    [SerializeField]
    protected PolygonCollider2D polyCollider = null; 
    /// <summary>
    /// When set, each v is rounded to the nearest whole number, leaving only 0 or 1.
    /// </summary>
    public bool roundToInt = false;

    private void OnEnable()
    {
        UpdateMesh();
    }

    public void UpdateMesh(Vector2[] points)
    {
        this.GetComponent<PolygonCollider2D>().points = points;
        UpdateMesh();
    }

    public void OnDestroy()
    {
        if (Application.isPlaying)
        {
            var f = GetComponent<MeshFilter>();
            if (f.mesh != null)
            {
                Destroy(f.mesh);
            }
        }
    }

    public virtual void UpdateMesh()
    {
        int n = 0;
        if (polyCollider == null)
        {
            polyCollider = gameObject.GetComponent<PolygonCollider2D>();
        }

        n = polyCollider.points.Length;

        var filter = GetComponent<MeshFilter>();
        Mesh m = new Mesh();
        var points = polyCollider.points;
        Vector3[] vertices = new Vector3[n];
        Vector2[] uv = new Vector2[n];
        // Bounds start at the extreme float values so the first point sets all four.
        float minX = float.MaxValue;
        float maxX = float.MinValue;
        float minY = float.MaxValue;
        float maxY = float.MinValue;

        for (int i = 0; i < n; i++)
        {
            Vector2 point = points[i];
            vertices[i] = new Vector3(point.x, point.y, 0);

            if (point.x < minX)
            {
                minX = point.x;
            }
            if (point.x > maxX)
            {
                maxX = point.x;
            }
            if (point.y < minY)
            {
                minY = point.y;
            }
            if (point.y > maxY)
            {
                maxY = point.y;
            }
        }

        for (int i = 0; i < n; i++)
        {
            Vector2 point = points[i];
            // u and v map the bounding box to 0..1, with v flipped. For x ranging from 0 to 4, a
            // point at x = 1 gets u = 0.25, and the highest point gets v = 0.
            var u = (point.x - minX) / (maxX - minX);
            var v = 1 - ((point.y - minY) / (maxY - minY));
            if (roundToInt)
            {
                v = Mathf.RoundToInt(v);
            }

            uv[i] = new Vector2(u, v);
        }

        // Triangles come from the collider's first path only, as do the vertices.
        Triangulator tr = new Triangulator(points);
        int[] triangles = tr.Triangulate();
        m.vertices = vertices;
        m.triangles = triangles;
        m.uv = uv;
        m.RecalculateNormals();
        // The previous mesh is freed only in play mode, before being replaced.
        if (Application.isPlaying && filter.mesh != null)
        {
            Destroy(filter.mesh);
        }
        filter.mesh = m;
    }
}
