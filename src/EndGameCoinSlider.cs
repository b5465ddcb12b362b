/*
 * Moves a slider image's horizontal anchors to show a coin count from 0 to 10 as a fraction of the
 * bar.
 */
using UnityEngine;

public class EndGameCoinSlider : MonoBehaviour
{
	[SerializeField]
	private RectTransform sliderImage;

	private float minPercent;

	private int minCount;

	private float currentPercent = 0.5f;

	private float maxPercent = 1f;

	private int currentCount = 5;

	private int maxCount = 10;

	[SerializeField]
	private float offset = 1f;

	private void SetValue(float percent)
	{
		currentPercent = Mathf.Clamp(Mathf.Abs(percent), minPercent, maxPercent);
		sliderImage.anchorMin = new Vector2(currentPercent, sliderImage.anchorMin.y);
		sliderImage.anchorMax = new Vector2(currentPercent, sliderImage.anchorMax.y);
	}

	public void SetValue(int count)
	{
		currentCount = Mathf.Clamp(Mathf.Abs(count), minCount, maxCount);
		float shifted = currentCount;
		// Nonzero counts are shifted by offset: with offset 1, four coins give (4+1)/11, about
		// 0.45, ten coins give 1, and 0 stays at 0.
		float range = maxCount + offset;
		if (shifted > 0f)
		{
			shifted += offset;
		}
		SetValue(shifted / range);
	}
}
