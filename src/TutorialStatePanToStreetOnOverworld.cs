/*
 * Pans the overworld camera to a configured street and completes when the pan finishes. The first
 * trigger and a return to the overworld both start the pan. The UI stays locked during the move.
 * The callback restores panning from disablePanning, unlocks the UI and completes.
 */
using UnityEngine;
using DG.Tweening;

[CreateAssetMenuAttribute(fileName = "TutorialStatePanToStreetOnOverworld", menuName = "Callarix/TutorialState/PanToStreetOnOverworld", order = 1)]
public class TutorialStatePanToStreetOnOverworld : TutorialStateCounter {
    [SerializeField]
    private Scenes street;

    protected override void RunState(TutorialManager.TutorialStateTriggers trigger) {
        // A value the store settings do not report as a street stops every trigger here, so no pan
        // starts.
        if (!StoreSettingsController.IsStreet(street)) {
            Debug.Log("Overworld Location not set");
            return;
        }
        switch (trigger) {
        case TutorialManager.TutorialStateTriggers.None:
            if (RunOnce()) {
                return;
            }

            // If the ray caster is missing, the counter is not incremented for this trigger.
            if (!PanToOverworldLocation()) {
                return;
            }
            
            IncrementCounter(TutorialManager.TutorialStateTriggers.None);
            break;
        case TutorialManager.TutorialStateTriggers.OnReturnToOverworld:
            if (!PanToOverworldLocation()) {
                return;
            }
            break;
        }
    }

    private bool PanToOverworldLocation() {
        if (OverworldCameraRayCaster.Instance == null) {
            Debug.Log("Unable to Pan to that location");
            return false;
        }

        LockUI(true);
        // Camera movement is allowed for the pan itself while UI input stays locked.
        DisableCameraPanning(false);
        OverworldCameraRayCaster.Instance.PanToStreet(street, delegate {
            DisableCameraPanning(disablePanning);
            LockUI(false);
            Complete();
        });
        return true;
    }
}
