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

        Vector2 bottomLeft = new Vector2(float.MaxValue, float.MinValue);
        Vector2 bottomRight = new Vector2(float.MinValue, float.MinValue);
        foreach (Vector2 point in groundCollider.points)
        {
            if (point.x < bottomLeft.x && point.y > bottomLeft.y)
            {
                bottomLeft = point;
            }
        }

        var newPoints = groundCollider.points;
        for (int i = 0; i < newPoints.Length; i++)
        {
            newPoints[i] -= bottomLeft;
            if (newPoints[i].x > bottomRight.x && newPoints[i].y >= mesh.ignorePointsBetween.x && newPoints[i].y <= mesh.ignorePointsBetween.y)
            {
                bottomRight = newPoints[i];
            }
        }
        rightSidePoint = bottomRight;

        transform.position = bottomLeft;
        foreach (Transform child in this.transform) {
            child.transform.position -= (Vector3)bottomLeft;
        }
        groundCollider.points = newPoints;

        GetComponent<ColliderToMesh>().UpdateMesh();
    }
}
