// The scenes of three games: Fashion Boutique (the maze run), Petkins Park (repeat the pulsed
// buttons) and Donutina (jump the rolling donuts). Each holds its game's controller with the game
// id set, and by hand only what the controller reaches beyond blank placeholders.
using System;
using UnityEngine;

namespace Host
{
    public static partial class SceneTable
    {
        static void RegisterFashionPetkinsDonutina()
        {
            StandIn.Player.RegisterScene("Callarix_FashionBoutique", () =>
            {
                Root("Main Camera", "UnityEngine.Camera", "CameraController").tag = "MainCamera";
                Root("ShopkinRendererController", "ShopkinRendererController");
                GameObject controller = Root("FashionParadeGameController", "Callarix.FashionParadeGameController");
                Set(controller, "Callarix.GameController", "game", Scene("FashionBoutique"));
                IntroText(controller, "FashionBoutique1", "FashionBoutique2");

                // The runner: a trigger collider tagged Player, as the pickups and enemies check.
                GameObject player = Root("Player", "Callarix.FashionParadePlayer", "UnityEngine.Animator", "UnityEngine.BoxCollider");
                player.tag = "Player";
                player.GetComponent<BoxCollider>().isTrigger = true;
                Set(controller, "Callarix.FashionParadeGameController", "player", player);

                // The pickup slots: each holds its pickup, four of them for three shown at a time.
                string[] ids = { "Dress", "Hat", "Shoes", "Bag" };
                GameObject[] slots = new GameObject[ids.Length];
                for (int i = 0; i < ids.Length; i++)
                {
                    slots[i] = Root("PickupSlot" + i);
                    slots[i].transform.position = new Vector3(-10 + i * 8, 1, 10);
                    GameObject pickup = Child(slots[i], "Pickup" + ids[i], "Callarix.Pickup", "UnityEngine.MeshRenderer", "UnityEngine.BoxCollider");
                    pickup.GetComponent<BoxCollider>().isTrigger = true;
                    Set(pickup, "Callarix.Pickup", "ID", ids[i]);
                    slots[i].SetActive(false);
                }
                Set(controller, "Callarix.FashionParadeGameController", "pickups", slots);

                // One enemy walking between two goals; the corners it runs off to when bumped.
                GameObject enemy = Root("Enemy", "Callarix.Enemy", "UnityEngine.Animator", "UnityEngine.AI.NavMeshAgent", "UnityEngine.BoxCollider");
                enemy.GetComponent<BoxCollider>().isTrigger = true;
                enemy.transform.position = new Vector3(0, 1, -10);
                Set(enemy, "Callarix.Enemy", "goals", Components(typeof(Transform), FpdPoint("EnemyGoalA", -20, 1, -10), FpdPoint("EnemyGoalB", 20, 1, -10)));
                GameObject[] corners = new GameObject[4];
                for (int i = 0; i < 4; i++)
                {
                    corners[i] = Root("FloorCorner" + i, "UnityEngine.SpriteRenderer");
                    corners[i].transform.position = new Vector3(i % 2 == 0 ? -50 : 50, 0, i < 2 ? 50 : -50);
                }
                Set(controller, "Callarix.FashionParadeGameController", "floorCorners", Components(typeof(Transform), corners));

                // The gift coin shows itself where a pickup was taken.
                GameObject coin = Root("GiftCoin", "Callarix.FashionBoutiqueCoin", "UnityEngine.Animator");
                Set(coin, "Callarix.FashionBoutiqueCoin", "animator", coin);
                coin.SetActive(false);
                Set(controller, "Callarix.FashionParadeGameController", "giftCoin", coin);

                // Swipes turn the runner.
                GameObject input = Root("FashionParadeInputManager", "Callarix.FashionParadeInputManager");
                Set(input, "Callarix.FashionParadeInputManager", "isActive", true);
                Set(input, "Callarix.FashionParadeInputManager", "inputType", Enum.Parse(game.GetType("Callarix.InputMethod"), "TouchInput"));

                // The pointers to pickups off screen: one bubble per pickup shown.
                GameObject canvas = Root("GameCanvas", "UnityEngine.Canvas");
                GameObject ui = Child(canvas, "FashionParadeUI", "Callarix.FashionParadeUI");
                GameObject[] bubbles = new GameObject[3];
                GameObject[] images = new GameObject[3];
                for (int i = 0; i < 3; i++)
                {
                    bubbles[i] = Child(ui, "SpeechBubble" + i, "UnityEngine.UI.Image");
                    images[i] = Child(bubbles[i], "BubbleImage" + i, "UnityEngine.UI.Image");
                }
                Set(ui, "Callarix.FashionParadeUI", "speechBubbles", bubbles);
                Set(ui, "Callarix.FashionParadeUI", "bubbleImages", Components(typeof(UnityEngine.UI.Image), images));
            });

            StandIn.Player.RegisterScene("Callarix_PetkinsPark", () =>
            {
                Root("Main Camera", "UnityEngine.Camera").tag = "MainCamera";
                Root("ShopkinRendererController", "ShopkinRendererController");
                Root("AudioController", "AudioController");
                GameObject controller = Root("PetkinsParkController", "Callarix.PetkinsPark.PetkinsParkController");
                Set(controller, "Callarix.GameController", "game", Scene("PetkinsPark"));
                IntroText(controller, "PetkinsPark1", "PetkinsPark2");
                // The petkin that walks in is loaded from Resources/PetkinAnimations/<name>.
                Set(controller, "Callarix.PetkinsPark.PetkinsParkController", "petkins", new[] { "Petkin" });
                Set(controller, "Callarix.PetkinsPark.PetkinsParkController", "pulseTime", 0.6f);
                Set(controller, "Callarix.PetkinsPark.PetkinsParkController", "idleAnimCount", 1);
                Set(controller, "Callarix.PetkinsPark.PetkinsParkController", "numCelebrateAnimsForTier", new[] { 1, 1, 1, 1, 1 });
                Set(controller, "Callarix.PetkinsPark.PetkinsParkController", "numDisappointAnimsForTier", new[] { 1, 1, 1, 1, 1 });

                // The bonus coin copied in on the rounds picked for a coin (from the second play on).
                GameObject bonusCoin = Child(Prefabs(), "PetkinsBonusCoin", "UnityEngine.Animator", "Callarix.CupcakeShop.CupCakeBonusCoin");
                Set(bonusCoin, "Callarix.CupcakeShop.CupCakeBonusCoin", "rootAnimator", bonusCoin);
                GameObject coinEffect = Child(bonusCoin, "CoinEffect", "UnityEngine.BoxCollider");
                Set(bonusCoin, "Callarix.CupcakeShop.CupCakeBonusCoin", "collectVFX", coinEffect);
                Set(bonusCoin, "Callarix.CupcakeShop.CupCakeBonusCoin", "effectTransform", coinEffect.transform);
                Set(controller, "Callarix.PetkinsPark.PetkinsParkController", "coinPrefab", bonusCoin);

                // Four buttons; a tap on one calls its ButtonTouched, as wired in the editor.
                GameObject canvas = Root("GameCanvas", "UnityEngine.Canvas");
                Set(controller, "Callarix.PetkinsPark.PetkinsParkController", "gameCanvas", canvas);
                GameObject[] buttons = new GameObject[4];
                for (int i = 0; i < 4; i++)
                {
                    buttons[i] = Child(canvas, "RhythmButton" + i, "UnityEngine.UI.Image", "UnityEngine.UI.Button", "RhythmButton");
                    buttons[i].transform.position = new Vector3(200 + i * 200, 300, 0);
                    Set(buttons[i], "RhythmButton", "touchButton", buttons[i]);
                    Component rhythm = buttons[i].GetComponent(game.GetType("RhythmButton"));
                    buttons[i].GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => rhythm.SendMessage("ButtonTouched"));
                }
                Set(controller, "Callarix.PetkinsPark.PetkinsParkController", "buttons", Components(game.GetType("RhythmButton"), buttons));
                GameObject hand = Child(canvas, "PetkinsTutorialHand", "UnityEngine.UI.Image", "PetkinsTutorialHand");
                Set(controller, "Callarix.PetkinsPark.PetkinsParkController", "tutorialHand", hand);

                // The five round results.
                GameObject ui = Child(canvas, "PetkinsParkUI", "Callarix.PetkinsPark.PetkinsParkUI");
                GameObject[] counters = new GameObject[5];
                for (int i = 0; i < 5; i++)
                    counters[i] = Child(ui, "RoundResult" + i, "UnityEngine.Animator", "UI_Bag_Counter");
                Set(ui, "Callarix.PetkinsPark.PetkinsParkUI", "bagCounters", Components(game.GetType("UI_Bag_Counter"), counters));
            });

            StandIn.Player.RegisterScene("Callarix_Donutina", () =>
            {
                Root("Main Camera", "UnityEngine.Camera").tag = "MainCamera";
                Root("ShopkinRendererController", "ShopkinRendererController");
                GameObject controller = Root("DonutinaController", "Callarix.Donutina.DonutinaController");
                Set(controller, "Callarix.GameController", "game", Scene("Donutina"));
                IntroText(controller, "Donutina1", "Donutina2", "Donutina3");

                // The character, copied in at the start: two jump sounds, since a jump picks one
                // other than the last.
                GameObject character = Child(Prefabs(), "DonutinaCharacter", "UnityEngine.Animator", "UnityEngine.Rigidbody", "UnityEngine.BoxCollider", "DonutinaCharacter");
                Set(character, "DonutinaCharacter", "jumpSounds", new[] { new AudioClip(), new AudioClip() });
                Set(character, "DonutinaCharacter", "hitSounds", new[] { new AudioClip() });
                Set(controller, "Callarix.Donutina.DonutinaController", "characterPrefabs", new[] { character });

                // The donut: rolls in from x = 10, scores past x = 0 and is gone past x = -5. Its
                // body is the child the character collides with.
                GameObject donut = Child(Prefabs(), "RollingDonut", "RollingDonut");
                Set(donut, "RollingDonut", "pointX", 0f);
                Set(donut, "RollingDonut", "minX", -5f);
                Set(donut, "RollingDonut", "minZ", -10f);
                Child(donut, "DonutBody", "UnityEngine.SphereCollider");
                Set(controller, "Callarix.Donutina.DonutinaController", "rollingDonutPrefabs", new[] { donut });
                Set(controller, "Callarix.Donutina.DonutinaController", "donutSpawnPoints", Components(typeof(Transform), FpdPoint("DonutSpawn", 10, 0, 0)));

                // The coin donut is one object in the scene, reused.
                GameObject coin = Root("RollingCoin", "RollingDonut");
                Set(coin, "RollingDonut", "isCoin", true);
                Set(coin, "RollingDonut", "pointX", 0f);
                Set(coin, "RollingDonut", "collectParticle", Child(coin, "CoinCollectParticle"));
                Set(controller, "Callarix.Donutina.DonutinaController", "rollingCoinPrefab", coin);

                // The ground the character lands on (it reads the collider's parent).
                GameObject ground = Root("Ground");
                Child(ground, "GroundCollider", "UnityEngine.BoxCollider");
            });
        }

        static GameObject FpdPoint(string name, float x, float y, float z)
        {
            GameObject go = Root(name);
            go.transform.position = new Vector3(x, y, z);
            return go;
        }

    }
}
