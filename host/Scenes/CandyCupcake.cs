// The Candy Shop and Cupcake Shop scenes: what each game's code needs beyond blank placeholders.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
    public static partial class SceneTable
    {
        static void RegisterCandyCupcake()
        {
            // Candy falls from a pool onto the bag the player drags. A candy entering the bag's
            // mouth is caught (BagEntryTrigger marks it, OnCandyHit hands it to CollectCandy); one
            // reaching the floor is dropped (DespawnCandy). The contacts come from the host's hit.
            StandIn.Player.RegisterScene("Callarix_CandyShop", () =>
            {
                GameCamera();
                Root("ShopkinRendererController", "ShopkinRendererController");
                Root("TutorialHand", "UnityEngine.MeshRenderer", "TutorialHand");

                const string controllerType = "Callarix.CandyShop.CandyShopController";
                GameObject controller = Root("CandyShopController", controllerType);
                Set(controller, "Callarix.GameController", "game", Scene("CandyShop"));
                IntroText(controller, "CandyShop1", "CandyShop2");
                Type characterType = game.GetType("ShopkinRendererController+RendererCharacter");
                Array characters = Array.CreateInstance(characterType, 1);
                characters.SetValue(Enum.Parse(characterType, "Poppette"), 0);
                Set(controller, controllerType, "inGameCharacters", characters);
                Set(controller, controllerType, "candySpawnRangeX", new Vector2(-80f, 80f));
                Set(controller, controllerType, "candySpawnHeight", 200f);
                Set(controller, controllerType, "candySpawnSpeedRange", new Vector2(1f, 3f));
                Set(controller, controllerType, "candyRespawnTime", 1f);
                Set(controller, controllerType, "candyMaxSpin", 100f);

                // The pools: four of each candy and two fish to catch, two coins.
                Type candyType = game.GetType("Callarix.CandyShop.Candy");
                Type groupType = game.GetType("Callarix.CandyShop.CandyShopUI+CandyGroup");
                GameObject candies = Root("Candies");
                IList candyPool = (IList)Activator.CreateInstance(typeof(System.Collections.Generic.List<>).MakeGenericType(candyType));
                IList coinPool = (IList)Activator.CreateInstance(typeof(System.Collections.Generic.List<>).MakeGenericType(candyType));
                foreach (string group in new[] { "Chocolate", "Heart", "Sweet", "Lollypop", "Fish", "Coin" })
                {
                    int count = group == "Fish" || group == "Coin" ? 2 : 4;
                    for (int i = 1; i <= count; i++)
                    {
                        GameObject candy = Child(candies, group + i, "UnityEngine.Rigidbody2D", "UnityEngine.CircleCollider2D", candyType.FullName);
                        Set(candy, candyType.FullName, "group", Enum.Parse(groupType, group));
                        candy.SetActive(false);
                        (group == "Coin" ? coinPool : candyPool).Add(candy.GetComponent(candyType));
                    }
                }
                Set(controller, controllerType, "candyPool", candyPool);
                Set(controller, controllerType, "coinPool", coinPool);

                const string bagType = "Callarix.CandyShop.CandyBag";
                GameObject bag = Root("CandyBag", "UnityEngine.Rigidbody2D", bagType);
                bag.transform.position = new Vector3(0f, -120f, 0f);
                Set(bag, bagType, "moveSpeed", 300f);
                Set(bag, bagType, "xBounds", 80f);
                GameObject fish = Child(bag, "DeadFish", "UnityEngine.Rigidbody");
                fish.SetActive(false);
                Set(bag, bagType, "deadFish", new System.Collections.Generic.List<GameObject> { fish });
                Set(controller, controllerType, "candyBag", bag);

                GameObject entry = Child(bag, "BagEntry", "UnityEngine.BoxCollider2D", "Callarix.CandyShop.BagEntryTrigger", "Callarix.CandyShop.OnCandyHit");
                entry.GetComponent<Collider2D>().isTrigger = true;
                OnCandy(entry, controller.GetComponent(game.GetType(controllerType)), "CollectCandy");
                GameObject vortex = Child(bag, "Vortex", "UnityEngine.CircleCollider2D", "Callarix.CandyShop.Vortex");
                vortex.GetComponent<Collider2D>().isTrigger = true;
                Set(vortex, "Callarix.CandyShop.Vortex", "vortexSpeed", 50f);

                GameObject floor = Root("Floor", "UnityEngine.BoxCollider2D", "Callarix.CandyShop.OnCandyHit");
                floor.transform.position = new Vector3(0f, -200f, 0f);
                floor.GetComponent<Collider2D>().isTrigger = true;
                OnCandy(floor, controller.GetComponent(game.GetType(controllerType)), "DespawnCandy");

                // The request image shows one sprite per candy group, in the enum's order.
                GameObject canvas = Root("Canvas", "UnityEngine.Canvas");
                GameObject ui = Child(canvas, "CandyShopUI", "Callarix.CandyShop.CandyShopUI");
                string[] groups = Enum.GetNames(groupType);
                Sprite[] sprites = new Sprite[groups.Length];
                for (int i = 0; i < groups.Length; i++)
                    sprites[i] = Resources.Load<Sprite>("CandyShop/" + groups[i]);
                Set(ui, "Callarix.CandyShop.CandyShopUI", "candyImages", sprites);
            });

            // The cupcake is made in steps, each a state the state controller runs in turn: beat
            // the butter, stir, fill the tray, bake, pick the frosting (CupcakeUI's
            // OnSelectDecoration, one button per choice), pipe it, pick the topping, brush it on.
            // The score is 1 plus each part that matches the customer's order.
            StandIn.Player.RegisterScene("Callarix_CupcakeShop", () =>
            {
                Root("Main Camera", "UnityEngine.Camera").tag = "MainCamera";
                Root("ShopkinRendererController", "ShopkinRendererController");
                Root("TutorialHand", "UnityEngine.MeshRenderer", "TutorialHand");
                Root("AudioController", "AudioController");

                const string controllerType = "Callarix.CupcakeShop.CupcakeMasterController";
                GameObject controller = Root("CupcakeMasterController", controllerType);
                Set(controller, "Callarix.GameController", "game", Scene("CupcakeShop"));
                IntroText(controller, "CupcakeShop");

                // The order card: its frosting and topping take the colour of the order.
                const string managerType = "Callarix.CupcakeShop.CupcakeShopCupcakeManager";
                GameObject manager = Root("CupcakeManager", managerType);
                Set(manager, managerType, "ocFrosting", Child(manager, "OrderFrosting", "UnityEngine.MeshRenderer"));
                Set(manager, managerType, "ocToppings", Child(manager, "OrderToppings", "UnityEngine.MeshRenderer"));

                // A bonus coin may come out in each step; it pays itself out after a while.
                GameObject coin = Template("CupcakeShop/BonusCoin", "UnityEngine.Animator", "Callarix.CupcakeShop.CupCakeBonusCoin");
                Set(coin, "Callarix.CupcakeShop.CupCakeBonusCoin", "rootAnimator", coin);
                Set(coin, "Callarix.CupcakeShop.CupCakeBonusCoin", "effectTransform", coin.transform);
                Set(coin, "Callarix.CupcakeShop.CupCakeBonusCoin", "collectVFX", Resources.Load<GameObject>("CupcakeShop/CollectVFX"));

                // The steps, in the order the game plays them, each a state under the state
                // controller with what the player works with in it: the butter to beat, the spoon
                // to stir, the tray's wrapper to pop and the batter to pour into it, the oven's
                // dial to turn, the frosting and topping to pick, the piping bag to frost with and
                // the brush to drag over the topping's spots. Every step looks from one view.
                const string ns = "Callarix.CupcakeShop.";
                GameObject states = Root("States", ns + "CupcakeShopStateController");
                GameObject view = Root("KitchenView");
                view.transform.position = new Vector3(0f, 0f, -10f);
                GameObject Step(string name)
                {
                    GameObject step = Child(states, name, ns + "CupcakeShopState" + name);
                    Set(step, ns + "CupcakeShopState", "cameraPosition", view.transform);
                    Set(step, ns + "CupcakeShopState", "coinPrefab", coin);
                    return step;
                }
                GameObject Tool(GameObject step, string name, string type, params string[] components)
                {
                    GameObject go = Child(step, name, components.Append(ns + type).ToArray());
                    Set(go, ns + type, "state", step);
                    return go;
                }
                GameObject butter = Step("Butter"), stir = Step("Stir"), tray = Step("Tray"), oven = Step("Oven");
                GameObject frosting = Step("SelectFrosting"), applyFrosting = Step("ApplyFrosting");
                GameObject topping = Step("SelectTopping"), applyTopping = Step("ApplyTopping");
                Set(butter, ns + "CupcakeShopState", "ingredients", new[] { Tool(butter, "ButterStick", "CupcakeMixingObjectButter", "UnityEngine.BoxCollider", "UnityEngine.ParticleSystem") });
                Set(stir, ns + "CupcakeShopState", "ingredients", new[] { Tool(stir, "Spoon", "CupcakeMixingObjectSpoon", "UnityEngine.BoxCollider") });

                GameObject wrapper = Tool(tray, "CupcakeWrapper", "CupcakeIngredientCupcakeWrapper", "UnityEngine.BoxCollider");
                Set(wrapper, ns + "CupcakeIngredientCupcakeWrapper", "wrapperFlat", Child(wrapper, "WrapperFlat"));
                Set(wrapper, ns + "CupcakeIngredientCupcakeWrapper", "wrapperPressed", Child(wrapper, "WrapperPressed"));
                GameObject batter = Tool(tray, "Batter", "CupcakeIngredientCupcakeBatter", "UnityEngine.Rigidbody", "UnityEngine.BoxCollider");
                Set(batter, ns + "CupcakeIngredientCupcakeBatter", "riseAnimationDelays", new[] { 0.5f });
                GameObject cupcakeTray = Child(tray, "CupcakeTray", "UnityEngine.BoxCollider", ns + "CupcakeShopTargetObject");
                cupcakeTray.GetComponent<BoxCollider>().isTrigger = true;
                Set(tray, ns + "CupcakeShopState", "targetObject", cupcakeTray);
                Set(tray, ns + "CupcakeShopState", "ingredients", new[] { wrapper, batter });

                // The dial starts turned to 180 degrees; the player turns it down past 105.
                GameObject dial = Tool(oven, "OvenDial", "CupcakeShopOven", "UnityEngine.BoxCollider");
                dial.transform.eulerAngles = new Vector3(0f, 0f, 180f);
                Set(oven, ns + "CupcakeShopStateOven", "camPosInternal", view.transform);
                Set(oven, ns + "CupcakeShopState", "ingredients", new[] { dial });

                GameObject cupcake = Root("Cupcake", ns + "CupcakeShopCupcakeWithAnim");
                Child(cupcake, "CupcakeCollider", "UnityEngine.BoxCollider");
                Set(applyFrosting, ns + "CupcakeShopStateApplyFrosting", "cupcake", cupcake);
                Set(applyFrosting, ns + "CupcakeShopState", "ingredients", new[] { Tool(applyFrosting, "PipingBag", "CupcakeMixingObjectPipingBag", "UnityEngine.BoxCollider") });
                Set(topping, ns + "CupcakeShopStateSelectTopping", "cupcake", cupcake);

                // The brush paints the topping on the spots its ray meets (layer 13); every
                // topping has its own spots and brush texture, in the state's order.
                const string applyType = ns + "CupcakeShopStateApplyTopping";
                Set(applyTopping, applyType, "cupcake", cupcake);
                Child(applyTopping, "Brush", "UnityEngine.Rigidbody", "UnityEngine.BoxCollider", "UnityEngine.MeshRenderer", ns + "CupcakeShopToppingBrush");
                string[] brushes = { "Strawberries", "BlueBerries", "ChocolateChips", "WhiteChocolateChips", "BarSprinkles", "RoundSprinkles", "Glitter" };
                Set(applyTopping, applyType, "brushTextures", brushes.Select(n => Resources.Load<Texture2D>("CupcakeShop/Brush" + n)).ToArray());
                foreach (string field in new[] { "strawberry", "blueberry", "chocChip", "whiteChocChip", "roundSprinkles", "barSprinkles", "glitter" })
                {
                    GameObject[] spots = Enumerable.Range(1, 2).Select(i => Tool(applyTopping, field + "Spot" + i, "CupcakeIngredientTopping", "UnityEngine.BoxCollider", "UnityEngine.MeshRenderer")).ToArray();
                    foreach (GameObject spot in spots)
                        spot.layer = 13;
                    Set(applyTopping, applyType, field + "Ingredients", spots);
                }

                Type stateType = game.GetType(ns + "CupcakeShopState");
                GameObject[] order = { butter, stir, tray, oven, frosting, applyFrosting, topping, applyTopping };
                Set(states, ns + "CupcakeShopStateController", "states", Components(stateType, order));

                // The trays: one button per frosting and topping, named as OnSelectDecoration
                // takes them; the order card's pictures are listed in the order enums' order.
                GameObject canvas = Root("Canvas", "UnityEngine.Canvas");
                GameObject ui = Child(canvas, "CupcakeUI", "CupcakeUILeftTray", "CupcakeUIRightChar", "Callarix.CupcakeShop.CupcakeUI");
                GameObject temp = Child(ui, "TempButton");
                Set(ui, "Callarix.CupcakeShop.CupcakeUI", "tempButtonLabel", Child(temp, "TempButtonLabel", "UnityEngine.UI.Text"));
                string[] frostings = { "Magenta", "LightPink", "Blue", "Green", "Purple", "Orange", "Yellow" };
                string[] toppings = { "Strawberries", "ChocolateChips", "RoundSprinkles", "BarSprinkles", "Glitter", "BlueBerries", "WhiteChocolateChips" };
                Set(ui, "Callarix.CupcakeShop.CupcakeUI", "frostingSprites", frostings.Select(n => Resources.Load<Sprite>("CupcakeShop/" + n)).ToArray());
                Set(ui, "Callarix.CupcakeShop.CupcakeUI", "toppingSprites", toppings.Select(n => Resources.Load<Sprite>("CupcakeShop/" + n)).ToArray());
                Set(ui, "CupcakeUILeftTray", "frostingTrayItems", TrayButtons(ui, "FrostingTray", frostings));
                Set(ui, "CupcakeUILeftTray", "toppingTrayItems", TrayButtons(ui, "ToppingTray", toppings));
            });
        }

        // The tray's buttons, each calling CupcakeUI.OnSelectDecoration with its name.
        static Animator[] TrayButtons(GameObject ui, string trayName, string[] names)
        {
            GameObject tray = Child(ui, trayName);
            Component target = ui.GetComponent(game.GetType("Callarix.CupcakeShop.CupcakeUI"));
            MethodInfo select = target.GetType().GetMethod("OnSelectDecoration");
            return names.Select(name =>
            {
                GameObject go = Child(tray, name, "UnityEngine.UI.Button", "UnityEngine.Animator");
                go.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => select.Invoke(target, new object[] { name }));
                return go.GetComponent<Animator>();
            }).ToArray();
        }

        // Links an OnCandyHit's event to the named method of the controller, as the inspector does.
        static void OnCandy(GameObject go, Component target, string method)
        {
            Component hit = go.GetComponent(game.GetType("Callarix.CandyShop.OnCandyHit"));
            FieldInfo field = hit.GetType().GetField("onCandyEnter");
            object onEnter = field.GetValue(hit) ?? Activator.CreateInstance(field.FieldType);
            field.SetValue(hit, onEnter);
            Type candyType = game.GetType("Callarix.CandyShop.Candy");
            Type actionType = typeof(UnityEngine.Events.UnityAction<>).MakeGenericType(candyType);
            Delegate call = Delegate.CreateDelegate(actionType, target, target.GetType().GetMethod(method, new[] { candyType }));
            onEnter.GetType().GetMethod("AddListener").Invoke(onEnter, new object[] { call });
        }
    }
}
