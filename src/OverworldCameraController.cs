/*
 * Pans the main camera across the ground by dragging. OnDrag raycasts the current and previous
 * pointer positions against the Background layer and turns their difference into a per-frame
 * velocity, which LateUpdate applies at a fixed height and then damps. Panning stops while the ray
 * caster reports it locked, and adding a finger zeroes the velocity so a pinch does not pan.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OverworldCameraController : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

	private Camera camera;
	[SerializeField] private float maxSpeed = 2.0f;
	[SerializeField] private float friction = 0.95f;
	private Vector3 velocity;
	private Vector3 lastVelocity;
	private Vector3 lastTouchPosition;
	private int backgroundLayerMask;

	private bool dragging;
	private int lastTouchCount = 0;

	void Awake() {
		camera = Camera.main;
		backgroundLayerMask = 1 << LayerMask.NameToLayer("Background");
	}

	void LateUpdate() {
		//don't touch camera if locked
        if (Singleton<OverworldCameraRayCaster>.Instance.IsPanningLocked)
            return;
		
		//when second finger is added (i.e. start pinch) the vel becomes 0
		int touchCount = InputHelper.touchCount;
		if (lastTouchCount < touchCount) velocity = Vector3.zero;
		lastTouchCount = touchCount;

		Vector3 cameraPos = camera.transform.position;
		Vector3 newPos = cameraPos + velocity;
		newPos.y = cameraPos.y;

		camera.transform.position = newPos;
		// The velocity is recomputed from the actual move, so it carries no vertical part.
		velocity = newPos - cameraPos;
		lastVelocity = velocity;

		// While dragging, leftover velocity drops to a fifth each frame, so the camera moves
		// mainly on fresh drag events. After release it decays by friction each frame, so 1 unit
		// becomes 0.95 and then about 0.90.
		if (dragging) {
			velocity *= 0.2f;
		} else {
			velocity *= friction;
		}

	}

	#region Event System
	public void OnBeginDrag(PointerEventData eventData) {
		dragging = true;
		lastTouchPosition = eventData.position;
	}

	public void OnDrag(PointerEventData eventData) {
		if (InputHelper.touchCount >= 2) return;
		
		Ray cameraRay = camera.ScreenPointToRay(eventData.position);

		RaycastHit backgroundHit;
		Physics.Raycast(cameraRay, out backgroundHit, 100f, backgroundLayerMask);
		Vector3 point1 = backgroundHit.point;

		Ray previousCameraRay = camera.ScreenPointToRay(lastTouchPosition);
		RaycastHit previousBackgroundHit;
		Physics.Raycast (previousCameraRay, out previousBackgroundHit, 100f, backgroundLayerMask);
		Vector3 point2 = previousBackgroundHit.point;

		// The velocity is negated so the ground follows the finger: dragging right moves the
		// camera left, at most maxSpeed units per frame.
		velocity = point1 - point2;
		velocity.y = 0;
		velocity = Vector3.ClampMagnitude(-velocity, maxSpeed);

		lastTouchPosition = eventData.position;
	}

	public void OnEndDrag(PointerEventData eventData) {
		dragging = false;
		// Restores the last full step applied before the drag damping, so the glide continues at
		// the final drag speed.
		velocity = lastVelocity;
	}

	public interface IPinchHandler {
		void OnPinchStart();
		void OnPinchEnd();
		void OnPinchZoom(float gapDelta);
	}
	#endregion
}
