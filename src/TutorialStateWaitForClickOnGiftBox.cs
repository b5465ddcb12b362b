/*
 * Guides the player to open a ready gift box and completes when the gift box closes. If no gift is
 * ready on the first trigger, it completes at once. Otherwise it shows the gift button, displays
 * messages and then locks the UI around it. Opening the gift sets showAds on the tutorial manager,
 * stops the pulse, hides the hand and unlocks the UI.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TutorialStateWaitForClickOnGiftBox", menuName = "Callarix/TutorialState/WaitForClickOnGiftBox", order = 1)]
public class TutorialStateWaitForClickOnGiftBox : TutorialStateLockforUIInteraction {
    protected override void RunState(TutorialManager.TutorialStateTriggers trigger) {
        switch (trigger) {
        case TutorialManager.TutorialStateTriggers.None:
            if (RunOnce()) {
                return;
            }

            // With no gift ready, the state completes without messages, so the tutorial does not
            // wait on a gift that cannot be opened.
            if (!GiftController.Instance.IsGiftReady()) {
                Complete();
                return;
            }

            GiftController.Instance.ShowGiftButton();
            DisplayMessages(messageTerms, LockAllButThisButton);
            IncrementCounter(trigger);
            break;
        case TutorialManager.TutorialStateTriggers.OnGiftBoxOpened:
            // The UI unlock here lets the player use the opened gift before the close trigger
            // completes the state.
            TutorialManager.Instance.showAds = true;
            button.GetComponent<BetterButton>().Pulsing = false;
            TutorialManager.Instance.GetTutorialHandHub.Hide();
            LockUI(false);
            break;
        case TutorialManager.TutorialStateTriggers.OnGiftBoxClosed:
            Complete();
            break;
        }
    }
    /// <summary>
    /// Pulses the button, locks the UI to it alone and places the hand at its position; panning
    /// follows disablePanning.
    /// </summary>
    protected void LockAllButGiftBox() {
        button.GetComponent<BetterButton>().Pulsing = true;
        DisableCameraPanning(disablePanning);

        MasterController.Instance.LockUI(button);
        TutorialManager.Instance.GetTutorialHandHub.Show(button.transform.position);
    }

    protected override GameObject GetButton() {
        return GiftController.Instance.GiftButton.gameObject;
    }
}
