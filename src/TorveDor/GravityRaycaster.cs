/*
 * Draws a predicted bouncing trajectory. DrawLineGravity clears old lines and calls
 * GetNextLineSegment, which samples a parabola from this object's position. On overlapping a
 * masked collider, it reflects the path off the surface normal, scales the speed and recurses from
 * the hit point, storing each segment as its own point list. A LineRenderer per list is created on
 * demand, and the segment nearest the player is trimmed by a deadzone.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TorveDor
{
    public class GravityRaycaster : MonoBehaviour
    {
        private struct SubLine
        {
            public List<Vector2> points;
            public Vector2 reflectedVelocity;
        }

        private float maxDistance;

        [SerializeField]
        private Material lineMaterial;

        [SerializeField]
        private float lineWidth;

        /// <summary>
        /// Time added per sample. Start replaces the inspector value with Time.fixedDeltaTime.
        /// </summary>
        [SerializeField]
        private float x_step;

        /// <summary>
        /// World distance near the player whose points are dropped, converted to a point count by
        /// dividing by sampleSpacing.
        /// </summary>
        [SerializeField]
        private float playerDeadzone;

        /// <summary>
        /// Minimum distance between stored points; closer samples are still tested for collisions
        /// but not drawn.
        /// </summary>
        [SerializeField]
        private float sampleSpacing = 0.5f;

        private Vector2 lastTakenPoint;
        private List<LineRenderer> renderers;

        private float radius;
        private List<List<Vector3>> point_lists;
        /// <summary>
        /// Number of segment calls in the current draw; it limits recursion.
        /// </summary>
        private int depth;
        /// <summary>
        /// Bounce points, drawn as spheres of the player's radius by OnDrawGizmos.
        /// </summary>
        private List<Vector3> pointsToDraw;

        private void Start()
        {
            pointsToDraw = new List<Vector3>();
            radius = GetComponentInParent<Player>().Radius;
            renderers = new List<LineRenderer>();
            point_lists = new List<List<Vector3>>();
            x_step = Time.fixedDeltaTime;
        }

        public void ClearLine()
        {
            foreach (LineRenderer renderer in renderers)
            {
                // Renderers are emptied rather than destroyed, so they are reused; the list only
                // grows.
                renderer.numPositions = 0;
            }

            point_lists.Clear();
            pointsToDraw.Clear();
        }

        private void AddRenderer()
        {
            GameObject obj = new GameObject();
            obj.transform.parent = transform;
            LineRenderer renderer = obj.AddComponent<LineRenderer>();
            renderer.startWidth = lineWidth;
            renderer.transform.localPosition = Vector3.zero;
            renderer.endWidth = lineWidth;
            renderer.material = lineMaterial;
            renderer.textureMode = LineTextureMode.Tile;
            renderers.Add(renderer);

            Debug.Log("Num renderers: " + renderers.Count);
        }

        public void DrawLineGravity(float remaining_distance, Vector2 vel, float player_radius, float gravity, float vel_scalar, float theta, LayerMask mask)
        {
            depth = 0;
            ClearLine();
            Vector2 orig = transform.position;

            // Passes the speed as vel.magnitude and the horizontal velocity as vel.x; the launch
            // angle comes in as theta.
            GetNextLineSegment(transform.position, vel.magnitude, vel.x, remaining_distance, player_radius, gravity, vel_scalar, theta, mask, null);

            if (renderers.Count < point_lists.Count)
            {
                int missing = point_lists.Count - renderers.Count;
                for (int i = 0; i < missing; i++)
                    AddRenderer();
            }

            // Each call appends its list only after its recursive child returns, so the last list
            // is the first segment, the one starting at the player. A deadzone of 1 with spacing
            // 0.5, for example, drops 2 points, clamped to the list length.
            int transitionToToss = Mathf.Clamp(Mathf.RoundToInt(playerDeadzone / sampleSpacing), 0, point_lists[point_lists.Count - 1].Count);

            point_lists[point_lists.Count - 1] = point_lists[point_lists.Count - 1].GetRange(transitionToToss, point_lists[point_lists.Count - 1].Count - transitionToToss);

            // Renderers beyond the current list count keep the zero positions set by ClearLine.
            for (int i = 0; i < point_lists.Count; i++)
            {
                if (i < renderers.Count)
                {
                    renderers[i].numPositions = point_lists[i].Count;
                    renderers[i].SetPositions(point_lists[i].ToArray());
                }
            }
        }

        private float CalcY(float x, float gravity, float theta, float velocity)
        {
            // Projectile height at horizontal offset x: x·tanθ plus g·x²/(2v²cos²θ). The sign is
            // positive, so a negative gravity bends the path down; θ=0, v=10, g=-10 and x=2 give
            // -0.2.
            return ((gravity * (1 / Mathf.Pow(Mathf.Cos(theta), 2))) / (2f * Mathf.Pow(velocity, 2))) * Mathf.Pow(x, 2) + x * Mathf.Tan(theta);
        }

        public void GetNextLineSegment(Vector2 point, float velocity, float x_start, float remainingDistance, float player_radius, float gravity, float velocity_scalar, float theta, LayerMask mask, Collider2D lastCol)
        {
            bool subline = false;

            depth++;
            List<Vector3> point_list = new List<Vector3>();
            point_list.Add(point);

            lastTakenPoint = point;

            float x = point.x;
            float distance = remainingDistance;
            Vector2 lastPoint = point;

            float timeStep = 0;

            // Caps sampling at 10000 steps if the distance never runs out.
            int maxIter = 10000, i = 0, maxSample = 0;
            while (distance > 0 && i < maxIter)
            {
                i++;

                // Offset from the segment start is horizontal velocity times elapsed time.
                x = x_start * timeStep;
                float yf = CalcY(x, gravity, theta, velocity);

                // Measures the straight chord from the segment start, not the arc length; with 10
                // remaining and an offset of (3,4), 5 is left.
                distance = remainingDistance - new Vector2(x, yf).magnitude;

                timeStep += x_step;

                Vector2 newpoint = new Vector2(point.x + x, point.y + yf);

                Vector3 direction = (newpoint - lastPoint).normalized;

                if (Vector2.Distance(newpoint, lastTakenPoint) > sampleSpacing)
                {
                    point_list.Add(newpoint);
                    lastTakenPoint = newpoint;
                }

                Collider2D col;
                // Tests a circle of the player's radius, so the predicted path collides as the
                // player's body would.
                if((col = Physics2D.OverlapCircle(newpoint, radius, mask)) != null)
                {
                    if(col.tag == "Finish")
                    {
                        break;
                    }
                    else if(col != lastCol)
                    {
                        // Looks 3 units along the motion for a surface normal. If that misses, it
                        // casts straight up or down toward the collider's center side, and stops
                        // if that misses too.
                        RaycastHit2D hit = Physics2D.Raycast(newpoint, (newpoint - lastPoint).normalized, 3, mask);
                        if(hit.collider == null)
                        {
                            Vector2 pull = Vector2.zero;
                            pull = new Vector2(0, col.transform.position.y > newpoint.y ? 1 : -1);
                            hit = Physics2D.Raycast(newpoint, (pull).normalized, 3, mask);
                            if (hit.collider == null)
                            {
                                break;
                            }
                        }

                        // Unit reflected direction times speed times velocity_scalar; with speed
                        // 10 and scalar 0.5, the new speed is 5.
                        Vector2 newDir = Vector2.Reflect(direction, hit.normal.normalized) * velocity * velocity_scalar;

                        point_list.Add(newpoint);

                        // Angle from the +x axis in radians, signed by the y direction; (3,-4)
                        // gives about -0.93.
                        float nextTheta = Mathf.Acos(newDir.x / newDir.magnitude) * (newDir.y < 0 ? -1 : 1);

                        // Each call recurses at most once, and depth is checked before recursing,
                        // so one draw yields at most 5 segments. Slow bounces at or under 0.9 end
                        // the path.
                        if (newDir.magnitude > 0.9f && depth <= 4)
                        {
                            pointsToDraw.Add(newpoint);
                            subline = true;
                            GetNextLineSegment(newpoint, newDir.magnitude, newDir.x, distance, player_radius, gravity, velocity_scalar, nextTheta, mask, col);                     
                        }

                        // Sampling of this segment stops at the bounce; any continuation belongs
                        // to the recursive segment.
                        break;
                    }
                }

                // Remembers this step's overlap so a collider still touched on the next step is
                // not bounced off twice.
                lastCol = col;
                lastPoint = newpoint;
            }

            point_lists.Add(point_list);
            if(!subline)
                Debug.Log("Stopped with dist: " + distance);
        }

        private void OnDrawGizmos()
        {
            // Gizmos are drawn only in play mode, since pointsToDraw is filled only at runtime.
            if (!Application.isPlaying)
                return;
            foreach (Vector3 p in pointsToDraw)
            {
                Gizmos.DrawSphere(p, radius);
            }
        }
    }
}
