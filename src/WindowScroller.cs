/*
 * Sets each window's texture offset once from its height: with min 0, max 100 and y 50 the offset
 * is 0.5 × 0.4 = 0.2. Each renderer first gets its own material copy, so the offset does not reach
 * others sharing it.
 */
using UnityEngine;

public class WindowScroller : MonoBehaviour
{
	[SerializeField] private Renderer[] windowRenderers;

	[SerializeField] private float minHeight;
	[SerializeField] private float maxHeight;

	[SerializeField] private float maxUVScroll = 0.4f;

	void Start()
	{
		var uvScroll = (transform.position.y - minHeight) / (maxHeight - minHeight) * maxUVScroll;
		foreach (var r in windowRenderers)
		{
			r.sharedMaterial = new Material(r.sharedMaterial);
			r.sharedMaterial.mainTextureOffset = new Vector2(0, uvScroll);
		}
	}
}
