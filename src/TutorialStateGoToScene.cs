/*
 * Moves the player to a configured scene and completes once they are there. If another game is
 * current, only the first trigger starts the street and café loads, and for Scenes.Shopville it
 * also returns to the hub. Inside the target scene, the first trigger or either return trigger
 * completes it.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "TutorialStateGoToScene", menuName = "Callarix/TutorialState/GoToScene", order = 1)]
public class TutorialStateGoToScene : TutorialStateBase {
    [SerializeField]
    private Scenes scene = Scenes.Shopville;

    protected override void RunState(TutorialManager.TutorialStateTriggers trigger) {
        // Other triggers that arrive before the scene change are ignored, so the completing
        // trigger has to fire after the move.
        if (MasterController.Instance.currentGame != scene) {
            switch (trigger) {
            case TutorialManager.TutorialStateTriggers.None:
                MasterController.Instance.LoadStreet(scene);
                MasterController.Instance.LoadCafe(scene);
                if (scene == Scenes.Shopville) {
                    MasterController.Instance.ReturnToHub();
                }
                break;
            }
        } else {
            switch (trigger) {
            case TutorialManager.TutorialStateTriggers.None:
            case TutorialManager.TutorialStateTriggers.OnReturnToOverworld:
            case TutorialManager.TutorialStateTriggers.OnReturnToStreet:
                Complete();
                break;
            default:
                break;
            }
        }
    }

    void OnValidate() {
        Reset();
    }

    void Reset() {
        // Editor validation replaces an unset scene, or one the store settings report as a game,
        // with Scenes.Shopville.
        if (scene == Scenes.None || StoreSettingsController.IsGame(scene)) {
            scene = Scenes.Shopville;
        }
    }
}
