/*
 * After each frame's updates, turns the object toward the main camera, optionally flipped.
 */
using UnityEngine;

public class FaceCamera : MonoBehaviour
{
	[SerializeField] private bool flipCam = false;

	public void LateUpdate()
	{
		transform.LookAt(Camera.main.transform);

		if( flipCam == true )
		{
			transform.eulerAngles += new Vector3( 180f, 0f, 180f );
		}
	}
}
