/*
 * Locks the hub UI around the store for a configured game and completes right after the lock is
 * applied. Subclasses reuse LockAllButStore and the game field with their own triggers.
 */
using Callarix.Hub;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TutorialStateWaitForStoreClickOnStreet", menuName = "Callarix/TutorialState/WaitForStoreClickOnStreet", order = 1)]
public class TutorialStateWaitForStoreClickOnStreet : TutorialStateBase {
    [SerializeField]
    protected Scenes game = Scenes.CandyShop;

    protected override void RunState(TutorialManager.TutorialStateTriggers trigger) {
        switch (trigger) {
        case TutorialManager.TutorialStateTriggers.None:
            LockAllButStore();
            Complete();
            break;
        }
    }

    protected void LockAllButStore() {

        // Requires the hub controller and a store for game. LoopSquashObject(100) is started on
        // the store, the store becomes the only unlocked object, panning follows disablePanning,
        // and the hand is shown at the world origin.
        HubInteractableBuilding theStore = HubController.Instance.GetShopForGame(game);
        theStore.LoopSquashObject(100);
        MasterController.Instance.LockUI(theStore.gameObject);
        DisableCameraPanning(disablePanning);
        TutorialManager.Instance.GetTutorialHandHub.Show(Vector3.zero);
    }

    void OnValidate() {
        Reset();
    }

    void Reset() {
        // Editor validation replaces any value the store settings do not report as a game with
        // Scenes.CandyShop.
        if (!StoreSettingsController.IsGame(game)) {
            game = Scenes.CandyShop;
            return;
        }
    }
}
