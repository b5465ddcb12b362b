/*
 * Shows the starting gem count, then hides itself after the observer text's tween time plus one
 * second. For example, a 1.5 s tween hides the panel at 2.5 s. The target value is stored by
 * ShowGems but not read in this class.
 */
using System.Collections;

using UnityEngine;

using TMPro;

public class GemPanel : Panel
{
	[SerializeField]
	private TextMeshProUGUI gemText = default;
	[SerializeField]
	private ObserverText observer = default;

	private int startingGems;
	private int targetGems;

	public void ShowGems(int startingGems, int targetGems)
	{
		this.startingGems = startingGems;
		this.targetGems = targetGems;
		Show();
	}

	protected override void OnShow()
	{
		base.OnShow();
		gemText.text = startingGems.ToString();
		StartCoroutine(GemIncrementer());
	}

	IEnumerator GemIncrementer()
	{
		yield return new WaitForSeconds(observer.TweenTime + 1f);
		Hide(true);
	}
}
