// The scenes of three food-street games: Cake Drop, Pam Cake and Chef Club. Each holds its game's
// controller and what the controller's fields need beyond blank placeholders: the prefabs it
// copies (templates, as prefab assets are), the scene objects it turns on and off, and the
// balancing values set in the editor.
using System;
using System.Linq;
using UnityEngine;

namespace Host
{
    public static partial class SceneTable
    {
        static void RegisterCakePamChef()
        {
            StandIn.Player.RegisterScene("Callarix_CakeDrop", CakeDropScene);
            StandIn.Player.RegisterScene("Callarix_PamCake", PamCakeScene);
            StandIn.Player.RegisterScene("Callarix_ChefClub", ChefClubScene);
        }

        // A 5x8 grid of one-unit cells, centred on the origin; a column is 192 pixels wide on the
        // 1080x1920 screen, so a tap, a swipe (under half a column) and a drag read apart.
        static void CakeDropScene()
        {
            GameObject camera = GameCamera();
            CpcCommon();
            GameObject controller = Root("CakeDropController", "Callarix.CakeDrop.CakeDropController");
            const string type = "Callarix.CakeDrop.CakeDropController";
            Set(controller, type, "game", Scene("CakeDrop"));
            IntroText(controller, "CakeDrop1", "CakeDrop2", "CakeDrop3");
            Set(controller, type, "gameCamera", camera);
            Set(controller, type, "cakeParent", Child(controller, "Cakes"));
            Set(controller, type, "gridOrigin", new Vector2(-2f, -4f));
            Set(controller, type, "gridSize", new Vector2(1f, 1f));
            Set(controller, type, "scorePerCake", 10);
            Set(controller, type, "startingFallSpeed", 1f);
            Set(controller, type, "instantFallSpeed", 20f);
            Set(controller, type, "fallSpeedIncrease", 0.05f);
            Set(controller, type, "fallSpeedIncreaseOverTime", 0.01f);
            Set(controller, type, "minTimeBetweenCoinSpawns", 3f);

            // One cake prefab per colour, in CakeColors order; the match puff is a prefab too.
            Type colors = game.GetType(type + "+CakeColors");
            GameObject puff = Template("CakeDrop/CakeMatchParticle");
            string[] names = Enum.GetNames(colors);
            var cakes = new GameObject[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                GameObject cake = Template("CakeDrop/Cake" + names[i], "Callarix.CakeDrop.FallingCake", "UnityEngine.Animator");
                Set(cake, "Callarix.CakeDrop.FallingCake", "CakeColor", Enum.Parse(colors, names[i]));
                Set(cake, "Callarix.CakeDrop.FallingCake", "onMatchParticle", puff);
                Set(cake, "Callarix.CakeDrop.FallingCake", "wildCardGlow", cake.transform.Find("WildCardGlow")?.gameObject ?? CpcPart(cake, "WildCardGlow"));
                cakes[i] = cake;
            }
            Set(controller, type, "cakePrefabs", Components(game.GetType("Callarix.CakeDrop.FallingCake"), cakes));

            // The coin is a scene object the controller moves to a matched cake and drops.
            GameObject coin = Child(controller, "CakeDropCoin", "Callarix.CakeDrop.CakeDropCoin", "UnityEngine.Animator");
            Set(coin, "Callarix.CakeDrop.CakeDropCoin", "rootAnimator", coin);
            Set(controller, "Callarix.GameController", "coinPrefab", coin);

            // The next-cake preview: one cake per colour, the next one shown.
            GameObject ui = Root("CakeDropUI", "Callarix.CakeDrop.CakeDropUI");
            Set(ui, "Callarix.CakeDrop.CakeDropUI", "uiCakes", names.Select(n => Child(ui, "Next" + n, "UnityEngine.Animator")).ToArray());
        }

        // The plate sits near the bottom of a 10-unit-high view; pancakes appear 6 units above the
        // camera and are missed 6 units below it.
        static void PamCakeScene()
        {
            GameObject camera = GameCamera();
            CpcCommon();
            GameObject plate = Root("PancakePlate", "Callarix.PamCake.PancakePlate", "UnityEngine.Rigidbody2D", "UnityEngine.BoxCollider2D");
            plate.transform.position = new Vector3(0f, -3f, 0f);
            plate.GetComponent<BoxCollider2D>().isTrigger = true;
            Set(plate, "Callarix.PamCake.PancakePlate", "moveSpeed", 10f);
            Set(plate, "Callarix.PamCake.PancakePlate", "xMin", -2.5f);
            Set(plate, "Callarix.PamCake.PancakePlate", "xMax", 2.5f);

            GameObject controller = Root("PamCakeController", "Callarix.PamCake.PamCakeController");
            const string type = "Callarix.PamCake.PamCakeController";
            Set(controller, type, "game", Scene("PamCake"));
            IntroText(controller, "PamCake1", "PamCake2");
            Set(controller, type, "gameCamera", camera.transform);
            Set(controller, type, "pancakePlate", plate);
            Set(controller, type, "fallingPancakePrefabsBasic", Components(game.GetType("Callarix.PamCake.FallingPancake"), CpcPancake("PamCake/Pancake", false)));
            Set(controller, type, "fallingPancakePrefabsSpecial", Components(game.GetType("Callarix.PamCake.FallingPancake"), CpcPancake("PamCake/SpecialPancake", true)));
            Set(controller, type, "spawnHeight", 6f);
            Set(controller, type, "despawnHeight", 6f);
            Set(controller, type, "minSpawnX", -2f);
            Set(controller, type, "maxSpawnX", 2f);
            Set(controller, type, "startFallSpeed", 3f);
            Set(controller, type, "maxFallSpeed", 6f);
            Set(controller, type, "spawnRateStart", new Vector2(1.5f, 2.5f));
            Set(controller, type, "spawnRateMax", new Vector2(0.8f, 1.2f));
            Set(controller, type, "maxSpawnAtNPancakes", 25);
            Set(controller, type, "startMaxStackHeight", 5);
            Set(controller, type, "increaseHeightThresholds", new[] { 10, 20 });
            Set(controller, type, "pancakeThickness", 0.25f);
            Set(controller, type, "minTimeBetweenCoinSpawns", 3f);

            // The coin and its sparkle are scene objects the controller moves onto the stack.
            GameObject coin = Child(controller, "PamCakeCoin", "Callarix.PamCake.PamCakeCoin", "UnityEngine.Animator");
            GameObject sparkle = Child(controller, "CoinCollectVFX");
            Set(coin, "Callarix.PamCake.PamCakeCoin", "collectVFXPrefab", sparkle);
            Set(controller, type, "collectVFXPrefab", sparkle);
            Set(controller, "Callarix.GameController", "coinPrefab", coin);

            Root("SyrupSplash", "Callarix.PamCake.SyrupSplash");
            Root("PancakeStackCollider", "Callarix.PamCake.PancakeStackCollider", "UnityEngine.BoxCollider2D", "UnityEngine.PolygonCollider2D");

            // Three lives.
            GameObject ui = Root("PamCakeUI", "Callarix.PamCake.PamCakeUI");
            Set(ui, "Callarix.PamCake.PamCakeUI", "lives", new[] { 1, 2, 3 }.Select(i => Child(ui, "Life" + i, "UnityEngine.Animator").GetComponent<Animator>()).ToArray());
        }

        // A pancake prefab: it falls by its own script and is caught on contact.
        static GameObject CpcPancake(string path, bool special)
        {
            GameObject pancake = Template(path, "Callarix.PamCake.FallingPancake", "UnityEngine.Rigidbody2D", "UnityEngine.BoxCollider2D", "UnityEngine.Animator");
            pancake.GetComponent<BoxCollider2D>().isTrigger = true;
            Set(pancake, "Callarix.PamCake.FallingPancake", "pancakeAnimator", pancake);
            Set(pancake, "Callarix.PamCake.FallingPancake", "Special", special);
            return pancake;
        }

        // The camera looks down +z from the origin; the screen's collider (on the controller, which
        // the pies know by name) lies 1 unit ahead. Two chefs stand 5.5 units away: a pie in a chef's
        // hand is 4.5 units from the screen, inside the tap range (10) and in the green band.
        static void ChefClubScene()
        {
            GameObject camera = Root("Main Camera", "UnityEngine.Camera");
            camera.tag = "MainCamera";
            CpcCommon();
            GameObject controller = Root("ChefClubController", "Callarix.ChefClub.ChefClubController", "UnityEngine.BoxCollider");
            var screen = controller.GetComponent<BoxCollider>();
            screen.isTrigger = true;
            screen.center = new Vector3(0f, 0f, 1f);
            screen.size = new Vector3(4f, 6f, 0.1f);
            const string type = "Callarix.ChefClub.ChefClubController";
            Set(controller, type, "game", Scene("ChefClub"));
            IntroText(controller, "ChefClub1", "ChefClub2", "ChefClub3");
            Set(controller, type, "gameCamera", camera);
            Set(controller, type, "screenCollider", controller);
            Set(controller, type, "stopThrowingTimeLeft", 3f);
            Set(controller, type, "startTargetPieDistance", 10f);
            Set(controller, type, "targetPieDistance", 5f);
            Set(controller, type, "startCircleSize", 300f);
            Set(controller, type, "targetCircleSize", 100f);
            Set(controller, type, "firstPieResetTime", new Vector2(1f, 1.5f));
            Set(controller, type, "baseResetTime", new Vector2(2f, 3f));
            Set(controller, type, "resetTimeModifiers", new[] { new Vector2(0f, 0.5f), new Vector2(0f, 0.5f), new Vector2(0f, 0.5f), new Vector2(0f, 0.5f) });
            Set(controller, type, "minTimeBetweenCoinSpawns", 5f);
            Set(controller, type, "tapCircleGreen", Color.green);
            Set(controller, type, "tapCircleOrange", new Color(1f, 0.5f, 0f));
            Set(controller, type, "tapCircleRed", Color.red);

            // Three pies, each with its tap circle, and the coin thrown like a pie.
            GameObject splat = Template("ChefClub/PieSplat", "PieSplat");
            foreach (string part in new[] { "mainSplat", "slidingSplat", "iceCream" })
                Set(splat, "PieSplat", part, splat.transform.Find(part)?.gameObject ?? CpcPart(splat, part, "UnityEngine.SpriteRenderer"));
            GameObject[] pies = new[] { 1, 2, 3 }.Select(i => CpcPie(controller, "Pie" + i, splat)).ToArray();
            Set(controller, type, "thrownPies", Components(game.GetType("Callarix.ChefClub.ThrownPie"), pies));
            Set(controller, type, "thrownCoin", CpcPie(controller, "CoinPie", splat));
            Set(controller, type, "tapCircles", Components(game.GetType("TapCircle"), new[] { 1, 2, 3 }.Select(i => Child(controller, "TapCircle" + i, "TapCircle")).ToArray()));

            // The floating "+1", "+2", "+3" texts, indexed by the score earned less one.
            Set(controller, type, "scorePrefabs", Components(game.GetType("ChefClubScore"), new[] { 1, 2, 3 }.Select(i =>
            {
                GameObject text = Template("ChefClub/Score" + i, "TMPro.TextMeshProUGUI", "ChefClubScore");
                text.GetComponent<TMPro.TextMeshProUGUI>().text = "+" + i;
                return text;
            }).ToArray()));

            // Two chefs, each able to show either of two characters (one each, picked at random).
            Set(controller, type, "spawnPoints", Components(game.GetType("Callarix.ChefClub.ChefClubObralio"),
                CpcChef("ChefLeft", new Vector3(-1f, -1f, 5.5f), true),
                CpcChef("ChefRight", new Vector3(1f, -1f, 5.5f), false)));

            // The layer the floating scores are put on, under a canvas.
            GameObject canvas = Root("EffectsCanvas", "UnityEngine.Canvas");
            Child(canvas, "InGameEffects", "Callarix.UI_InGameEffects");
        }

        static GameObject CpcPie(GameObject controller, string name, GameObject splat)
        {
            GameObject pie = Child(controller, name, "UnityEngine.Rigidbody", "UnityEngine.SphereCollider", "Callarix.ChefClub.ThrownPie");
            const string type = "Callarix.ChefClub.ThrownPie";
            Set(pie, type, "splatPrefab", splat);
            Set(pie, type, "normalSpeed", 8f);
            Set(pie, type, "slowSpeed", 5f);
            Set(pie, type, "slowSpeedChance", 0.3f);
            Set(pie, type, "gravity", 9.8f);
            Set(pie, type, "color", new Color(1f, 0.9f, 0.8f));
            return pie;
        }

        static GameObject CpcChef(string name, Vector3 position, bool stationary)
        {
            GameObject chef = Root(name, "Callarix.ChefClub.ChefClubObralio");
            chef.transform.position = position;
            const string type = "Callarix.ChefClub.ChefClubObralio";
            GameObject[] models = new[] { 0, 1 }.Select(i => Child(chef, name + "Character" + i, "UnityEngine.Animator")).ToArray();
            Set(chef, type, "callarix", models);
            Set(chef, type, "callarixHands", models.Select(m => Child(m, "Hand").transform).ToArray());
            Set(chef, type, "walkSpeed", 1f);
            Set(chef, type, "turnSpeed", 5f);
            Set(chef, type, "minX", position.x - 1f);
            Set(chef, type, "maxX", position.x + 1f);
            Set(chef, type, "minWalkTime", 1f);
            Set(chef, type, "minThrowTime", 1f);
            Set(chef, type, "stationary", stationary);
            return chef;
        }

        // What every game scene here holds besides its own objects: the character renderer that
        // the game controllers and celebrations call.
        static void CpcCommon()
        {
            Root("ShopkinRendererController", "ShopkinRendererController");
        }

        // A part of a prefab: a child of the template, so it stays out of the scene.
        static GameObject CpcPart(GameObject prefab, string name, params string[] components)
        {
            GameObject part = Template(prefab.name + "/" + name, components);
            part.transform.SetParent(prefab.transform, false);
            return part;
        }
    }
}
