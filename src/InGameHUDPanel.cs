/*
 * In-game HUD for mini-games. ShowUIForGame sets it up for a scene, and ShowScore picks one of
 * four score and timer displays and remembers it as currentScoreUI. The score, fill and pulsing
 * setters forward only to that display. The panel also plays the start countdown and opens the
 * pause panel.
 */
using UnityEngine;
using Callarix;

public class InGameHUDPanel : Panel {

	[Header("In Game HUD")]
	[SerializeField]
	private GameObject pauseButton;
	[SerializeField]
	private ScoreAndTimerUI scoreAndTimer;
	[SerializeField]
	private ScoreAndTimerUI scoreAndTimerCompact;
	[SerializeField]
	private ScoreAndTimerUI scoreNoTimer;
	[SerializeField]
	private ScoreAndTimerUI timerNoScore;
	[SerializeField]
	private Animator countdownAnimator;

	[SerializeField]
	private InGameUI[] inGameUIs;

	private ScoreAndTimerUI currentScoreUI;

	public void ShowUIForGame(Scenes game) {
		scoreNoTimer.Show(false);
		scoreAndTimer.Show(false);
		countdownAnimator.gameObject.SetActive(false);

		// Only the stationery shop hides the pause button, which also makes Close do nothing
		// there.
		if (game == Scenes.StationeryShop) {
			pauseButton.gameObject.SetActive(false);
		} else {
			pauseButton.gameObject.SetActive(true);
		}
		foreach(var interfaceObject in inGameUIs) {
			interfaceObject.UpdateEnabled(game);
		}

		Show();
		gameObject.SetActive(true);
	}

	public void ShowScore(GameController.ScoreUI scoreType) {
		scoreAndTimer.Show(scoreType == GameController.ScoreUI.ScoreAndTimer);
		scoreAndTimerCompact.Show(scoreType == GameController.ScoreUI.CompactScoreAndTime);
		scoreNoTimer.Show(scoreType == GameController.ScoreUI.ScoreOnly);
		timerNoScore.Show(scoreType == GameController.ScoreUI.TimerNoScore);

		// With None, all four displays stay hidden and currentScoreUI is null, so later score,
		// fill and pulse calls do nothing and IsPulsing returns false.
		switch(scoreType) {
			case GameController.ScoreUI.ScoreAndTimer:
				currentScoreUI = scoreAndTimer;
				break;
			case GameController.ScoreUI.CompactScoreAndTime:
				currentScoreUI = scoreAndTimerCompact;
				break;
			case GameController.ScoreUI.ScoreOnly:
				currentScoreUI = scoreNoTimer;
				break;
			case GameController.ScoreUI.TimerNoScore:
				currentScoreUI = timerNoScore;
				break;
			case GameController.ScoreUI.None:
			default:
				currentScoreUI = null;
				break;
		}


	}

	public void Pause() {
		Singleton<PanelManager>.Instance.ShowPanel<PausePanel>();
	}

	public void SetScore(int score) {
		if (currentScoreUI != null) {
			currentScoreUI.SetScore(score);
		}
	}

	public void SetTimeLeft(float fill) {
		if (currentScoreUI != null) {
			currentScoreUI.SetFill(fill);
		}
	}

	public void SetIsPulsing(bool pulse) {
		if (currentScoreUI != null) {
			currentScoreUI.SetIsPulsing(pulse);
		}
	}

	public bool IsPulsing() {
		return currentScoreUI != null && currentScoreUI.IsPulsing();
	}

	public void ShowCountdown() {
		// Turning the object off and on restarts the animator before the Start trigger, so a
		// repeated countdown plays from the beginning.
		countdownAnimator.gameObject.SetActive(false);
		countdownAnimator.gameObject.SetActive(true);
		countdownAnimator.SetTrigger("Start");
	}

	/// <summary>
	/// Close only opens the pause panel, and only while the pause button is visible; it never hides
	/// this HUD.
	/// </summary>
	public override void Close() {
		if (pauseButton.activeInHierarchy) {
			Pause();
		}
	}
}
