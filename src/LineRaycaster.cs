/*
 * Draws the predicted shot as straight segments that bounce off Ground-layer surfaces, using
 * LineRenderer children that are created on demand and reused. DrawLine clears them and casts
 * along the aim, mirroring the direction at each hit and subtracting the distance travelled. It
 * stops when the length budget runs out, nothing is hit, or the Hole is reached, and a final
 * segment covers what is left. Start must run first because it creates the renderer list.
 */
using System.Collections.Generic;
using UnityEngine;

public class LineRaycaster : MonoBehaviour {
	[SerializeField]
	private float maxDistance;

	[SerializeField]
	private Material lineMaterial;

	[SerializeField]
	private float lineWidth;

	private List<LineRenderer> renderers;
	private float radius;

	private void Start() {
		radius = GetComponentInParent<Callarix.MiniGolf.GolfBall>().Radius;

		renderers = new List<LineRenderer>();
	}

	public void ClearLine() {
		foreach(LineRenderer r in renderers) {
			r.numPositions = 0;
		}
	}

	private void AddRenderer() {
		GameObject newRenderer = new GameObject();
		newRenderer.transform.SetParent(transform);
		LineRenderer renderer = newRenderer.AddComponent<LineRenderer>();
		renderer.startWidth = lineWidth;
		renderer.endWidth = lineWidth;
		renderer.material = lineMaterial;
		renderer.textureMode = LineTextureMode.Tile;
		renderers.Add(renderer);
		Debug.Log("Num renderers: " + renderers.Count);
	}

	public void DrawLine(float power, Vector3 inDirection) {
		ClearLine();
		RaycastHit hit;

		Vector3 direction = inDirection.normalized;
		Vector3 position = transform.position;
		// The budget is power clamped to 0–1 times maxDistance. Power 0.5 with maxDistance 10
		// gives 5 units.
		float remainingDistance = Mathf.Clamp01(power) * maxDistance;

		int renderIndex = 0;
		while (remainingDistance > 0 && Physics.Raycast(position, direction, out hit, remainingDistance, LayerMask.GetMask("Ground"))) {
			if (hit.transform.name == "Hole") {
				// Hitting the hole makes the final segment end exactly at the hit point.
				remainingDistance = Vector3.Distance(position, hit.point);
				break;
			}

			if (renderIndex >= renderers.Count) {
				Debug.Log("Adding renderer...");
				AddRenderer();
			}

			renderers[renderIndex].numPositions = 2;
			renderers[renderIndex].SetPositions(new Vector3[] { position, hit.point });
			renderIndex += 1;

			remainingDistance -= Vector3.Distance(position, hit.point);
			// With a budget of 5 and a wall at 2, 3 units remain. The clamp keeps the value
			// between 0 and the starting budget.
			remainingDistance = Mathf.Clamp(remainingDistance, 0, Mathf.Clamp01(power) * maxDistance);

			Debug.DrawLine(hit.point, hit.point + hit.normal, Color.red, Time.deltaTime);

			direction = Vector3.Reflect(direction.normalized, hit.normal.normalized);

			Debug.DrawLine(hit.point, hit.point + direction.normalized, Color.yellow, Time.deltaTime);

			if (direction.normalized == hit.normal.normalized) Debug.LogError("Reflected onto normal");

			position = hit.point;
		}
		// If the loop ended on a miss, this segment runs the remaining distance into open space.
		// If the budget reached 0, it has zero length.
		if(renderIndex >= renderers.Count) {
			AddRenderer();
		}
		renderers[renderIndex].numPositions = 2;
		renderers[renderIndex].SetPositions(new Vector3[] { position, position + direction * remainingDistance });
	}
}
