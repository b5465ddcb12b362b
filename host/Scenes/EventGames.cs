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
                    IntroText(controller, "TrickOrTreat1", "TrickOrTreat2", "TrickOrTreat3");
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
                    IntroText(controller, "Christmas1", "Christmas2", "Christmas3");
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

                StandIn.Player.RegisterScene("Callarix_MiniGolf", () =>
                {
                    // The camera sits on a pivot the game moves from hole to hole.
                    GameObject pivot = Root("CameraPivot");
                    GameObject camera = Child(pivot, "Main Camera", "UnityEngine.Camera");
                    camera.tag = "MainCamera";
                    camera.GetComponent<Camera>().orthographic = true;
                    GameObject prefabs = Prefabs();

                    // The green: a collider on the "Ground" layer, what the aim's ray lands on.
                    GameObject ground = Root("Ground", "UnityEngine.BoxCollider");
                    ground.layer = LayerMask.NameToLayer("Ground");
                    ground.transform.position = new Vector3(0f, 0f, -20f);

                    // Six holes, two of each difficulty, 20 units apart; two shots each.
                    const string levelType = "Callarix.MiniGolf.Level";
                    Type difficulty = game.GetType("Callarix.MiniGolf.Difficulty");
                    string[] difficulties = { "Easy", "Easy", "Medium", "Medium", "Hard", "Hard" };
                    Array levels = Array.CreateInstance(game.GetType(levelType), difficulties.Length);
                    for (int i = 0; i < difficulties.Length; i++)
                    {
                        GameObject level = Root("Level" + (i + 1), levelType);
                        level.transform.position = new Vector3(i * 20f, 0f, 0f);
                        Set(level, levelType, "difficulty", Enum.Parse(difficulty, difficulties[i]));
                        Set(level, levelType, "cameraTransform", Child(level, "CameraPoint").transform);
                        Set(level, levelType, "cameraSize", 5f);
                        GameObject tee = Child(level, "Tee");
                        tee.transform.localPosition = new Vector3(0f, 0f, -3f);
                        Set(level, levelType, "startTransform", tee.transform);
                        GameObject hole = Child(level, "Hole", "UnityEngine.SphereCollider", "Callarix.MiniGolf.Hole");
                        hole.GetComponent<Collider>().isTrigger = true;
                        hole.transform.localPosition = new Vector3(0f, 0f, 3f);
                        Child(level, "Wall", "UnityEngine.BoxCollider").layer = LayerMask.NameToLayer("Ground");
                        levels.SetValue(level.GetComponent(game.GetType(levelType)), i);
                    }

                    // The ball: tagged "Player" (what the hole tests for), its front collider a trigger
                    // (what meets the walls), its follow-canvas first.
                    GameObject ball = Child(prefabs, "GolfBall", "UnityEngine.Rigidbody", "UnityEngine.BoxCollider", "Callarix.MiniGolf.GolfBall", "Callarix.MiniGolf.Controls");
                    ball.tag = "Player";
                    ball.GetComponent<Collider>().isTrigger = true;
                    Child(ball, "BallCanvas");
                    Child(ball, "BallModel", "UnityEngine.Animator");
                    Set(ball, "Callarix.MiniGolf.GolfBall", "googy", Child(ball, "Googy"));
                    Set(ball, "Callarix.MiniGolf.GolfBall", "appearParticle", Child(ball, "AppearParticle"));
                    Set(ball, "Callarix.MiniGolf.Controls", "raycaster", Child(ball, "AimLine", "LineRaycaster"));

                    // The golf screen: power bar, shots left and the panel between holes.
                    GameObject canvas = Root("MiniGolfCanvas", "UnityEngine.Canvas");
                    GameObject powerBar = Child(canvas, "PowerBar", "Callarix.MiniGolf.PowerBar");
                    Set(powerBar, "Callarix.MiniGolf.PowerBar", "powerBarTransform", Child(powerBar, "PowerFill", "UnityEngine.RectTransform"));
                    GameObject ui = Child(canvas, "MiniGolfUI", "Callarix.MiniGolf.MiniGolfUI");
                    Set(ui, "Callarix.MiniGolf.MiniGolfUI", "shotsLeft_TMP", Child(ui, "ShotsLeftText", "TMPro.TextMeshProUGUI"));
                    GameObject transition = Child(ui, "TransitionPanel", "MiniGolfTransitionPanel");
                    transition.SetActive(false);
                    Set(ui, "Callarix.MiniGolf.MiniGolfUI", "transitionPanel", transition);
                    GameObject follow = Root("BallFollowCanvas", "FollowObject");

                    const string controllerType = "Callarix.MiniGolf.MiniGolfController";
                    GameObject controller = Root("MiniGolfController", controllerType);
                    Set(controller, "Callarix.GameController", "game", Scene("MiniGolf"));
                    // The game never sets the HUD's score or runs a timer; its own UI shows the shots.
                    Set(controller, "Callarix.GameController", "scoreUI", ScoreUI("None"));
                    Set(controller, controllerType, "golfBallPrefab", ball);
                    Set(controller, controllerType, "canvasFollow", follow);
                    Set(controller, controllerType, "levels", levels);
                    GameExtras();
                });

                StandIn.Player.RegisterScene("Callarix_EventStreet", EventStreet);
            }

            // The event street: three segments side by side (Halloween, Christmas, Easter), each with
            // its game's building and a trigger the camera passes to switch to it; the running
            // event unlocks its own building.
            static void EventStreet()
            {
                GameObject camera = StreetCamera(70f, out GameObject follow);
                Add(camera, "UnityEngine.BoxCollider");

                const string hubType = "Callarix.Hub.HubEventController";
                GameObject hub = StreetHub("HubEventController", hubType, Scene("EventStreet"), camera, follow, out GameObject streetScene);
                Set(hub, "Callarix.Hub.HubController", "totalShopkinCount", 2);
                Set(hub, "Callarix.Hub.HubController", "totalShopkinCountOldDevice", 1);
                Set(hub, hubType, "transitionTime", 1f);
                foreach (string moon in new[] { "halloweenMoon", "christmasMoon", "easterMoon" })
                {
                    GameObject body = Root(char.ToUpper(moon[0]) + moon.Substring(1));
                    body.transform.position = new Vector3(0f, 25f, 30f);
                    Set(hub, hubType, moon, body.transform);
                }

                string[] games = { "TrickOrTreat", "GiftRun", "MiniGolf" };
                string[][] characters = { new[] { "AppleBlossom", "KookieCookie" }, new[] { "CheekyChocolate", "PoppyCorn" }, new[] { "AppleBlossom", "PoppyCorn" } };
                Type segmentType = game.GetType("EventStreetSegment");
                Array segments = Array.CreateInstance(segmentType, games.Length);
                for (int i = 0; i < games.Length; i++)
                {
                    GameObject segment = Child(streetScene, games[i] + "Segment", "EventStreetSegment");
                    segment.transform.position = new Vector3(i * 30f, 0f, 0f);
                    Set(segment, "EventStreetSegment", "segmentName", Scene(games[i]));
                    Set(segment, "EventStreetSegment", "callarix", characters[i]);
                    Set(segment, "EventStreetSegment", "priorityCallarix", new string[0]);
                    var spots = new Transform[2];
                    for (int j = 0; j < spots.Length; j++)
                    {
                        spots[j] = Child(segment, "ShopkinPosition" + j).transform;
                        spots[j].localPosition = new Vector3(j * 10f + 5f, 0f, 0f);
                    }
                    Set(segment, "EventStreetSegment", "shopkinPositions", spots);
                    GameObject decoration = Child(segment, games[i] + "Decoration");
                    decoration.SetActive(false);
                    Set(segment, "EventStreetSegment", "miscellaneous", new[] { decoration });
                    segments.SetValue(segment.GetComponent(segmentType), i);

                    GameObject building = Child(segment, games[i] + "Building", "UnityEngine.Animator", "UnityEngine.BoxCollider", "Callarix.Hub.HubInteractableBuilding");
                    building.transform.localPosition = new Vector3(10f, 0f, 5f);
                    Set(building, "Callarix.Hub.HubInteractableBuilding", "game", Scene(games[i]));
                    GameObject sign = Child(building, "LockedSign");
                    sign.SetActive(false);
                    Set(building, "Callarix.Hub.HubInteractableBuilding", "lockedSign", sign);

                    GameObject trigger = Child(segment, games[i] + "Trigger", "UnityEngine.BoxCollider", "EventStreetTrigger");
                    trigger.GetComponent<Collider>().isTrigger = true;
                    Set(trigger, "EventStreetTrigger", "segment", segment);
                }
                Set(hub, hubType, "segments", segments);
                Root("EventStreetEventChecker", "EventStreetEventChecker");
                Root("EventSystem", "UnityEngine.EventSystems.EventSystem");
            }

        }
    }
}
