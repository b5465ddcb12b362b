/*
 * Moves this object after a target each frame, shifted by a fixed offset. With stepSpeed -1 it
 * jumps straight to the target; otherwise it moves at most stepSpeed units per second. snapX and
 * snapY set those axes to the target at once. By default it keeps its own z; with swapYWithZ set
 * it follows the target's z, and snapY snaps z as well.
 */
using UnityEngine;

public class FollowObject : MonoBehaviour {
	[SerializeField]
	public Transform followObject;

	[SerializeField]
	public Vector3 offset = new Vector3(0, 0, 0);

	[SerializeField]
	protected float stepSpeed = -1f;

	public bool snapX;
	public bool snapY;

	public bool swapYWithZ;

	public FollowObject() {

	}

	// Use this for initialization
	void Start() {

	}

	// Update is called once per frame
	void Update() {
		if (followObject == null) {
			return;
		}



		if (!swapYWithZ) {
			Vector3 followPosition = offset + new Vector3(followObject.position.x, followObject.position.y, transform.position.z);
			// -1 marks instant following. At stepSpeed 5 and 60 fps, the object moves about 0.083
			// units per frame.
			if (stepSpeed == -1) {
				transform.position = followPosition;
				return;
			}
			transform.position = Vector3.MoveTowards(transform.position, followPosition, stepSpeed * Time.deltaTime);

			if (snapX || snapY) {
				transform.position = new Vector3((snapX) ? followPosition.x : transform.position.x,
				(snapY) ? followPosition.y : transform.position.y, transform.position.z);
			}
		} else {
			Vector3 followPosition = offset + new Vector3(followObject.position.x, followObject.position.y, followObject.position.z);
			if (stepSpeed == -1) {
				transform.position = followPosition;
				return;
			}
			transform.position = Vector3.MoveTowards(transform.position, followPosition, stepSpeed * Time.deltaTime);

			if (snapX || snapY) {
				transform.position = new Vector3((snapX) ? followPosition.x : transform.position.x,
				(snapY) ? followPosition.y : transform.position.y, (snapY) ? followPosition.z : transform.position.z);
			}
		}
	}
}
