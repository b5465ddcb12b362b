// The event street and its three games: Trick or Treat, Gift Run and Mini Golf. Each game scene holds
// its controller, a camera, an event system and the character renderer; what the editor kept as
// prefabs sits under an inactive "Prefabs" root, and the game's copies are active.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    public static partial class SceneTable
    {
        static void RegisterEventGames() => EventGames.Register();

        static class EventGames
        {
            internal static void Register()
            {
                StandIn.Player.RegisterScene("Callarix_TrickOrTreat", () =>
                {
                    GameCamera();
                    GameObject prefabs = Prefabs();

                    // Nine doors; each hides seven costumed (good) and seven plain (bad) characters,
                    // and the grid shows one of either kind behind each door it opens.
                    const string cellType = "Callarix.TrickOrTreatController.TrickOrTreatGridCell";
                    GameObject gridObject = Root("TrickOrTreatGrid", "Callarix.TrickOrTreatController.TrickOrTreatGrid");
                    Array cells = Array.CreateInstance(game.GetType(cellType), 9);
                    for (int i = 0; i < 9; i++)
                    {
                        GameObject cell = Child(gridObject, "Door" + (i + 1), "UnityEngine.BoxCollider2D", cellType);
                        cell.transform.position = new Vector3((i % 3 - 1) * 3f, (1 - i / 3) * 3f, 0f);
                        var good = new GameObject[7];
                        var bad = new GameObject[7];
                        for (int j = 0; j < 7; j++)
                        {
                            good[j] = Child(cell, "Costumed" + (j + 1));
                            good[j].SetActive(false);
                            bad[j] = Child(cell, "Plain" + (j + 1));
                            bad[j].SetActive(false);
                        }
                        Set(cell, cellType, "goodCallarix", good);
                        Set(cell, cellType, "badCallarix", bad);
                        cells.SetValue(cell.GetComponent(game.GetType(cellType)), i);
                    }
                    Set(gridObject, "Callarix.TrickOrTreatController.TrickOrTreatGrid", "gridArr", cells);

                    // The score that pops up over a tapped door: a back and a front text.
                    GameObject popup = Child(prefabs, "ScorePopup", "TMPro.TextMeshPro", "TrickOrTreatScorePopup");
                    GameObject front = Child(popup, "FrontText", "TMPro.TextMeshPro");
                    Set(popup, "TrickOrTreatScorePopup", "frontText", front);

                    // The gift coin a good tap may bring: it shows on its holder, then collects itself.
                    GameObject coinHolder = Root("GiftCoinHolder");
                    GameObject coin = Child(coinHolder, "GiftCoin", "UnityEngine.Animator", "Callarix.TrickOrTreatController.TrickOrTreatCoin");
                    coinHolder.SetActive(false);

                    const string controllerType = "Callarix.TrickOrTreatController.TrickOrTreatController";
                    GameObject controller = Root("TrickOrTreatController", controllerType);
                    Set(controller, "Callarix.GameController", "game", Scene("TrickOrTreat"));
                    Set(controller, controllerType, "grid", gridObject);
                    Set(controller, controllerType, "scorePopup", popup);
                    Set(controller, controllerType, "giftCoin", coin);
                    GameExtras();
                });

                StandIn.Player.RegisterScene("Callarix_GiftRun", () =>
                {
                    GameCamera();

                    // The road runs from x = 0 towards -x (the step length is negative, the way the
                    // character's speed is measured); the end zone is 10 steps on.
                    GameObject start = Root("StartPos");
                    GameObject finish = Root("EndZone", "UnityEngine.BoxCollider");
                    finish.GetComponent<Collider>().isTrigger = true;
                    finish.tag = "Finish";
                    finish.transform.position = new Vector3(-10f, 0f, 0f);
                    GameObject ground = Root("Ground", "UnityEngine.BoxCollider");
                    ground.tag = "Ground";
                    ground.transform.position = new Vector3(0f, -2f, 0f);

                    // The walker, with the stack of three gifts carried on top.
                    GameObject player = Root("Walker", "UnityEngine.Rigidbody", "UnityEngine.BoxCollider", "UnityEngine.Animator", "GiftRun.Character");
                    player.GetComponent<Rigidbody>().isKinematic = true;
                    GameObject stack = Child(player, "GiftStack", "UnityEngine.Animator", "GiftRun.GiftStack");
                    for (int i = 1; i <= 3; i++)
                    {
                        GameObject gift = Child(stack, "Gift" + i, "UnityEngine.Rigidbody", "UnityEngine.BoxCollider", "GiftRun.Gift");
                        gift.GetComponent<Rigidbody>().isKinematic = true;
                        gift.transform.localPosition = new Vector3(0f, i, 0f);
                    }

                    // The run's HUD: the tap prompts, the run time and the feedback under each side.
                    GameObject canvas = Root("GiftRunCanvas", "UnityEngine.Canvas");
                    GameObject ui = Child(canvas, "GiftRunUI", "GiftRun.GiftRunUI");
                    Set(ui, "GiftRun.GiftRunUI", "leftPrompt", Child(ui, "LeftPrompt"));
                    Set(ui, "GiftRun.GiftRunUI", "rightPrompt", Child(ui, "RightPrompt"));
                    Set(ui, "GiftRun.GiftRunUI", "timeText", Child(ui, "TimeText", "TMPro.TextMeshProUGUI"));
                    Set(ui, "GiftRun.GiftRunUI", "leftFeedback", Child(ui, "LeftFeedback", "TMPro.TextMeshProUGUI"));
                    Set(ui, "GiftRun.GiftRunUI", "rightFeedback", Child(ui, "RightFeedback", "TMPro.TextMeshProUGUI"));

                    // One step of 1 unit in 0.4 s; the target pace is 2 units a second and the stack
                    // breaks at 1.2 times that, so a perfect tap comes about 0.425 s after the last.
                    const string controllerType = "GiftRunController";
                    GameObject controller = Root("GiftRunController", controllerType);
                    Set(controller, "Callarix.GameController", "game", Scene("GiftRun"));
                    Set(controller, controllerType, "breakSpeed", 1.2f);
                    Set(controller, controllerType, "stepLength", -1f);
                    Set(controller, controllerType, "stepTime", 0.4f);
                    Set(controller, controllerType, "targetStepSpeed", 2f);
                    Set(controller, controllerType, "smoothingSamples", 10);
                    Set(controller, controllerType, "speedCurve", new AnimationCurve());
                    Set(controller, controllerType, "startPos", start.transform);
                    Set(controller, controllerType, "player", player);
                    Set(controller, controllerType, "playerAnimator", player);
                    Set(controller, controllerType, "giftStack", stack);
                    Set(controller, controllerType, "OnScreenLeftTouch", new UnityEngine.Events.UnityEvent());
                    Set(controller, controllerType, "OnScreenRightTouch", new UnityEngine.Events.UnityEvent());
                    GameExtras();
                });
            }

            // The game's camera, orthographic as the 2D games have it.
            static void GameCamera()
            {
                GameObject camera = Root("Main Camera", "UnityEngine.Camera");
                camera.tag = "MainCamera";
                camera.GetComponent<Camera>().orthographic = true;
                camera.transform.position = new Vector3(0f, 0f, -10f);
            }

            // The holder of the objects the editor keeps as prefabs; inactive, so only their copies run.
            static GameObject Prefabs()
            {
                GameObject prefabs = Root("Prefabs");
                prefabs.SetActive(false);
                return prefabs;
            }

            // What every game scene holds beside its controller: the layer for score effects, the
            // character renderer, and an event system.
            static void GameExtras()
            {
                Root("EventSystem", "UnityEngine.EventSystems.EventSystem");
                GameObject canvas = Root("InGameEffectsCanvas", "UnityEngine.Canvas");
                Child(canvas, "UI_InGameEffects", "Callarix.UI_InGameEffects");
                Root("ShopkinRendererController", "ShopkinRendererController");
            }

            static object Scene(string name) => Enum.Parse(game.GetType("Scenes"), name);
        }
    }
}
