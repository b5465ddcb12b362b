/*
 * Guides the player to unlock a configured store on the hub street. Initialise starts the store's
 * LoopSquashObject. After the messages, the UI is locked and the hand is shown. Opening the unlock
 * panel unlocks the UI and hides the hand, and claiming the unlock sets the interaction flag.
 * Closing the panel completes the state unless interaction is required and not yet claimed, in
 * which case the hand and the lock come back.
 */
using Callarix.Hub;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TutorialStateWaitForStoreUnlockOnStreet", menuName = "Callarix/TutorialState/WaitForStoreUnlockOnStreet", order = 1)]
public class TutorialStateWaitForStoreUnlockOnStreet : TutorialStateLockforUIInteraction {

    [SerializeField]
    private Scenes store = Scenes.Donutina;

    protected override void RunState(TutorialManager.TutorialStateTriggers trigger) {
        switch (trigger) {
        case TutorialManager.TutorialStateTriggers.None:
            if (RunOnce()) {
                return;
            }
            // The lock is applied only in the message callback, so the player can read the
            // dialogue before input is restricted.
            DisplayMessages(messageTerms, () => {
                LockUI(true);
            });

            IncrementCounter(trigger);
            // The hand is shown right after DisplayMessages is called, while the lock waits for
            // its callback.
            TutorialManager.Instance.GetTutorialHandHub.Show(Vector3.zero);
            break;
        case TutorialManager.TutorialStateTriggers.OnUnlockPanelOpened:
            LockUI( false);
            TutorialManager.Instance.GetTutorialHandHub.Hide();
            break;
        case TutorialManager.TutorialStateTriggers.OnUnlockClaimed:
            interactionRequirementsMet = true;
            TutorialManager.Instance.GetTutorialHandHub.Hide();
            break;
        case TutorialManager.TutorialStateTriggers.OnUnlockPanelClosed:
            // Example: with mustInteractToComplete true, closing the panel without claiming brings
            // back the hand and the lock. After a claim, or when interaction is optional, the
            // close completes the state.
            if (mustInteractToComplete && !interactionRequirementsMet) {
                TutorialManager.Instance.GetTutorialHandHub.Show(Vector3.zero);
                LockUI(true);
            } else {
                Complete();
            }
            break;
        default:
            break;
        }
    }

    protected override void ToggleButtonPulse(bool pulse) {
        base.ToggleButtonPulse(pulse);
    }

    protected override GameObject GetButton() {
        return HubController.Instance.GetShopForGame(store).gameObject;
    }

    void OnValidate() {
        Reset();
    }

    void Reset() {
        // Editor validation replaces any value the store settings do not report as a game with
        // Scenes.Donutina.
        if (!StoreSettingsController.IsGame(store)) {
            store = Scenes.Donutina;
        }
    }

    public override void Initialise() {
        base.Initialise();
        // GetShopForGame is called without a check here, so the hub controller has to exist when
        // this state initialises.
        HubInteractableBuilding theStore = HubController.Instance.GetShopForGame(store);
        theStore.LoopSquashObject(100);
    }
}
