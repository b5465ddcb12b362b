using UnityEngine;

/// <summary>
/// Returns a parallax offset that depends on where the master sits between two bounds, scaled by
/// maxParrallax and inversely by depth.
/// </summary>
public class ParrallaxMaster : MonoBehaviour
{
	[SerializeField] private Vector2 topLeftBounds;
	[SerializeField] private Vector2 bottomRightBounds;
	[SerializeField] private Vector2 maxParrallax;
	[SerializeField] private float distanceMultiplier;

	public Vector3 GetParrallaxOffset (float zDepth)
	{
		float xNormalized = (transform.position.x - this.topLeftBounds.x) / (this.bottomRightBounds.x - this.topLeftBounds.x);
		float yNormalized = (transform.position.y - this.topLeftBounds.y) / (this.bottomRightBounds.y - this.topLeftBounds.y);
		// Halfway across (0.5), with maxParrallax.x 10, distanceMultiplier 2 and zDepth 4, x is
		// 0.5·10·0.5 = 2.5, so deeper layers move less. Positions outside the bounds are not
		// clamped.
		Vector3 offset = new Vector3(xNormalized * this.maxParrallax.x * (this.distanceMultiplier * (1 / zDepth)), yNormalized * this.maxParrallax.y * (this.distanceMultiplier * (1 / zDepth)), 0);
		return offset;
	}
}
