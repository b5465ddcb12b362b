/*
 * Each frame, moves this object along the spline so that one pass takes duration seconds. Progress
 * stays within 0 to 1 according to mode: Once stops at the end, Loop wraps to the start, and any
 * other mode bounces back and forth using goingForward.
 */
using UnityEngine;

public class SplineWalker : MonoBehaviour {

	public BezierCurve spline;

	public float duration;

    public bool lookForward;

    public SplineWalkerMode mode;

    private float progress;

    private bool goingForward = true;
	
    private void Update () {
        if (goingForward)
        {
            progress += Time.deltaTime / duration;
            if (progress > 1f)
            {
                if (mode == SplineWalkerMode.Once)
                {
                    progress = 1f;
                }
                else if (mode == SplineWalkerMode.Loop)
                {
                    // Keeps the overshoot, so 1.03 wraps to 0.03 and no time is lost.
                    progress -= 1f;
                }
                else
                {
                    // Reflects the overshoot, so 1.1 becomes 0.9 and the walk reverses.
                    progress = 2f - progress;
                    goingForward = false;
                }
            }
        }
        else
        {
            progress -= Time.deltaTime / duration;
            if (progress < 0f)
            {
                // Mirrors the undershoot, so -0.05 becomes 0.05, and heads forward again.
                progress = -progress;
                goingForward = true;
            }
        }
        Vector3 vec = spline.GetPoint(progress);
        transform.localPosition = vec;
        if (lookForward)
        {
            transform.LookAt(vec + spline.GetDirection(progress));
        }
	}
}
