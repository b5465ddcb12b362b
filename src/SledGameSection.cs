/*
 * Sets up a sled track section: each time it is enabled it shows at most one of its gift groups,
 * and an editor context-menu command moves the collider's origin to a top-left point and records a
 * right-side point.
 */
using UnityEngine;

[RequireComponent(typeof(PolygonCollider2D))]
public class SledGameSection : MonoBehaviour
{
    [SerializeField]
    private PolygonCollider2D groundCollider;

    public Vector3 rightSidePoint;
    public GameObject[] giftSections;

    public void OnEnable()
    {
        int giftSection = -1;
        // 80% chance to pick one group; otherwise giftSection stays -1, matches no index, and
        // every group is turned off.
        if (UnityEngine.Random.Range(0f, 1f) <= 0.8f)
        {
            giftSection = UnityEngine.Random.Range(0, giftSections.Length);
        }
        for (int i = 0; i < giftSections.Length; i++)
        {
            giftSections[i].SetActive(i == giftSection);
        }
    }

    [ContextMenu("Fix Origin")]
    private void FixOrigin()
    {
        if (groundCollider == null)
        {
            groundCollider = GetComponent<PolygonCollider2D>();
        }

        ColliderToGradientMesh mesh = GetComponent<ColliderToGradientMesh>();

        Vector2 farLeftTop = new Vector2(float.MaxValue, float.MinValue);
        Vector2 farRightTop = new Vector2(float.MinValue, float.MinValue);
        foreach (Vector2 point in groundCollider.points)
        {
            // A point replaces the pick only if it is both further left and higher, checked in
            // collider order; (2,5), (1,6), (0,4) gives (1,6).
            if (point.x < farLeftTop.x && point.y > farLeftTop.y)
            {
                farLeftTop = point;
            }
        }

        var newPoints = groundCollider.points;
        for (int i = 0; i < newPoints.Length; i++)
        {
            newPoints[i] -= farLeftTop;
            // rightSidePoint is the rightmost shifted point whose y lies inside
            // mesh.ignorePointsBetween, bounds included.
            if (newPoints[i].x > farRightTop.x && newPoints[i].y >= mesh.ignorePointsBetween.x && newPoints[i].y <= mesh.ignorePointsBetween.y)
            {
                farRightTop = newPoints[i];
            }
        }
        rightSidePoint = farRightTop;

        transform.position = farLeftTop;
        foreach (Transform child in this.transform) {
            child.transform.position -= (Vector3)farLeftTop;
        }
        // The edited array is assigned back to the collider, then ColliderToMesh rebuilds its
        // mesh.
        groundCollider.points = newPoints;

        GetComponent<ColliderToMesh>().UpdateMesh();
    }
}
