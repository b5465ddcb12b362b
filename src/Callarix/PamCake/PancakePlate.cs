/*
 * Moves the player's plate by dragging. A touch start records the finger's world x and the plate's
 * x, and while the game runs the target becomes the plate's start x plus the finger's travel,
 * clamped to xMin and xMax. Every frame the rigidbody moves toward the target at moveSpeed, and a
 * coroutine one frame later turns the actual movement into the animator's move and look blends.
 * The trigger hands the first entering pancake to its AddToStack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Callarix.PamCake
{
	public class PancakePlate : MonoBehaviour
	{
		[SerializeField] private Animator pamCakeAnimator;
		[SerializeField] private float moveSpeed;
		[SerializeField] private float xMin;
		[SerializeField] private float xMax;

		private Rigidbody2D body;

		private float startX;
		private float touchStartX;
		private float targetX;

		private bool hasPankCake;

		private float moveBlend;
		private float lookBlend;

		private bool started;

		void Start()
        {
			body = GetComponent<Rigidbody2D>();
			targetX = 0;

			moveBlend = 0.5f;

			// -0.5 is the look value at the centre of a range symmetric around zero, so the first
			// frame shows a centred look.
			lookBlend = -0.5f;

			pamCakeAnimator.SetFloat("MoveBlend", moveBlend);
			pamCakeAnimator.SetFloat("LookBlend", lookBlend);
		}
        
		void Update()
        {
			if (PamCakeController.Instance.GameRunning && InputHelper.touchCount > 0)
			{
				if (InputHelper.GetTouch(0).phase == TouchPhase.Began)
				{
					var worldPos = Camera.main.ScreenToWorldPoint(InputHelper.GetTouch(0).position);
					touchStartX = worldPos.x;
					startX = transform.position.x;
				}

				var targetPos = Camera.main.ScreenToWorldPoint(InputHelper.GetTouch(0).position);
				// A plate at x 1 touched at 2 and dragged to 3.5 gets target 2.5, kept inside xMin
				// and xMax.
				targetX = Mathf.Clamp(startX + (targetPos.x - touchStartX), xMin, xMax);
			}

			var lastX = body.transform.position.x;
			body.MovePosition(Vector3.MoveTowards(transform.position, new Vector3(targetX, transform.position.y, transform.position.z), moveSpeed * Time.deltaTime));
			// The coroutine waits a frame so the physics move has taken effect before the position
			// is compared.
			StartCoroutine(UpdateAnim(lastX));
		}
        private IEnumerator UpdateAnim(float lastX)
		{
			yield return 0;

			var xDiff = lastX - body.transform.position.x;
			// A positive difference means the plate moved toward lower x; more than half a full
			// step blends toward 0, the opposite direction toward 1, and anything smaller eases
			// back to 0.5.
			if (xDiff >= moveSpeed * Time.deltaTime * 0.5f)
			{
				moveBlend = Mathf.Lerp(moveBlend, 0, 10f * Time.deltaTime);
			}
			else if (xDiff <= -moveSpeed * Time.deltaTime * 0.5f)
			{
				moveBlend = Mathf.Lerp(moveBlend, 1, 10f * Time.deltaTime);
			}
			else
			{
				moveBlend = Mathf.Lerp(moveBlend, 0.5f, 2f * Time.deltaTime);
			}

            pamCakeAnimator.SetFloat("MoveBlend", moveBlend);

			// The ratio runs from -1 at xMin to 0 at xMax, so the value sent to the animator goes
			// from 0 at the left edge to 1 at the right; with range -2 to 2 the centre gives 0.5.
			float lerp = (body.transform.position.x - xMax) / (xMax - xMin);
			lookBlend = Mathf.Lerp(lookBlend, lerp, 20f * Time.deltaTime);
			pamCakeAnimator.SetFloat("LookBlend", 1f - Mathf.Abs(lookBlend));
		}

		public void MovetoCenter()
		{
			targetX = 0;
		}

        void OnTriggerEnter2D(Collider2D other)
        {
			// The flag is never cleared here, so only the first collider to enter is handled.
			if (hasPankCake)
				return;

			hasPankCake = true;
			var pancake = other.GetComponent<FallingPancake>();
			if (pancake != null)
			{
				pancake.AddToStack();
			}
        }
	}
}
