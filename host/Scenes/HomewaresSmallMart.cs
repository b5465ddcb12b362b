// The Homewares and Small Mart scenes: what each game's code needs beyond blank placeholders.
// Prefabs sit under an inactive "Prefabs" root, outside the running scene as prefab assets are;
// the copies the games make run.
using System;
using System.Collections.Generic;
using Callarix.HomeWares;
using Callarix.SmallMart;
using UnityEngine;

namespace Host
{
    public static partial class SceneTable
    {
        static void RegisterHomewaresSmallMart()
        {
            // Homewares, seen from above: figures walk down the belt (the y = 0 plane) towards -z;
            // the player drags one to a door. A figure reaching a door's leave area while held
            // walks out through it (OnLeaveDoor); reaching the exit behind it scores the door
            // (OnHitExit). Both are trigger contacts, from the host's hit.
            StandIn.Player.RegisterScene("Callarix_Homewares", () =>
            {
                GameObject camera = GameCamera();
                camera.GetComponent<Camera>().orthographicSize = 16f;
                camera.transform.position = new Vector3(0f, 20f, 0f);
                camera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
                Root("RaycastController", "Callarix.HomeWares.RaycastController");
                Root("ShopkinRendererController", "ShopkinRendererController");

                GameObject prefabs = Prefabs();

                // The walking base: body (tagged Player for the door triggers), the riser the
                // model stands on, and the dragger the touch ray hits.
                GameObject figure = Child(prefabs, "Obralio", "UnityEngine.Rigidbody", "UnityEngine.BoxCollider", "UnityEngine.AudioSource", "Callarix.HomeWares.Obralio", "Callarix.HomeWares.ObralioMover");
                figure.tag = "Player";
                GameObject riser = Child(figure, "Riser", "UnityEngine.Animator");
                GameObject dragger = Child(figure, "Dragger", "UnityEngine.BoxCollider", "Callarix.HomeWares.ObralioDragger");
                Set(figure, "Callarix.HomeWares.Obralio", "riserObject", riser);
                Set(figure, "Callarix.HomeWares.ObralioMover", "exitMoveSpeed", 6f);
                Set(dragger, "Callarix.HomeWares.ObralioDragger", "dragBounds", new RectSides { left = -9f, right = 9f, bottom = -15f, top = 13f });

                // One model per door group, each its own height, the coin last.
                string[] groups = { "Kettle", "Toaster", "Blender" };
                var models = new Transform[groups.Length + 1];
                for (int i = 0; i < groups.Length; i++)
                {
                    models[i] = Child(prefabs, groups[i], "UnityEngine.BoxCollider", "UnityEngine.Animator").transform;
                    models[i].GetComponent<BoxCollider>().size = new Vector3(1f, 2f + i, 1f);
                }
                GameObject coin = Child(prefabs, "HomewaresCoin", "UnityEngine.BoxCollider", "UnityEngine.Animator", "Callarix.HomeWares.HomewaresCoin");
                models[groups.Length] = coin.transform;

                // Door fronts, one per group; a door shows its success or failure animation.
                var doorFronts = new Transform[groups.Length];
                for (int i = 0; i < groups.Length; i++)
                {
                    GameObject front = Child(prefabs, groups[i] + "Door");
                    Child(front, "HomewaresDoorFail", "UnityEngine.Animator");
                    Child(front, "HomewaresDoorSuccess", "UnityEngine.Animator");
                    doorFronts[i] = front.transform;
                }

                GameObject controller = Root("HomewaresController", "HomewaresController");
                var homewares = controller.GetComponent<HomewaresController>();
                Set(controller, "Callarix.GameController", "game", Scenes.Homewares);
                IntroText(controller, "Homewares1", "Homewares2");

                // Two exit doors, at the belt's sides.
                var exits = new ExitDoor[2];
                string[] sides = { "Left", "Right" };
                for (int i = 0; i < 2; i++)
                {
                    float side = i == 0 ? -1f : 1f;
                    GameObject exit = Root("ExitDoor" + sides[i], "Callarix.HomeWares.ExitDoor");
                    exit.transform.position = new Vector3(8f * side, 0f, 2f);
                    GameObject banner = Child(exit, "Banner" + sides[i], "UnityEngine.MeshRenderer", "Callarix.HomeWares.Banner");
                    var images = new Texture2D[groups.Length];
                    for (int g = 0; g < groups.Length; g++)
                        images[g] = Resources.Load<Texture2D>("Homewares/Banner" + groups[g]);
                    Set(banner, "Callarix.HomeWares.Banner", "images", images);
                    GameObject spawn = Child(exit, "DoorSpawn");

                    GameObject doors = Child(exit, "Doors" + sides[i], "Callarix.HomeWares.Door");
                    Set(doors, "Callarix.HomeWares.Door", "left", Child(doors, "DoorHalfLeft", "UnityEngine.Animator"));
                    Set(doors, "Callarix.HomeWares.Door", "right", Child(doors, "DoorHalfRight", "UnityEngine.Animator"));

                    // The leave area in front of the door opens it and sends the held figure in.
                    GameObject leave = Child(exit, "LeaveDoor" + sides[i], "UnityEngine.SphereCollider", "Callarix.HomeWares.ObralioHitExitCallback", "Callarix.HomeWares.ObralioHitDoorOpener");
                    leave.GetComponent<SphereCollider>().isTrigger = true;
                    leave.GetComponent<SphereCollider>().radius = 1.5f;
                    var leaveCallback = leave.GetComponent<ObralioHitExitCallback>();
                    leaveCallback.callback = new HitDoorEvent();
                    leaveCallback.callback.AddListener(homewares.OnLeaveDoor);
                    Set(leave, "Callarix.HomeWares.ObralioHitDoorOpener", "door", doors);

                    // The exit behind the door, where the figure leaves the belt.
                    GameObject hitExit = Child(exit, "HitExit" + sides[i], "UnityEngine.BoxCollider", "Callarix.HomeWares.ObralioHitExitCallback");
                    hitExit.GetComponent<BoxCollider>().isTrigger = true;
                    hitExit.GetComponent<BoxCollider>().center = new Vector3(2f * side, 0f, 0f);
                    var exitCallback = hitExit.GetComponent<ObralioHitExitCallback>();
                    exitCallback.callback = new HitDoorEvent();
                    exitCallback.callback.AddListener(homewares.OnHitExit);

                    Set(exit, "Callarix.HomeWares.ExitDoor", "_banner", banner);
                    Set(exit, "Callarix.HomeWares.ExitDoor", "leaveDoorObject", leave);
                    Set(exit, "Callarix.HomeWares.ExitDoor", "hitExitObject", hitExit);
                    Set(exit, "Callarix.HomeWares.ExitDoor", "_doorSpawn", spawn.transform);
                    exits[i] = exit.GetComponent<ExitDoor>();
                }

                // The belt: figures come in at the top, walk to the top waypoints and on down to
                // the destination line, where one not sorted leaves the belt (a miss when its
                // group has a door).
                Transform Point(string name, float x, float z)
                {
                    GameObject point = Root(name);
                    point.transform.position = new Vector3(x, 0f, z);
                    return point.transform;
                }
                // Where the belt comes into view, across it: a figure walking through counts as on
                // the belt (ObralioMover's "Respawn" trigger), which the no-misses count needs.
                GameObject entry = Root("BeltEntry", "UnityEngine.BoxCollider");
                entry.tag = "Respawn";
                entry.transform.position = new Vector3(0f, 0f, 11f);
                entry.GetComponent<BoxCollider>().isTrigger = true;
                entry.GetComponent<BoxCollider>().size = new Vector3(10f, 2f, 1f);
                Set(controller, "HomewaresController", "basePrefab", figure);
                Set(controller, "HomewaresController", "shopkinPrefabs", models);
                Set(controller, "HomewaresController", "doorPrefabs", doorFronts);
                Set(controller, "HomewaresController", "spawnPositions", new[] { Point("SpawnTopLeft", -2f, 15f), Point("SpawnTopRight", 2f, 15f) });
                Set(controller, "HomewaresController", "walkPositions", new[] { Point("WalkTopLeft", -2f, 11f), Point("WalkTopRight", 2f, 11f) });
                Set(controller, "HomewaresController", "bottomSpawnPositions", new[] { Point("SpawnBottom", 0f, -6f) });
                Set(controller, "HomewaresController", "destXRange", new Callarix.HomeWares.Range { min = -5f, max = 5f });
                Set(controller, "HomewaresController", "destZPosition", -12f);
                Set(controller, "HomewaresController", "respawnTime", 2.5f);
                Set(controller, "HomewaresController", "maxXOffset", 1f);
                Set(controller, "HomewaresController", "maxPoolSize", 16);
                Set(controller, "HomewaresController", "maxInstancesPerShopkin", 4);
                Set(controller, "HomewaresController", "movementSpeeds", new[] { 1.5f, 2f, 2.5f });
                Set(controller, "HomewaresController", "bottomShopkinTurnAroundTime", 2f);
                Set(controller, "HomewaresController", "exitDoors", exits);
            });

            // Small Mart, seen from the front: a figure jumps onto the belt; the player's finger
            // (Fling, a trigger following the touch) picks it up and flings it. A figure reaching
            // the bag scores (ShopkinBag's trigger); one hitting the ground jumps off. The coin
            // figure is collected by touch. The contacts come from the host's hit.
            StandIn.Player.RegisterScene("Callarix_SmallMart", () =>
            {
                GameCamera().transform.position = new Vector3(8f, 0f, -10f);
                Root("ShopkinRendererController", "ShopkinRendererController");

                // Figure prefabs are switched off: the pool switches each copy on as it jumps in.
                GameObject prefabs = Prefabs();
                GameObject MartFigure(string name)
                {
                    GameObject go = Child(prefabs, name, "UnityEngine.Rigidbody", "UnityEngine.BoxCollider", "UnityEngine.Animator", "Callarix.SmallMart.Shopkin");
                    Set(go, "Callarix.SmallMart.Shopkin", "_animator", go);
                    go.SetActive(false);
                    return go;
                }
                GameObject figure = MartFigure("MartFigure");
                GameObject coin = MartFigure("MartCoin");
                coin.tag = "Coin";
                Set(coin, "Callarix.SmallMart.Shopkin", "isCoin", true);

                GameObject bag = Root("ShopkinBag", "UnityEngine.BoxCollider", "Callarix.SmallMart.ShopkinBag");
                bag.transform.position = new Vector3(15f, -0.3f, 0f);
                bag.GetComponent<BoxCollider>().isTrigger = true;
                Child(bag, "ShoppingBag", "UnityEngine.Animator");
                GameObject vortex = Root("Vortex", "UnityEngine.SphereCollider", "Callarix.SmallMart.Vortex");
                vortex.transform.position = new Vector3(15f, 3f, 0f);
                vortex.GetComponent<SphereCollider>().isTrigger = true;
                Set(vortex, "Callarix.SmallMart.Vortex", "vortexSpeed", 5f);
                Root("Ground", "UnityEngine.BoxCollider").transform.position = new Vector3(10f, -1f, 0f);
                GameObject tread = Root("ConveyorTread");
                tread.transform.position = new Vector3(6.4f, -0.3f, 0f);

                GameObject fling = Root("Fling", "UnityEngine.SphereCollider", "Callarix.SmallMart.Fling");
                fling.GetComponent<SphereCollider>().isTrigger = true;
                Set(fling, "Callarix.SmallMart.Fling", "dragXMin", -3f);
                Set(fling, "Callarix.SmallMart.Fling", "dragYMin", -0.3f);

                // The hand that shows how to fling after a while without a throw.
                Root("TutorialHand", "UnityEngine.MeshRenderer", "TutorialHand");

                // The screens that flash green on a bag landing and red near the end: the second
                // material slot flashes.
                GameObject FlashScreen(string name)
                {
                    GameObject go = Root(name, "UnityEngine.MeshRenderer");
                    go.GetComponent<MeshRenderer>().materials = new[] { new Material((Shader)null), new Material((Shader)null) };
                    return go;
                }

                GameObject controller = Root("SmallMartController", "Callarix.SmallMart.SmallMartController");
                const string type = "Callarix.SmallMart.SmallMartController";
                Set(controller, "Callarix.GameController", "game", Scenes.SmallMart);
                IntroText(controller, "SmallMart1", "SmallMart2");
                Set(controller, type, "_obralioBag", bag);
                Set(controller, type, "_conveyorTread", tread.transform);
                Set(controller, type, "_flingers", new[] { fling.GetComponent<Fling>() });
                Set(controller, type, "_obralioCoinPrefab", coin);
                Set(controller, type, "obralioPoolCount", 5);
                Set(controller, type, "gravity", new Vector3(0f, -9.81f, 0f));
                Set(controller, type, "obralioData", new ShopkinData
                {
                    prefabs = new List<Transform> { figure.transform },
                    shopkinInitMove = new ObralioInitMove { sourcePos = ObralioProperties.InitialPosition, targetPos = ObralioProperties.TargetPosition, moveTime = 0.8f },
                });
                Set(controller, type, "_greenScreen", FlashScreen("GreenScreen"));
                Set(controller, type, "_redScreen", FlashScreen("RedScreen"));

                var onBag = new ShopkinEvent();
                onBag.AddListener(controller.GetComponent<SmallMartController>().OnLootLandOnbag);
                bag.GetComponent<ShopkinBag>().onLootLandOnbag = onBag;
            });
        }
    }
}
