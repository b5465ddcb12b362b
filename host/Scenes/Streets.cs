// The Shopville map and its streets: what the hub code needs beyond blank placeholders.
// The map (Shopville) is registered again here, with the coordinator's entry copied in (camera,
// hub, IAPSpecialsManager), plus what the map's code reaches: the camera's OverworldCameraRayCaster
// and OverworldCameraController, and one street icon (HubInteractableOverworld) per street. A tap
// on an icon reaches its Interact through an EventTrigger, as wired in the editor (`click
// MainStreetIcon`). Each street (Callarix_<Street>) holds a HubController (LilSecretsStreetHub on
// Lil Secrets Street), the camera with CameraPan following a CamScroll, one building per store
// that stands on the street (Resources/StoreSettings) and the wrappers over the two shops opened by
// a purchase (Fashion Boutique, Item Hunt), three props that can hide a coin, the
// locket locations and the spots where characters walk. A tap on a street object goes through
// CameraPan's raycast; from the host, `click <Game>Building`, `send Prop1 Interact`.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Host
{
    public static partial class SceneTable
    {
        static readonly string[] streets = { "MainStreet", "FashionStreet", "FoodStreet", "PartyStreet", "VacationStreet", "LilSecretsStreet" };
        // The map's icons: the streets and the event street (its scene is in EventGames.cs).
        static readonly string[] mapStreets = streets.Concat(new[] { "EventStreet" }).ToArray();

        // The twelve locket locations (UnlockManager draws three of 0..11), spread over the streets
        // outside Lil Secrets Street.
        static readonly int[][] locketLocations = { new[] { 0, 1, 2 }, new[] { 3, 4 }, new[] { 5, 6 }, new[] { 7, 8, 9 }, new[] { 10, 11 }, new int[0] };

        static void RegisterStreets()
        {
            // The locket panel (master scene) shows the three lockets, each with its check box and
            // its picture (one of LocketSprites), and its submit button (LocketSubmitButton).
            UnityEngine.SceneManagement.SceneManager.sceneLoaded += (loaded, mode) =>
            {
                GameObject panel = loaded.name == "MasterScene" ? GameObject.Find("PanelCanvas")?.transform.Find("LilSecretsLocketPanel")?.gameObject : null;
                if (panel == null)
                    return;
                Type toggle = game.GetType("SpriteToggle");
                Array lockets = Array.CreateInstance(toggle, 3), boxes = Array.CreateInstance(toggle, 3);
                var images = new UnityEngine.UI.Image[3];
                for (int i = 0; i < 3; i++)
                {
                    GameObject locket = Child(panel, "LocketToggle" + (i + 1), "SpriteToggle");
                    GameObject box = Child(panel, "LocketCheckBox" + (i + 1), "SpriteToggle");
                    StandIn.Placeholders.Fill(locket);
                    StandIn.Placeholders.Fill(box);
                    lockets.SetValue(locket.GetComponent(toggle), i);
                    boxes.SetValue(box.GetComponent(toggle), i);
                    images[i] = Child(panel, "LocketImage" + (i + 1), "UnityEngine.UI.Image").GetComponent<UnityEngine.UI.Image>();
                }
                Set(panel, "LilSecretsLocketPanel", "Lockets", lockets);
                Set(panel, "LilSecretsLocketPanel", "CheckBoxes", boxes);
                Set(panel, "LilSecretsLocketPanel", "LocketImages", images);
                Set(panel, "LilSecretsLocketPanel", "LocketSprites", Enumerable.Range(1, 3).Select(i => Resources.Load<Sprite>("LilSecrets/Locket" + i)).ToArray());
                // Its submit button closes it.
                DestroyBlank(panel.transform, "submitButton");
                GameObject submit = Child(panel, "LocketSubmitButton");
                PressMessage(submit, "Close");
                Set(panel, "LilSecretsLocketPanel", "submitButton", submit);
            };

            StandIn.Player.RegisterScene("Shopville", () =>
            {
                GameObject camera = Root("Main Camera", "UnityEngine.Camera");
                camera.tag = "MainCamera";
                GameObject hub = Root("OverworldHubController", "Callarix.Hub.OverworldHubController");
                // The hub's game id, as set in the scene: GameController.Start makes it currentGame.
                Set(hub, "Callarix.GameController", "game", Scene("Shopville"));
                // Fetches the specials for the IAP panel, which exists once the hub has reloaded the panels.
                Root("IAPSpecialsManager", "IAPSpecialsManager");
                // A hub has no round countdown (GameController.Countdown needs a game HUD).
                Set(hub, "Callarix.GameController", "hasCountdown", false);

                // The map's camera: moved by the ray caster's pans, dragged by the controller.
                Add(camera, "OverworldCameraRayCaster");
                Add(camera, "OverworldCameraController");
                GameObject map = Root("Map");
                Type iconType = game.GetType("Callarix.Hub.HubInteractableOverworld");
                Array icons = Array.CreateInstance(iconType, mapStreets.Length);
                for (int i = 0; i < mapStreets.Length; i++)
                {
                    string type = mapStreets[i] == "LilSecretsStreet" ? "Callarix.Hub.HubInteractableLilSecretsOverworld" : iconType.FullName;
                    GameObject icon = Child(map, mapStreets[i] + "Icon", "UnityEngine.Animator", "UnityEngine.BoxCollider", type, "UnityEngine.EventSystems.EventTrigger");
                    icon.transform.position = new Vector3(i * 10f, 0f, 10f);
                    Set(icon, iconType.FullName, "street", Scene(mapStreets[i]));
                    Component interactable = icon.GetComponent(iconType);
                    OnTap(icon, interactable, "Interact");
                    // The pin over the icon of a street quest's giver.
                    PressMessage(Child(icon, "QuestHolder", "QuestHolderOverworld"), "OpenQuestPopupPanel");
                    icons.SetValue(interactable, i);
                    if (mapStreets[i] == "LilSecretsStreet")
                        Set(icon, type, "lockedColor", new Color(0.5f, 0.5f, 0.5f, 1f));
                }
                Set(camera, "OverworldCameraRayCaster", "overworldLocations", icons);
            });

            foreach (string street in streets)
            {
                string name = street;
                StandIn.Player.RegisterScene("Callarix_" + name, () => Street(name));
            }
        }

        // A street's camera, panned by CameraPan along a CamScroll that runs from -10 to maxX (soft
        // ends 10 inside), and the character renderer.
        static GameObject StreetCamera(float maxX, out GameObject follow)
        {
            GameObject camera = Root("Main Camera", "UnityEngine.Camera");
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0f, 5f, -20f);
            Add(camera, "UnityEngine.Rigidbody");
            Add(camera, "Callarix.Hub.CameraPan");
            follow = Root("CameraFollow", "CamScroll");
            follow.transform.position = camera.transform.position;
            Set(follow, "CamScroll", "minX", -10f);
            Set(follow, "CamScroll", "softMinX", 0f);
            Set(follow, "CamScroll", "maxX", maxX);
            Set(follow, "CamScroll", "softMaxX", maxX - 10f);
            Set(camera, "Callarix.Hub.CameraPan", "followObject", follow);
            Set(camera, "Callarix.Hub.CameraPan", "velocityScalar", 5f);
            Root("ShopkinRendererController", "ShopkinRendererController");
            return camera;
        }

        // Per shop opened by a purchase: HubController's field for its wrapper, and the help button
        // on the wrapper with the method a tap calls.
        static readonly Dictionary<string, string[]> wrappers = new Dictionary<string, string[]>
        {
            ["FashionBoutique"] = new[] { "fashionBoutiqueWrapper", "HubFashionUnlockHelpButton", "ShowHelpMessage" },
            ["ItemHunt"] = new[] { "itemHuntWrapper", "ItemHuntUnlockHelpButton", "OnClick" },
        };

        // A tap on a scene object reaches the method through an EventTrigger, as wired in the editor.
        static void OnTap(GameObject go, Component target, string method)
        {
            var tap = new EventTrigger.Entry { eventID = EventTriggerType.PointerClick };
            tap.callback.AddListener(data => target.GetType().GetMethod(method).Invoke(target, null));
            go.GetComponent<EventTrigger>().triggers.Add(tap);
        }

        static void Street(string street)
        {
            string hubType = street == "LilSecretsStreet" ? "Callarix.Hub.LilSecretsStreetHub" : "Callarix.Hub.HubController";

            GameObject camera = StreetCamera(70f, out GameObject follow);

            GameObject hub = StreetHub("HubController", hubType, Scene(street), camera, follow, out GameObject streetScene);

            // Characters walk at four spots; their prefabs are Resources "HubCallarix/<name>" (the
            // character with a coin is "HubCallarix/ShopkinCoin").
            Transform[] spots = Enumerable.Range(0, 4).Select(i =>
            {
                GameObject spot = Child(streetScene, "ShopkinPosition" + i);
                spot.transform.position = new Vector3(i * 15f + 5f, 0f, 0f);
                return spot.transform;
            }).ToArray();
            Set(hub, "Callarix.Hub.HubController", "shopkinPositions", spots);
            Set(hub, "Callarix.Hub.HubController", "totalShopkinCount", 3);
            Set(hub, "Callarix.Hub.HubController", "totalShopkinCountOldDevice", 2);
            Set(hub, "Callarix.Hub.HubController", "callarix", new[] { "AppleBlossom", "CheekyChocolate", "KookieCookie", "PoppyCorn" });
            Set(hub, "Callarix.Hub.HubController", "priorityCallarix", new string[0]);

            // One building per store on this street, ten units apart.
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", "StoreSettings");
            int n = 0;
            foreach (string file in Directory.GetFiles(folder, "*.json").OrderBy(f => f))
            {
                JObject store = JObject.Parse(File.ReadAllText(file));
                if ((string)store["Street"] != street)
                    continue;
                string gameName = (string)store["Game"];
                GameObject building = Child(streetScene, gameName + "Building", "UnityEngine.Animator", "UnityEngine.BoxCollider", "Callarix.Hub.HubInteractableBuilding");
                building.transform.position = new Vector3(n++ * 10f, 0f, 5f);
                Set(building, "Callarix.Hub.HubInteractableBuilding", "game", Scene(gameName));
                Child(building, "LockedSign").SetActive(false);
                Set(building, "Callarix.Hub.HubInteractableBuilding", "lockedSign", building.transform.Find("LockedSign").gameObject);

                // The shops opened by a purchase stand in their wrapper until it is bought; its
                // collider encloses the shop, so a tap reaches the wrapper's help button.
                if (wrappers.TryGetValue(gameName, out string[] wrap))
                {
                    GameObject wrapper = Child(streetScene, gameName + "Wrapper", "UnityEngine.BoxCollider", wrap[1], "UnityEngine.EventSystems.EventTrigger");
                    wrapper.transform.position = building.transform.position;
                    wrapper.GetComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
                    OnTap(wrapper, wrapper.GetComponent(game.GetType(wrap[1])), wrap[2]);
                    Set(hub, "Callarix.Hub.HubController", wrap[0], wrapper);
                }
            }

            // Props: bins, benches, planters; each may hide a coin.
            for (int i = 1; i <= 3; i++)
            {
                GameObject prop = Child(streetScene, "Prop" + i, "UnityEngine.Animator", "UnityEngine.BoxCollider", "Callarix.Hub.HubInteractableProp");
                prop.transform.position = new Vector3(i * 12f, 0f, 2f);
            }

            // The locket locations of this street.
            foreach (int id in locketLocations[Array.IndexOf(streets, street)])
            {
                GameObject locket = Child(streetScene, "Locket" + id, "UnityEngine.Animator", "UnityEngine.BoxCollider", "Callarix.Hub.Locket");
                locket.transform.position = new Vector3(id * 5f, 1f, 3f);
                Set(locket, "Callarix.Hub.Locket", "locketLocationID", id);
            }
        }
    }
}
