/*
 * Turns a mouse drag into a golf shot for the GolfBall on the same GameObject. Update handles
 * input only while MiniGolfController reports the game running and the ball is not moving. A press
 * starts a drag unless the pointer is over UI. Holding casts the cursor onto the Ground layer to
 * set direction and power, and updates the aim line, power bar and facing. Release fires the last
 * aimed values, resets the UI and reports the hit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Callarix.MiniGolf {
	public class Controls : MonoBehaviour {
		private GolfBall ball;

		private Camera mainCamera;

		private PowerBar powerBar;

		[SerializeField]
		private float powerMultiplier = 4;

		private float power;
		private float angle;
		private Vector3 direction;

		[SerializeField]
		private LineRaycaster raycaster;
		private bool isDragging = false;

		private void Awake() {
			mainCamera = Camera.main;
			ball = GetComponent<GolfBall>();
			powerBar = FindObjectOfType<PowerBar>();
		}

		// Start is called before the first frame update
		private void Start() {

		}

		// Update is called once per frame
		private void Update() {
			if(!MiniGolfController.Instance.IsGameRunning || ball.IsMoving) return;
			MouseControls();
		}

		private void MouseControls() {
			// Press down, start drag
			if (Input.GetMouseButtonDown(0)) {
				PointerEventData pointerData = new PointerEventData(EventSystem.current) {
					position = new Vector2(Input.mousePosition.x, Input.mousePosition.y)
				};

				List<RaycastResult> results = new List<RaycastResult>();
				EventSystem.current.RaycastAll(pointerData, results);
				// Any UI hit under the pointer cancels the press, so the drag flag stays false and
				// the later hold and release branches return early.
				if(results.Count > 0) return;

				isDragging = true;
				// The ball's front collider stays off for the whole drag and is turned back on at
				// release.
				ball.FrontCollider.enabled = false;
			} else if (Input.GetMouseButtonUp(0)) {
				if (!isDragging) return;
				isDragging = false;
				ball.FrontCollider.enabled = true;

				// Power is the drag distance clamped to 0–1 and then scaled. A 0.8-unit drag with
				// multiplier 4 gives a velocity change of 3.2, and any drag of 1 unit or more
				// gives 4.
				ball.ApplyForce(Mathf.Clamp(power, 0, 1) * powerMultiplier, direction.normalized);
				powerBar.Power(0);

				GetComponentInChildren<Animator>().SetTrigger("Released");
				raycaster.ClearLine();
				MiniGolfController.Instance.HitBall();
			} else if (Input.GetMouseButton(0)) {
				if (!isDragging) return;
				Ray ray = mainCamera.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray, out RaycastHit hit, 100, 1 << LayerMask.NameToLayer("Ground"))) {
					// The vector runs from the cursor to the ball, so pulling back sends the ball
					// the other way. Zeroing y keeps the shot flat.
					direction = transform.position - hit.point;
					direction = new Vector3(direction.x, 0, direction.z);
					power = Vector3.Distance(transform.position, hit.point);

					raycaster.DrawLine(power, direction);

					Vector3 dirNormal = (transform.position - hit.point).normalized;
					// If the cursor lies on the ball's -x side, dirNormal is (1,0,0), Atan2 gives
					// 0, and the angle is 180.
					angle = Mathf.Atan2(dirNormal.z, dirNormal.x) * Mathf.Rad2Deg + 180;

					powerBar.Angle(angle);
					transform.localRotation = Quaternion.Euler(0, -angle - 90, 0);
					powerBar.Power(Mathf.Clamp(power, 0, 1));
				}

				// Power here is the raw, unclamped distance, so any drag beyond 0.7 selects the
				// max-power animation.
				if(power < 0.3f) GetComponentInChildren<Animator>().SetTrigger("StartPowerUp");
				else if(power > 0.3f && power < 0.7f) GetComponentInChildren<Animator>().SetTrigger("MedPower");
				else if(power > 0.7) GetComponentInChildren<Animator>().SetTrigger("MaxPower");
			}
		}
	}
}
