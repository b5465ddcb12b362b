/*
 * Builds a banded strip mesh from the object's PolygonCollider2D. The points whose y lies in a
 * chosen range are copied into numberOfLayers rows, each moved further down by spaceBetweenLayers,
 * and neighbouring rows are joined by two triangles per edge. Vertices, triangles and UVs are
 * filled in the same row-then-point order, so their indices line up.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColliderToGradientMesh : ColliderToMesh
{
    [SerializeField]
    protected int numberOfLayers = 2;
    [SerializeField]
    protected float spaceBetweenLayers = 50.0f;

    /// <summary>
    /// Only points whose y lies between this vector's x and y, both inclusive, are used in the
    /// mesh.
    /// </summary>
    public Vector2 ignorePointsBetween = new Vector2();

    private Mesh mesh = null;

    public override void UpdateMesh()
    {
        if (polyCollider == null)
        {
            polyCollider = gameObject.GetComponent<PolygonCollider2D>();
        }
        MeshFilter filter = GetComponent<MeshFilter>();
        // DestroyImmediate is needed in edit mode, where Destroy is not allowed. Each rebuild
        // frees the mesh made by the previous call.
        if (mesh != null)
        {
            if (Application.isPlaying) Destroy(mesh); else DestroyImmediate(mesh);
        }
        mesh = new Mesh();

        var points2d = new List<Vector2>();
        var points = new List<Vector3>();
        var uv = new List<Vector2>();
        var tris = new List<int>();
        int numberOfPointsPerLayer = 0;
        string debugString = string.Empty;

        for (int layer = 0; layer < numberOfLayers; layer++)
        {
            for (var i = 0; i < polyCollider.points.Length; i++)
            {
                var point = polyCollider.points[i];
                if (point.y >= ignorePointsBetween.x && point.y <= ignorePointsBetween.y)
                {
                    // Every row applies the same filter to the same points, so each row has
                    // numberOfPointsPerLayer vertices and row r starts at index r *
                    // numberOfPointsPerLayer.
                    if (layer == 0)
                    {
                        numberOfPointsPerLayer++;
                    }

                    points2d.Add(point - new Vector2(0, layer * spaceBetweenLayers));
                    points.Add(point - new Vector2(0, layer * spaceBetweenLayers));
                }
            }
        }

        for (int layer = 0; layer < numberOfLayers; layer++)
        {
            int k = -1;
            for (var i = 0; i < polyCollider.points.Length; i++)
            {
                var point = polyCollider.points[i];
                if (point.y >= ignorePointsBetween.x && point.y <= ignorePointsBetween.y)
                {
                    k++;
                    if (k > 0)
                    {

                        // The bottom row has nothing below it and adds no triangles. With 3 kept
                        // points and 2 layers, the rows hold vertices 0-2 and 3-5, and k = 1 on
                        // layer 0 gives triangles (1,3,0) and (1,4,3).
                        if (layer < numberOfLayers - 1)
                        {
                            // Two triangles join edge k-1..k to the layer below; k counts only
                            // the points that passed the filter within this layer.
                            tris.Add((k + layer * numberOfPointsPerLayer));
                            tris.Add((k - 1 + (layer + 1) * numberOfPointsPerLayer));
                            tris.Add((k - 1 + layer * numberOfPointsPerLayer));
                            debugString += k + layer * numberOfPointsPerLayer + "," + (k - 1 +  (layer + 1) * numberOfPointsPerLayer) + "," + (k - 1 + layer * numberOfPointsPerLayer) + "\n";
                            tris.Add((k + layer * numberOfPointsPerLayer));
                            tris.Add((k + (layer + 1) * numberOfPointsPerLayer));
                            tris.Add((k - 1 + (layer + 1) * numberOfPointsPerLayer));
                            debugString += (k - 1 + (layer + 1) * numberOfPointsPerLayer) + "," + (k - 1 + layer * numberOfPointsPerLayer) + "," + (k + layer * numberOfPointsPerLayer) + "\n";
                        }
                    }

                    // v falls from 1 on the top row to 0 on the bottom row.
                    uv.Add(new Vector2((i) / (float)(points2d.Count - 1), 1 - (layer) / (float)(numberOfLayers - 1)));
                }
            }
        }

        mesh.vertices = points.ToArray();
        mesh.triangles = tris.ToArray();
        mesh.uv = uv.ToArray();
        mesh.RecalculateNormals();
        filter.mesh = mesh;
    }
}
