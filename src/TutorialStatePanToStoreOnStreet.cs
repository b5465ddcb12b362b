/*
 * Pans the hub camera to a configured game's store and completes when the pan finishes. The first
 * trigger and a return to the overworld both start the pan. The UI stays locked while the pan
 * runs. The pan's callback unlocks the UI, restores panning from disablePanning and completes the
 * state.
 */
using UnityEngine;
using DG.Tweening;

[CreateAssetMenuAttribute(fileName = "TutorialStatePanToStoreOnStreet", menuName = "Callarix/TutorialState/PanToStoreOnStreet", order = 1)]
public class TutorialStatePanToStoreOnStreet : TutorialStateCounter {
    [SerializeField]
    private Scenes game; 

    protected override void RunState(TutorialManager.TutorialStateTriggers trigger) {
        // An unset or non-game value stops every trigger here, so no pan starts.
        if (!StoreSettingsController.IsGame(game)) {
            Debug.Log("Overworld Location not set");
            return;
        }
        switch (trigger) {
        case TutorialManager.TutorialStateTriggers.None:
            if (RunOnce()) {
                return;
            }

            // If no pan starts, the counter is not incremented for this trigger.
            if (!PanToStreetLocation()) {
                return;
            }

            IncrementCounter(TutorialManager.TutorialStateTriggers.None);
            break;
        case TutorialManager.TutorialStateTriggers.OnReturnToOverworld:
            if (!PanToStreetLocation()) {
                return;
            }
            break;
        }
    }

    private bool PanToStreetLocation() {
        // Refuses when there is no hub controller.
        if (Callarix.Hub.HubController.Instance == null) {
            Debug.Log("Unable to Pan to that location");
            return false;
        }

        LockUI(true);
        // The camera is allowed to move during the pan even though UI input is locked.
        DisableCameraPanning(false);
        
        // Completion happens only in this callback, so the state stays active until the hub
        // controller finishes the pan.
        Callarix.Hub.HubController.Instance.PanToGame(game, delegate {
            LockUI(false);
            DisableCameraPanning(disablePanning);
            Complete();
        });
        return true;
    }
}
