/*
 * Guides the player to the get-items button and finishes once at least one furniture item is
 * unlocked and the IAPPanel is not showing. On the first trigger it shows the configured messages
 * and then locks everything except the button. Opening the get-items panel unlocks the UI. Closing
 * it either completes the state or locks the UI around the button again. The interaction flag
 * persists between calls, so a furniture unlock seen on one close still counts on a later close.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TutorialStateClickButtonGetItems", menuName = "Callarix/TutorialState/ClickButtonGetItems", order = 1)]
public class TutorialStateClickButtonGetItems : TutorialStateLockforUIInteraction {

    protected override void RunState(TutorialManager.TutorialStateTriggers trigger) {
        switch(trigger) {
        case TutorialManager.TutorialStateTriggers.None:
            if (RunOnce()) {
                return;
            }

            DisplayMessages(messageTerms, LockAllButThisButton);
            IncrementCounter(trigger);
            break;
        case TutorialManager.TutorialStateTriggers.OnGetItemsPanelOpened:
            LockUI(false);
            break;
        case TutorialManager.TutorialStateTriggers.OnGetItemsPanelClosed:
            if(FurnitureManager.Instance.FurnitureUnlocked() >= 1) {
                interactionRequirementsMet = true;
            }
            if (interactionRequirementsMet) {
                Debug.Log("interactionRequirementsMet true");

                // While the IAPPanel is active the state stays open and the UI is left as it is;
                // the next panel-closed trigger runs this check again.
                if (PanelManager.Instance.GetPanel<IAPPanel>().isActiveAndEnabled) {
                    return;
                }
                LockUI(false);
                // Turning the button off and back on runs its components' disable and enable
                // callbacks before the state completes.
                button.SetActive(false);
                button.SetActive(true);
                Complete();
            }
            else
            {
                Debug.Log("interactionRequirementsMet false");
                // With the requirement unmet, the lock goes back around the button unless the
                // IAPPanel is in front.
                if (!PanelManager.Instance.GetPanel<IAPPanel>().isActiveAndEnabled)
                {
                    LockAllButThisButton();
                }
            }
            break;
        }
    }

    protected override GameObject GetButton() {
        return PanelManager.Instance.GetPanel<HUDPanel>().GetGetItemsButton();
    }

    /// <summary>
    /// Locking hands the button to the master controller as the one object left usable, and
    /// unlocking clears the lock. In the café scene the café panel objects are disabled along with
    /// it. The button pulses only while locked.
    /// </summary>
    protected override void LockUI(bool locked) {
        if (locked) {
            MasterController.Instance.LockUI(button);
        } else {
            MasterController.Instance.UnlockUI();
        }

        if (MasterController.Instance.currentGame == Scenes.Cafe) {
            CafeController.Instance.DisablePanelObjects(locked);
        }

        ToggleButtonPulse(locked);
    }
}
