/*
 * Completes once the player is outside a game, either on a return to the street or on application
 * launch. While waiting, it can make the end-game refresh button unusable when the end-game panel
 * opens. Initialise caches that button and its BetterButton for this purpose.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TutorialStateWaitForNotInGame", menuName = "Callarix/TutorialState/WaitForNotInGame", order = 1)]
public class TutorialStateWaitForNotInGame : TutorialStateBase {

    [SerializeField]
    private bool disableButton;

    /// <summary>
    /// Initialise calls GetComponent on the result of GetButton, so the end-game panel's button has
    /// to be available when the state initialises.
    /// </summary>
    private GameObject button;
    private BetterButton betterButton;

    protected override void RunState(TutorialManager.TutorialStateTriggers trigger) {
        switch (trigger) {
        case TutorialManager.TutorialStateTriggers.OnReturnToStreet:
        // A fresh launch counts as being outside a game, so the state completes then as well.
        case TutorialManager.TutorialStateTriggers.OnApplicationLaunched:
            Complete();
            break;
        case TutorialManager.TutorialStateTriggers.OnEndGamePanelOpened:
            if (disableButton) {
                DisableButton(disableButton && true);
            }
            break;
        default:
            break;
        }
    }

    public override void Initialise() {
        base.Initialise();
        button = GetButton();
        betterButton = button.GetComponent<BetterButton>();
    }

    protected virtual GameObject GetButton() {
        return PanelManager.Instance.GetPanel<EndGamePanel>().GetRefreshButton();
    }

    /// <summary>
    /// Sets the BetterButton's interactable flag when one is present; otherwise it hides or shows
    /// the whole GameObject.
    /// </summary>
    protected virtual void DisableButton(bool disable) {
        if (betterButton != null) {
            betterButton.Interactable = !disable;
        } else {
            button.SetActive(!disable);
        }
    }
}
