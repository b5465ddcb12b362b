/*
 * Moves this object halfway each frame toward a point offset from the target by distanceFromTarget
 * on x and height on y, with z set to distanceFromTarget itself rather than to an offset.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	[SerializeField] private Transform followTarget; 
	[SerializeField] private float distanceFromTarget = 5f;
	[SerializeField] private float height = 5f;

	// Update is called once per frame
	void Update()
	{

		if (followTarget == null)
		{
			return;
		}

		this.FollowTarget();
	}


	private void FollowTarget()
	{
		Vector3 myPos = this.transform.position;

		myPos.x = followTarget.position.x + distanceFromTarget;
		myPos.y = followTarget.position.y + height;
		myPos.z = distanceFromTarget;

		// The fixed 0.5 factor closes half the remaining gap per frame, so the follow speed
		// depends on frame rate.
		transform.position = Vector3.Lerp(transform.position, myPos, 0.5f);
	}
}
