/*
 * Runs when the player returns to the street after their first game. Returning players see their
 * own messages and the state then completes. New players see the standard messages and then get a
 * coin reward. The reward runs under a UI lock that still leaves the BlindBoxOpenPanel and
 * ShopkinDetailsPanel exclusions usable, and its callback unlocks the UI and completes.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenuAttribute(fileName = "TutorialStatePlayedYourFirstGame", menuName = "Callarix/TutorialState/PlayedYourFirstGame", order = 1)]
public class TutorialStatePlayedYourFirstGame : TutorialStateSplitDialogue {

    protected override void RunState(TutorialManager.TutorialStateTriggers trigger) {
        switch (trigger) {
        // Only a return to the street is handled; the first trigger that SplitDialogue uses is
        // ignored here.
        case TutorialManager.TutorialStateTriggers.OnReturnToStreet:
            if (RunOnce()) {
                return;
            }

            if (TutorialManager.Instance.IsReturningPlayer) {
                DisplayMessages(messagesTermsForReturningPlayers, Complete);
            }
            else {
                DisplayMessages(messageTerms, GiveCoinsToNewPlayers);
            }
            IncrementCounter(TutorialManager.TutorialStateTriggers.None);
            break;
        }
    }

    private void GiveCoinsToNewPlayers() {
        LockUI(true);
        // Grants 300 coins through the blind-box panel. Completion waits for that callback, so the
        // state stays active until the reward sequence ends.
        PanelManager.Instance.GetPanel<BlindBoxPanel>().DoTutorialCoinReward(300, null, delegate {
            LockUI(false);
            Complete();
        });
    }

    void OnValidate() {
        Reset();
    }

    /// <summary>
    /// Editor validation and reset keep the milestone name at NewPlayerReward.
    /// </summary>
    void Reset() {
        milestone = "NewPlayerReward";
    }

    protected override void LockUI(bool locked) {
        if (locked) {
            List<Object> lockExclusions = new List<Object>();
            lockExclusions.AddRange(PanelManager.Instance.GetPanel<BlindBoxOpenPanel>().UILockExclusions);
            lockExclusions.AddRange(PanelManager.Instance.GetPanel<ShopkinDetailsPanel>().UILockExclusions);
            MasterController.Instance.LockUI(lockExclusions);
        } else {
            MasterController.Instance.UnlockUI();
        }
        // Panning stays disabled while the UI is locked; otherwise it follows disablePanning.
        DisableCameraPanning(locked || disablePanning);
    }
}
