/*
 * Leads the player to the café through the HUD café button and the half café button, and completes
 * when the café opens. Initialise tops up gems, caches both buttons and sets the quest play-button
 * override. Each completing path in RunState clears that override. Both buttons pulse together and
 * are left out of the UI lock, together with the lock exclusions of the BlindBoxOpenPanel and
 * ShopkinDetailsPanel.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenuAttribute(fileName = "TutorialStateGoToTheCafe", menuName = "Callarix/TutorialState/GoToTheCafe", order = 1)]
public class TutorialStateGoToTheCafe : TutorialStateLockforUIInteraction {
    /// <summary>
    /// Set in Initialise; ToggleButtonPulse and LockUI dereference it, so Initialise has to run
    /// before either is called.
    /// </summary>
    private GameObject halfCafeButton;

    protected override void RunState(TutorialManager.TutorialStateTriggers trigger) {
        switch(trigger) {
        case TutorialManager.TutorialStateTriggers.None:
            if (RunOnce()) {
                return;
            }

            // If the player is already in the café, the state completes at once without showing
            // any messages.
            if (MasterController.Instance.currentGame == Scenes.Cafe) {
                ToggleButtonPulse(false);
                TutorialManager.Instance.QuestPlayButtonOverride = false;
                Complete();
                return;
            }

            DisplayMessages(messageTerms, () => {
                LockAllButThisButton();
                TutorialManager.Instance.QuestPlayButtonOverride = false;
            });
            IncrementCounter(trigger);
            break;
        case TutorialManager.TutorialStateTriggers.OnCafeOpened:
            ToggleButtonPulse(false);
            TutorialManager.Instance.QuestPlayButtonOverride = false;
            Complete();
            break;
        }
    }

    protected override GameObject GetButton() {
        return PanelManager.Instance.GetPanel<HUDPanel>().GetCafeButton();
    }

    protected override void ToggleButtonPulse(bool pulse) {
        button.GetComponent<BetterButton>().Pulsing = pulse;
        halfCafeButton.GetComponent<BetterButton>().Pulsing = pulse;
        // The hand is shown only when pulsing is turned on; turning the pulse off does not hide it
        // here.
        if (pulse) {
            TutorialManager.Instance.GetTutorialHandHub.Show(button.transform.position);
        }
    }

    public override void Initialise() {
        base.Initialise();
        // Raises the balance to exactly 12 gems when it is lower. For example, with 5 gems
        // AddGems(7) brings it to 12. At 12 or more, nothing is added.
        if (PlayerCurrency.Instance.Gems < 12) {
            PlayerCurrency.Instance.AddGems(12 - PlayerCurrency.Instance.Gems);
        }

        button = GetButton();
        halfCafeButton = PanelManager.Instance.GetPanel<HUDPanel>().GetHalfCafeButton();
        TutorialManager.Instance.QuestPlayButtonOverride = true;
    }

    protected override void LockUI(bool locked) {
        // base.LockUI runs first; after it, the lock list built here or a full unlock is applied.
        base.LockUI(locked);
        if (locked) {
            // The exclusion list keeps both café buttons and the two panels' own exclusions usable
            // while everything else is locked.
            List<Object> lockExclusions = new List<Object>() { button, halfCafeButton };
            lockExclusions.AddRange(PanelManager.Instance.GetPanel<BlindBoxOpenPanel>().UILockExclusions);
            lockExclusions.AddRange(PanelManager.Instance.GetPanel<ShopkinDetailsPanel>().UILockExclusions);
            MasterController.Instance.LockUI(lockExclusions);
        } else {
            MasterController.Instance.UnlockUI();
        }
        // Panning stays disabled while the UI is locked; otherwise it follows the disablePanning
        // setting.
        DisableCameraPanning(locked || disablePanning);
    }
}
