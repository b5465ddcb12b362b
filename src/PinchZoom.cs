using UnityEngine;
public class PinchZoom : MonoBehaviour {
	
	Vector2 point1Position;
	Vector2 point2Position;
	Vector2 point1PositionDelta;
	Vector2 point2PositionDelta;

	public float perspectiveZoomSpeed = 0.5f;        // The rate of change of the field of view in perspective mode.
	public float orthoZoomSpeed = 0.5f;			// The rate of change of the orthographic size in orthographic mode.
	public Camera camera;
	
	Rect mapBounds;

	[SerializeField] private Transform topLeft;
	[SerializeField] private Transform bottomLeft;
	[SerializeField] private Transform topRight;

	/// <summary>
	/// The map bounds use x and z from the corner markers; the height comes from bottomLeft z minus
	/// topLeft z.
	/// </summary>
	private void Start()
	{
		mapBounds = new Rect(new Vector2(topLeft.position.x, topLeft.position.z),
		                     new Vector2(topRight.position.x - topLeft.position.x, bottomLeft.position.z - topLeft.position.z));
	}

	void Update(){
		if (Input.touchCount == 2){
			Touch tZero = Input.GetTouch(0);
			Touch tOne = Input.GetTouch(1);
			
			Vector2 point1PreviousPos = tZero.position - tZero.deltaPosition;
			Vector2 point2PreviousPos = tOne.position - tOne.deltaPosition;
			
			float prevTouchDeltaMag = (point1PreviousPos - point2PreviousPos).magnitude;
			float touchDeltaMag = (tZero.position - tOne.position).magnitude;
			
			// A positive value means the fingers moved closer, which enlarges the view and so
			// zooms out.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
			
			if (camera.orthographic)
			{
				// ... change the orthographic size based on the change in distance between the touches.
				camera.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;
				
				// Make sure the orthographic size never drops below zero.
				camera.orthographicSize = Mathf.Max(camera.orthographicSize, 0.1f);
				// This clamp to 11 to 24 overrides the 0.1 floor above.
				camera.orthographicSize = Mathf.Clamp(camera.orthographicSize, 11, 24);
			}
			else
			{
				// Otherwise change the field of view based on the change in distance between the touches.
				camera.fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;
				
				// Clamp the field of view to make sure it's between 0 and 180.
				camera.fieldOfView = Mathf.Clamp(camera.fieldOfView, 0.1f, 179.9f);
			}
		}
	}

	void LateUpdate()
	{
		ConstrainCamera();
	}

	/// <summary>
	/// The camera centre is kept at least half a view width and height inside the map. The width is
	/// the half height times the aspect ratio: size 12 on a 16:9 screen gives about 21.3.
	/// </summary>
	void ConstrainCamera()
	{
		float camHeight = Camera.main.orthographicSize;
		float camWidth = camHeight * ((float)Screen.width / Screen.height);
		
		Vector3 pos = camera.transform.position;
		pos.x = Mathf.Clamp(pos.x, mapBounds.xMin + camWidth , mapBounds.xMax - camWidth);
		// The z clamp takes yMax before yMin, matching bounds built from top to bottom.
		pos.z = Mathf.Clamp(pos.z, mapBounds.yMax + camHeight, mapBounds.yMin - camHeight);
		camera.transform.position = pos;
	}
}
