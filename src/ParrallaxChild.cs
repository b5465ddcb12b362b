using UnityEngine;

/// <summary>
/// Each frame, offsets this object from its starting local position by the master's parallax for
/// its own world z.
/// </summary>
public class ParrallaxChild : MonoBehaviour
{
	private Vector3 startPos;
	private ParrallaxMaster master;

	private void Awake ()
	{
		this.startPos = transform.localPosition;
		this.master = FindObjectOfType<ParrallaxMaster>();
	}
	
	private void Update ()
	{
		transform.localPosition = this.startPos + this.master.GetParrallaxOffset(transform.position.z);
	}
}
