/*
 * Extends the store-click state to follow a game from entry to exit, and completes on exit once
 * the game has reported completion. Inside the configured game it unlocks the UI on entry and
 * records completion. It can also make the end-game refresh button unusable while the end-game
 * panel is open. A return to the street before completion moves the hub back to the last played
 * game and locks everything except its store.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TutorialStateWaitForGameCompleted", menuName = "Callarix/TutorialState/WaitForGameCompleted", order = 1)]
public class TutorialStateWaitForGameCompleted : TutorialStateWaitForStoreClickOnStreet {

    [SerializeField]
    private bool disableButton;

    /// <summary>
    /// Set in Initialise. DisableButton uses betterButton when the button has one and otherwise
    /// toggles this GameObject.
    /// </summary>
    private GameObject button;
    private BetterButton betterButton;

    /// <summary>
    /// Reset to false in Initialise and set only by the game-complete trigger. Exiting the game
    /// before that leaves the state running.
    /// </summary>
    private bool gameComplete;

    protected override void RunState(TutorialManager.TutorialStateTriggers trigger) {

        // The game triggers are handled only while the configured game is current; the street
        // return below is checked in any scene.
        if (MasterController.Instance.currentGame == game) {
            switch (trigger) {
                case TutorialManager.TutorialStateTriggers.OnGameEntered:
                    MasterController.Instance.UnlockUI();
                    break;
                case TutorialManager.TutorialStateTriggers.OnGameComplete:
                    gameComplete = true;
                    break;

                case TutorialManager.TutorialStateTriggers.OnGameExited:
                    if (gameComplete) {
                        MasterController.Instance.UnlockUI();
                        Complete();
                    }
                    break;
                case TutorialManager.TutorialStateTriggers.OnEndGamePanelOpened:
                    if (disableButton) {
                        DisableButton(disableButton && true);
                    }
                    break;
                case TutorialManager.TutorialStateTriggers.OnEndGamePanelClosed:
                    if (disableButton) {
                        DisableButton(false);
                    }
                    break;
            }
        }

        switch (trigger) {
            case TutorialManager.TutorialStateTriggers.OnReturnToStreet:
                // Once the game is complete, returning to the street does nothing here, because
                // completion comes from the exit trigger.
                if (!gameComplete) {
                    if (MoveToStreetLocation()) {
                        LockAllButStore();
                    }
                }
                break;
        }
    }

    public override void Initialise() {
        base.Initialise();
        button = GetButton();
        betterButton = button.GetComponent<BetterButton>();
        gameComplete = false;
    }

    protected virtual GameObject GetButton() {
        return PanelManager.Instance.GetPanel<EndGamePanel>().GetRefreshButton();
    }

    /// <summary>
    /// Uses the BetterButton's interactable flag when it is present, so the button stays visible. A
    /// button without one is hidden instead.
    /// </summary>
    protected virtual void DisableButton(bool disable) {
        if (betterButton != null) {
            betterButton.Interactable = !disable;
        } else {
            button.SetActive(!disable);
        }
    }

    protected bool MoveToStreetLocation() {
        // Without a hub controller this returns false.
        if (Callarix.Hub.HubController.Instance == null && !StoreSettingsController.IsStreet(MasterController.Instance.currentGame)) {
            Debug.Log("");
            return false;
        }

        // The caller locks the UI around the store only when this move reports success, because
        // LockAllButStore also relies on the hub controller.
        return Callarix.Hub.HubController.Instance != null && Callarix.Hub.HubController.Instance.MoveToLastPlayedGame(true);
    }
}
