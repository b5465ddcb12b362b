/*
 * Shows the player's level and experience as a bar that slides by tweening the inner bar's pivot X
 * to one minus the normalized experience. Start subscribes to the PlayerLevelController level-up
 * and experience events and sets the starting state. Both handlers first show the PlayerLevelPanel
 * if this object is inactive. A level-up waits, resets the bar, punches the label, then replays
 * the progress tween.
 */
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;

public class ExperienceBar : MonoBehaviour {
  [SerializeField] private TMP_Text levelNumber_TMP;
  [SerializeField] private RectTransform innerBar;

  private void Start() {
    Singleton<PlayerLevelController>.Instance.OnPlayerLevelUp += OnLevelUp;
    Singleton<PlayerLevelController>.Instance.OnPlayerExperience += AddProgress;

    levelNumber_TMP.text = Singleton<PlayerLevelController>.Instance.CurrentLevel.ToString();
    // Pivot 1 is the zero-experience position; for example, normalized 0.25 gives pivot 0.75. The
    // clamp keeps values outside 0 to 1 in range.
    innerBar.DOPivotX(Mathf.Clamp(1 - Singleton<PlayerLevelController>.Instance.NormalizedExperience,0,1), 1.5f);
  }

  private void AddProgress() {
    if (!this.gameObject.activeSelf) {
      Singleton<PanelManager>.Instance.GetPanel<PlayerLevelPanel>().Show();
    }

    Tween progressTween = innerBar.DOPivotX(Mathf.Clamp(1 - Singleton<PlayerLevelController>.Instance.NormalizedExperience,0,1), 1.5f);

    // The panel closes itself only when the last played scene orders before MyCollection.
    // Otherwise it stays open.
    if (Singleton<MasterController>.Instance.LastPlayedScene < Scenes.MyCollection) {
      progressTween.OnComplete(OnAddedProgress);
    }

    progressTween.Play();
  }

  private void OnAddedProgress() {
    StartCoroutine(CloseAfter(3.0f));
  }

  private IEnumerator CloseAfter(float seconds) {
    yield return new WaitForSeconds(seconds);
    Singleton<PanelManager>.Instance.GetPanel<PlayerLevelPanel>().Close();
  }

  private void OnLevelUp() {
    if (!this.gameObject.activeSelf) {
      Singleton<PanelManager>.Instance.GetPanel<PlayerLevelPanel>().Show();
    }

    StartCoroutine(OnLevelUpIE());
  }

  private IEnumerator OnLevelUpIE() {
    yield return new WaitForSeconds(1.25f);
    // Resets the bar to the zero position before the new level's progress is tweened in.
    innerBar.DOPivotX(1, 1.0f);
    levelNumber_TMP.rectTransform.DOPunchScale(new Vector3(2, 2, 2), 0.5f, 5, 1.0f);
    levelNumber_TMP.text = Singleton<PlayerLevelController>.Instance.CurrentLevel.ToString();
    yield return new WaitForSeconds(1.0f);
    AddProgress();
  }
}
