/*
 * Animates a pie splat. On Start the main sprite gets a random spin, grows from zero to its
 * authored scale over splatTime, then fades to transparent over fadeTime, after which the object
 * destroys itself. A parallel routine slides the ice cream down and stretches the sliding splat
 * over slideTime, then hides both. SetColor tints the three sprites, and SetLayerOrderOffset
 * shifts every child renderer's sorting order so separate splats stack in separate bands.
 */
using System.Collections;
using UnityEngine;

public class PieSplat : MonoBehaviour
{
	[SerializeField] private SpriteRenderer mainSplat = null;
	[SerializeField] private SpriteRenderer slidingSplat = null;
	[SerializeField] private SpriteRenderer iceCream = null;
	[SerializeField] private float splatTime = 0;
	[SerializeField] private float fadeTime = 0;
	[SerializeField] private float slideTime = 0;
	[SerializeField] private float slideDistance = 0;
	[SerializeField] private float slideScaleAdd = 0;

	[Header("Layer Ordering")]
	[SerializeField] private int numberOfLayers;

	private void Start()
	{
		StartCoroutine(SplatRoutine());
	}

	private IEnumerator SplatRoutine()
	{
		// The routine is kept in a variable so it can be stopped before the object is destroyed.
		IEnumerator slideRoutine = SlideRoutine();
		StartCoroutine(slideRoutine);

		// Random.Range with ints gives a whole-degree spin from 0 to 359.
		mainSplat.transform.localEulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(0, 360));
		Color targetColor = mainSplat.color;
		targetColor.a = 0;

		// The authored scale is captured before it is zeroed, so it can serve as the grow target.
		Vector3 splatTargetSize = mainSplat.transform.localScale;

		mainSplat.transform.localScale = Vector2.zero;
		iTween.ScaleTo(mainSplat.gameObject, splatTargetSize, splatTime);

		yield return new WaitForSeconds(splatTime);

		iTween.ColorTo(mainSplat.gameObject, targetColor, fadeTime);

		yield return new WaitForSeconds(fadeTime);

		// Stops the slide if slideTime outlasts splatTime plus fadeTime.
		StopCoroutine(slideRoutine);

		Destroy(this.gameObject);
	}

	private IEnumerator SlideRoutine()
	{
		iTween.MoveBy(iceCream.gameObject, iTween.Hash(
		   "amount", new Vector3(0, -slideDistance, 0),
		   "time", slideTime,
		   "easetype", iTween.EaseType.easeInExpo
		));

		iTween.ScaleAdd(slidingSplat.gameObject, iTween.Hash(
		   "amount", new Vector3(0, slideScaleAdd, 0),
		   "time", slideTime,
		   "easetype", iTween.EaseType.easeInExpo
		));

		yield return new WaitForSeconds(slideTime);

		iceCream.gameObject.SetActive(false);
		slidingSplat.gameObject.SetActive(false);
	}

	public void SetColor(Color color)
	{
		mainSplat.color = color;
		slidingSplat.color = color;
		iceCream.color = color;
	}

	public void SetLayerOrderOffset(int offset)
	{
		SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>();
		foreach (SpriteRenderer renderer in renderers)
		{
			// The stride is numberOfLayers + 1; with numberOfLayers 3 and offset -2, every child
			// order drops by 8, so splats stay in separate bands while each uses at most that many
			// consecutive orders.
			renderer.sortingOrder += (offset * (numberOfLayers + 1));
		}
	}
}
