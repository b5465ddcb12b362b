/*
 * Reshapes a polygon collider every frame into a quad spanning the top and lowest visible
 * pancakes, 1.25 units to each side. Points 0 and 1 are the right edge at top and bottom, and 2
 * and 3 the left edge, so the outline goes around without crossing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Callarix.PamCake
{
	public class PancakeStackCollider : MonoBehaviour
	{
		private BoxCollider2D boxCollider;
		private PolygonCollider2D polyCollider;
		private float pancakeWidth = 1.25f;

		// Unity methods
		void Start()
		{
			boxCollider = GetComponent<BoxCollider2D>();
			polyCollider = GetComponent<PolygonCollider2D>();
			// Four points are allocated up front so the coroutine can set indices 0 to 3.
			polyCollider.points = new Vector2[4];
		}

		void Update()
        {
			StartCoroutine(UpdateCollider());
        }
		private IEnumerator UpdateCollider()
		{
			// Waiting for the end of the frame makes the positions reflect this frame's movement.
			yield return new WaitForEndOfFrame();

			var topPancakePos = PamCakeController.Instance.GetTopPancakePosition();
			var bottomPancakePos = PamCakeController.Instance.GetBottomPancakePosition();
			var points = polyCollider.points;
			points[0] = topPancakePos - new Vector3(-pancakeWidth, 0f);
			points[3] = topPancakePos - new Vector3(pancakeWidth, 0f);

			points[1] = bottomPancakePos - new Vector3(-pancakeWidth, 0f);
			points[2] = bottomPancakePos - new Vector3(pancakeWidth, 0f);

			polyCollider.points = points;
		}
	}
}
