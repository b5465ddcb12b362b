/*
 * A ground section of the sled course. Each time it is enabled, it shows at most one of its gift
 * objects. An editor-only context-menu command rebases the polygon collider so its leftmost top
 * point becomes the origin, and records a right-side point from the shifted outline.
 */
using Callarix;
using UnityEngine;

namespace Callarix.SledGame
{
    [RequireComponent(typeof(PolygonCollider2D))]
    public class SledGameSection : MonoBehaviour
    {
        [SerializeField] private PolygonCollider2D groundCollider;
        public Vector3 rightSidePoint;
        public GameObject[] giftSections;

        public void OnEnable()
        {
            var selected = -1;
            // Random.Range with floats includes both ends, so about 80% of enables pick one gift
            // at random. Otherwise selected stays -1 and every gift is hidden. The integer Range
            // excludes Length, so any index it picks is valid.
            if (Random.Range(0, 1.0f) <= .8f)
                selected = Random.Range(0, giftSections.Length);

            for (var i = 0; i < giftSections.Length; i++)
            {
                giftSections[i].SetActive(i == selected);
            }
        }

        // FixOrigin should not be called in the game. Make sure you call FixOrigin from the component context menu while you are NOT in play mode.
        [ContextMenu("Fix Origin")]
        void FixOrigin()
        {
            if (groundCollider == null)
                groundCollider = GetComponent<PolygonCollider2D>();

            var colliderToGradientMesh = GetComponent<ColliderToGradientMesh>();

            // Seeds sit at the extremes so that real collider points replace them. If no shifted
            // point lies inside the ignorePointsBetween band, rightSidePoint ends up at
            // float.MinValue.
            var farLeftTop = new Vector2(float.MaxValue, float.MinValue);

            var farRightTop = new Vector2(float.MinValue, float.MinValue);

            foreach (var point in (groundCollider).points)
            {
                // Picks the leftmost point; among points at the same x, the highest one wins.
                if (point.x < farLeftTop.x || (point.x == farLeftTop.x && point.y > farLeftTop.y))
                {
                    farLeftTop = point;
                }
            }

            var newPoints = groundCollider.points;

            for (var i = 0; i < newPoints.Length; i++)
            {
                // Shifts each point so farLeftTop maps to (0,0). For example, with farLeftTop at
                // (-4, 2), the point (6, 1) becomes (10, -1). farRightTop is then the shifted
                // point with the largest x whose y lies between ignorePointsBetween.x and
                // ignorePointsBetween.y.
                newPoints[i] -= farLeftTop;
                if (newPoints[i].x > farRightTop.x && newPoints[i].y >= colliderToGradientMesh.ignorePointsBetween.x && newPoints[i].y <= colliderToGradientMesh.ignorePointsBetween.y)
                {
                    farRightTop = newPoints[i];
                }
            }


            rightSidePoint = farRightTop;
            // If the section starts at the world origin with no rotation or scale, the outline
            // stays in place. The object moves by farLeftTop, and the collider points and the
            // children move back by the same amount. The children are shifted after the parent
            // moves, so they keep their world positions.
            transform.position = farLeftTop;
            foreach (Transform childTransform in transform)
            {
                childTransform.position -= (Vector3)farLeftTop;
            }

            groundCollider.points = newPoints;
            // Called after the new points are stored, so UpdateMesh reads the rebased outline.
            GetComponent<ColliderToMesh>().UpdateMesh();
        }
    }
}
