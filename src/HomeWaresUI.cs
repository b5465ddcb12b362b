using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using MiniJSON;
using TMPro;

/// <summary>
/// Exposes a static Instance for the scene's score/timer panel and countdown. ShowCountDown turns
/// the star off and back on and fires the countdown animator's Start trigger, and HideCountDown
/// turns the star off.
/// </summary>
public class HomeWaresUI : MonoBehaviour
{
	public static HomeWaresUI Instance;

	[SerializeField]
	ScoreAndTimerUI _scoreAndTimer;
	[SerializeField]
	private GameObject countdown;

	[SerializeField]
	private GameObject star;

	private Animator _countdownAnimator;

	public ScoreAndTimerUI ScoreAndTimer { get { return _scoreAndTimer; } }

	void Awake()
	{
		Instance = this;
		_countdownAnimator = countdown.GetComponent<Animator>();
	}

	public void ShowCountDown()
	{
		star.SetActive(false);
		star.SetActive(true);
		_countdownAnimator.SetTrigger("Start");
	}

	public void HideCountDown()
	{
		star.SetActive(false);
	}
}
