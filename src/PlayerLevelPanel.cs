/*
 * Shows the panel whenever PlayerLevelController reports experience, through a handler subscribed
 * in Start.
 */
using UnityEngine;

public class PlayerLevelPanel : Panel {
  [Header("Panel")]
  [SerializeField] private GameObject progressBar;

  private void Start() {
    Singleton<PlayerLevelController>.Instance.OnPlayerExperience += ShowBar;
  }

  public void ShowBar() {
    Show();
  }
}
