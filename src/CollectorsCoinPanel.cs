/*
 * Shows a panel announcing a collectors-coin count for one coin tier, then hides itself once the
 * counter has had time to animate. ShowCoins stores the starting value and the tier and points the
 * observer text at the matching currency before calling Show, so OnShow can read them when it
 * runs.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class CollectorsCoinPanel : Panel
{
	[SerializeField]
	private TextMeshProUGUI coinText;
	[SerializeField]
	private GameObject Bronze;
	[SerializeField]
	private GameObject Silver;
	[SerializeField]
	private GameObject Gold;
	[SerializeField]
	private ObserverText observer;
	private int startingCoins;
	private int targetCoins;
	private CollectorsCoinType type;

	public void ShowCoins(int startingCoins, int targetCoins, CollectorsCoinType type)
	{
		this.startingCoins = startingCoins;
		this.targetCoins = targetCoins;
		this.type = type;
		// For example, the Silver tier gives the binding {PlayerCurrency.CollectorsCoinsSilver}.
		observer.FormatString = "{PlayerCurrency.CollectorsCoins" + type.ToString() + "}";
		Show();
	}

	protected override void OnShow ()
	{
		base.OnShow ();
		coinText.text = startingCoins.ToString ();
		// All three icons are switched off first so that only the requested tier is visible; a
		// tier not listed below shows no icon.
		Bronze.SetActive (false);
		Silver.SetActive (false);
		Gold.SetActive (false);
		switch(type)
		{
		case CollectorsCoinType.Bronze:
			Bronze.SetActive (true);
			break;
		case CollectorsCoinType.Silver:
			Silver.SetActive (true);
			break;
		case CollectorsCoinType.Gold:
			Gold.SetActive (true);
			break;
		default:
			break;
		}
		StartCoroutine (HideAfterCount());
	}

	IEnumerator HideAfterCount()
	{
		// Waits for the observer's tween duration plus one second, so the panel stays up briefly
		// after the count finishes.
		yield return new WaitForSeconds (observer.TweenTime+1f);
		Hide (true);
	}
}
