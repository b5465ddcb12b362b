// The end of a round, levels and pause: the Bone Toss game (the round these are played through)
// and the buttons of the master scene's in-game panels that the player taps.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static partial class SceneTable
    {
        static void RegisterEndRound()
        {
            SceneManager.sceneLoaded += (scene, mode) =>
            {
                if (scene.name == "MasterScene")
                    EndRoundButtons();
            };

            // Bone Toss: a dog on a platform sliding left and right; a touch throws a bone, a bone
            // that reaches the dog first is caught (+10), one that hits anything else is a miss.
            StandIn.Player.RegisterScene("Callarix_BoneToss", () =>
            {
                Root("Main Camera", "UnityEngine.Camera").tag = "MainCamera";
                Root("ShopkinRendererController", "ShopkinRendererController");
                GameObject controller = Root("BoneTossController", "Callarix.BoneToss.BoneTossController");
                Set(controller, "Callarix.GameController", "game", Scene("BoneToss"));

                GameObject platform = Root("Platform");
                GameObject dog = Child(platform, "Dog", "UnityEngine.Animator", "UnityEngine.BoxCollider", "BoneTossCharacterJump");
                dog.tag = "Enemy";
                // The dog jumps for a bone while catching and lands after it.
                Set(dog, "BoneTossCharacterJump", "jumpingYPos", 1f);
                GameObject targetA = Root("PlatformTargetA");
                targetA.transform.position = new Vector3(-3, 0, 5);
                GameObject targetB = Root("PlatformTargetB");
                targetB.transform.position = new Vector3(3, 0, 5);
                Root("Floor", "UnityEngine.BoxCollider");

                // The bone prefab: the blank template Resources gives, with the parts a bone has.
                GameObject bone = Template("BoneToss/Bone", "Callarix.BoneToss.Bone", "UnityEngine.Rigidbody", "UnityEngine.SphereCollider");

                Set(controller, "Callarix.BoneToss.BoneTossController", "platform", platform.transform);
                Set(controller, "Callarix.BoneToss.BoneTossController", "platformMoveTargetA", targetA.transform);
                Set(controller, "Callarix.BoneToss.BoneTossController", "platformMoveTargetB", targetB.transform);
                Set(controller, "Callarix.BoneToss.BoneTossController", "bonePrefab", bone);
                Set(controller, "Callarix.BoneToss.BoneTossController", "throwDirection", Root("ThrowDirection").transform);
            });
        }

        // The buttons of the in-game panels, as wired in the editor: the HUD's pause button and the
        // pause panel's play button are navigation buttons (the game presses them by name for the
        // back key and the app pause); the others plain buttons.
        static void EndRoundButtons()
        {
            GameObject canvas = GameObject.Find("PanelCanvas");
            Transform hud = canvas?.transform.Find("InGameHUDPanel");
            Transform pause = canvas?.transform.Find("PausePanel");
            Transform end = canvas?.transform.Find("EndGamePanel");
            Transform levelUp = canvas?.transform.Find("LevelUpPanel");
            if (hud == null || pause == null || end == null || levelUp == null || hud.Find("UI_InGame_PauseButton") != null)
                return;
            Set(hud.gameObject, "InGameHUDPanel", "pauseButton", NavigationButton(hud.gameObject, "UI_InGame_PauseButton", "Pause"));
            NavigationButton(pause.gameObject, "UI_PauseGame_ButtonPlay", "Resume");
            Button(pause.gameObject, "UI_PauseGame_ButtonRestart", "Restart");
            Button(pause.gameObject, "UI_PauseGame_ButtonQuit", "Quit");
            Button(pause.gameObject, "UI_PauseGame_ButtonHowTo", "HowTo");
            Button(end.gameObject, "EndGameHomeButton", "ReturnToStreet");
            Button(end.gameObject, "EndGameRestartButton", "RestartLevel");
            Button(levelUp.gameObject, "LevelUpClaimButton", "ClaimRewards");
            // The level-up panel's texts (TMP_Text fields, which blanks leave empty).
            foreach (string text in new[] { "levelNumber_TMP", "coins_TMP", "gems_TMP", "keys_TMP", "furniture_TMP" })
                Set(levelUp.gameObject, "LevelUpPanel", text, Child(levelUp.gameObject, text, "TMPro.TextMeshProUGUI"));

            // The end screen's character message, one term, and its coin row's counter: ten coin
            // images (a round pays at most ten coins) that each light an earned coin.
            Set(end.gameObject, "EndGamePanel", "speechScoreText", new[] { "EndGamePanel/CharacterSpeech1" });
            GameObject counter = ((Component)Get(Get(end.GetComponent(game.GetType("EndGamePanel")), "coinReward"), "coinCounter")).gameObject;
            Type image = game.GetType("EndGameCoinImage");
            Array images = Array.CreateInstance(image, 10);
            for (int i = 0; i < images.Length; i++)
            {
                GameObject coin = Child(counter, "EndGameCoin" + (i + 1), "EndGameCoinImage");
                GameObject earned = Child(coin, "EarnedCoin");
                earned.SetActive(false);
                Set(coin, "EndGameCoinImage", "earnedCoin", earned);
                images.SetValue(coin.GetComponent(image), i);
            }
            Set(counter, "EndGameCoinCounter", "coinsObjects", images);
        }

        // A UI_Navigation_Button whose click actions call the named method of the panel it sits on.
        static GameObject NavigationButton(GameObject panel, string name, string method)
        {
            GameObject go = Child(panel, name, "UI_Navigation_Button");
            // Nothing to show, hide or lock: the click actions do the work.
            Set(go, "UI_Navigation_Button", "scenesToDisable", new GameObject[0]);
            Set(go, "UI_Navigation_Button", "scenesToEnable", new GameObject[0]);
            Set(go, "UI_Navigation_Button", "buttonsToLock", Array.CreateInstance(game.GetType("UI_Navigation_Button"), 0));
            Component target = panel.GetComponents<Component>().First(c => c.GetType().Assembly == game);
            MethodInfo call = target.GetType().GetMethod(method, Type.EmptyTypes);
            FieldInfo field = go.GetComponent("UI_Navigation_Button").GetType().GetField("onClickActions", BindingFlags.NonPublic | BindingFlags.Instance);
            var actions = new UnityEngine.EventSystems.EventTrigger.TriggerEvent();
            actions.AddListener(data => call.Invoke(target, null));
            field.SetValue(go.GetComponent("UI_Navigation_Button"), actions);
            return go;
        }
    }
}
