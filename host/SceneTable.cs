// The scene table: per scene name, the root objects and components it holds and the few fields a
// job needs set by hand. Blank placeholders fill the rest. Components are named by type name, so a
// class that is not in the build yet leaves its object bare instead of stopping the start.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
    // The games' and streets' scenes are in host/Scenes/, one file each: a static method of this
    // class named Register<Name>, called by Register.
    public static partial class SceneTable
    {
        public const string FirstScene = "StartScene";

        // The panels that sit on the screen's edge (the HUDs, their counters and bars, the cafe's
        // customising strip, which leaves the cafe's slots free to tap); every other open panel
        // fills the screen and takes the taps on what lies beneath it.
        public static readonly string[] ScreenEdgePanels = { "HUDPanel", "BlindBoxPanel", "PlayerLevelPanel", "InGameHUDPanel", "GemPanel", "CollectorsCoinPanel", "CafeCustomisationPanel" };

        static readonly Assembly game = Assembly.Load("Game");

        // The persistent objects of the master scene, one object each. A singleton that reads
        // another in its Awake comes after it (QuestController reads EventController).
        static readonly string[] masterSingletons =
        {
            "MasterController", "PlayerController", "PlayerCurrency", "PlayerLevelController",
            "StoreSettingsController", "TutorialManager", "EventController", "QuestController",
            "TrophyController", "GiftController", "FurnitureManager", "IAPController",
            "AdventCalendarController", "EmailController", "NotificationManager", "CoroutineHelper",
            "SwitchTextMeshToText",
        };

        public static void Register()
        {
            StandIn.Player.RegisterScene(FirstScene, () =>
            {
                Root("EventSystem", "UnityEngine.EventSystems.EventSystem");
                GameObject controller = Root("StartSceneController", "StartSceneController");
                GameObject canvas = Root("Canvas", "UnityEngine.Canvas");
                GameObject splash = Child(canvas, "SplashLoadingPanel", "SplashLoadingPanel");
                GameObject info = Child(canvas, "AppInformationPanel", "AppInformationPanel");
                GameObject gate = Child(canvas, "ParentGatePanel", "ParentGatePanel");
                info.SetActive(false);
                gate.SetActive(false);
                Set(controller, "StartSceneController", "splashScreenPanel", splash);
                Set(controller, "StartSceneController", "infoPanel", info);
                Set(controller, "StartSceneController", "parentGate", gate);
                // The player accepts the information with its close button.
                Button(info, "AppInformationCloseButton", "Close");
            });
            StandIn.Player.RegisterScene("MasterScene", () =>
            {
                // One root: MasterController keeps its whole root alive across scene loads
                // (PersistentSingleton), so the plain singletons live on as its children.
                GameObject master = Root("MasterController", "MasterController");
                Master(master, masterSingletons.Skip(1).ToDictionary(name => name, name => Child(master, name, name)));
                GameObject canvas = Root("PanelCanvas", "UnityEngine.Canvas", "PanelManager");
                Type panel = game.GetType("Panel");
                if (panel == null)
                    return;
                foreach (Type type in game.GetTypes().Where(t => panel.IsAssignableFrom(t) && !t.IsAbstract).OrderBy(t => t.Name))
                {
                    GameObject go = Child(canvas, type.Name, type.FullName);
                    // Panels start hidden; PanelManager.ReloadAllPanels shows the ones it should.
                    go.SetActive(false);
                }
                // The tab pages sit under their tab panel, which finds them among its children.
                Type page = game.GetType("TabSubPanel");
                foreach (Type type in game.GetTypes().Where(t => page.IsAssignableFrom(t) && !t.IsAbstract && t != page).OrderBy(t => t.Name))
                {
                    Transform owner = canvas.transform.Find(type.Name.StartsWith("IAP") ? "IAPPanel" : "QuestPanel");
                    if (owner != null)
                        Child(owner.gameObject, type.Name, type.FullName);
                    if (owner != null && type.Name == "IAPSpecialsSubPanel")
                        SpecialTiles(owner.Find(type.Name).gameObject);
                }
                Hud(canvas);
            });
            foreach (MethodInfo area in typeof(SceneTable).GetMethods(BindingFlags.Static | BindingFlags.NonPublic).Where(m => m.Name.StartsWith("Register")))
                area.Invoke(null, null);
            // The master canvas in the editor's order, the order Unity draws and hit-tests its panels
            // in: the screens, the pop-ups over them (Modal, as the areas above set them), then the
            // panels opened over pop-ups, bottom to top: the gift's double offer over the gift, the
            // parent gate over the ad offers, the dialog over all.
            UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) =>
            {
                Transform canvas = scene.name == "MasterScene" ? GameObject.Find("PanelCanvas")?.transform : null;
                if (canvas == null)
                    return;
                foreach (Panel panel in canvas.Cast<Transform>().Select(t => t.GetComponent<Panel>()).Where(p => p != null && p.panelShowType == Panel.PanelShowType.Modal).ToArray())
                    panel.transform.SetAsLastSibling();
                foreach (string panel in new[] { "GiftOpenPanel", "DoubleGiftPanel", "ParentGatePanel", "DialogPanel" })
                    canvas.Find(panel).SetAsLastSibling();
            };
        }

        // The specials page's four tiles, one per special the server lists (IAPSpecialsSubPanel.SetupSpecials),
        // hidden until IAPSpecial.Initialise shows one: its title, description and amount, and its
        // purchase button with a price label (the placeholders give the icons and the button's item).
        static void SpecialTiles(GameObject page)
        {
            Type tile = game.GetType("IAPSpecial");
            Array tiles = Array.CreateInstance(tile, 4);
            for (int i = 0; i < tiles.Length; i++)
            {
                string name = "Special" + (i + 1);
                GameObject go = Child(page, name, tile.FullName);
                go.SetActive(false);
                foreach (string text in new[] { "Title", "Description", "Quantity" })
                    Set(go, "IAPSpecial", text.ToLower() + "_TMP", Child(go, name + text, "TMPro.TextMeshProUGUI"));
                GameObject button = Child(go, name + "Button");
                Add(button, "IAPButton");
                Set(button, "IAPButton", "priceText", Child(button, name + "Price", "TMPro.TextMeshProUGUI"));
                Set(go, "IAPSpecial", "IAPButton", button);
                tiles.SetValue(go.GetComponent(tile), i);
            }
            Set(page, "IAPSpecialsSubPanel", "IAPSpecials", tiles);
        }

        // What the master scene's singletons need linked by hand.
        static void Master(GameObject master, Dictionary<string, GameObject> roots)
        {
            // The three end-of-round songs CompleteGame picks from by coins earned.
            Set(master, "MasterController", "completeMusic", new[] { new AudioClip { name = "Complete1" }, new AudioClip { name = "Complete2" }, new AudioClip { name = "Complete3" } });

            // One language entry, the fallback for all (the array must not be empty).
            GameObject switcher = roots["SwitchTextMeshToText"];
            Type settingsType = game.GetType("SwitchTextMeshToText+LangaugeSettings");
            if (settingsType != null)
            {
                object english = Activator.CreateInstance(settingsType);
                Set(english, "language", "English");
                Set(english, "useTextMesh", true);
                Set(english, "settings", Array.CreateInstance(game.GetType("SwitchTextMeshToText+TextSettings"), 0));
                Array languages = Array.CreateInstance(settingsType, 1);
                languages.SetValue(english, 0);
                Set(switcher, "SwitchTextMeshToText", "languages", languages);
            }

            // The event system the game keeps for every scene.
            Set(master, "MasterController", "EventSystem", Child(master, "MasterEventSystem", "UnityEngine.EventSystems.EventSystem"));

            // MasterController links the in-game message screen; nothing in today's program opens it,
            // so it stays off.
            GameObject message = Child(master, "InGameMessage", "InGameMessage");
            message.SetActive(false);
            Set(master, "MasterController", "inGameMessage", message);

            // The tutorial's pointing hand: a mesh the hand measures in Awake.
            GameObject tutorial = roots["TutorialManager"];
            if (tutorial.GetComponent(game.GetType("TutorialManager")) != null)
            {
                GameObject hand = Child(tutorial, "TutorialHandHub", "UnityEngine.MeshRenderer", "TutorialHandHub");
                Set(tutorial, "TutorialManager", "tutorialHandHub", hand);
            }

            // The event's quest holder belongs to the hub, which links its own; the master scene's
            // stays an idle, inactive one.
            GameObject events = roots["EventController"];
            if (events.GetComponent(game.GetType("EventController")) != null)
            {
                GameObject holder = Child(events, "EventQuestHolder", "QuestHolder", "BetterButton");
                holder.SetActive(false);
                Set(events, "EventController", "EventQuestHolder", holder);
            }
        }

        // The HUD's counters: gems and keys on the HUD, coins toward the next blind bag on the
        // blind box panel, the level on the level panel. The two companions show with the HUD
        // (HUDPanel.OnShow) and must not displace it, so they are Modal.
        static void Hud(GameObject canvas)
        {
            GameObject hud = canvas.transform.Find("HUDPanel")?.gameObject;
            GameObject box = canvas.transform.Find("BlindBoxPanel")?.gameObject;
            GameObject level = canvas.transform.Find("PlayerLevelPanel")?.gameObject;
            if (hud == null || box == null || level == null)
                return;
            Counter(hud, "GemsText", "{PlayerCurrency.Gems}");
            Counter(hud, "KeysText", "{PlayerCurrency.Keys}");
            // The map button, shown on the streets and in the cafe.
            GameObject map = Button(hud, "ShopvilleButton", "ShopvilleButtonPressed");
            foreach (string group in new[] { "regularButtons", "cafeButtons" })
            {
                DestroyBlank(hud.transform, group);
                Set(hud, "HUDPanel", group, new[] { map });
            }

            Add(box, "UnityEngine.UI.Touchable");
            Set(box, "BlindBoxPanel", "blindBoxCoinText", Child(box, "CoinsText", "TMPro.TextMeshProUGUI"));

            // The level bar is the panel's own object: it shows the panel when it finds itself hidden.
            Add(level, "ExperienceBar");
            Set(level, "ExperienceBar", "levelNumber_TMP", Child(level, "LevelText", "TMPro.TextMeshProUGUI"));

            object modal = Enum.Parse(game.GetType("Panel+PanelShowType"), "Modal");
            Set(box, "BlindBoxPanel", "panelShowType", modal);
            Set(level, "PlayerLevelPanel", "panelShowType", modal);
        }

        static void Counter(GameObject parent, string name, string format)
        {
            GameObject text = Child(parent, name, "TMPro.TextMeshProUGUI", "ObserverText");
            Set(text, "ObserverText", "formatString", format);
        }

        // A button whose click calls the named method of the panel it sits on (under the panel or
        // under one of its parts), as wired in the editor.
        static GameObject Button(GameObject panel, string name, string method, GameObject parent = null)
        {
            GameObject go = Child(parent ?? panel, name, "UnityEngine.UI.Button");
            var button = go.GetComponent<UnityEngine.UI.Button>();
            Component target = panel.GetComponents<Component>().First(c => c.GetType().Assembly == game);
            MethodInfo call = target.GetType().GetMethod(method, Type.EmptyTypes);
            button.onClick.AddListener(() => call.Invoke(target, null));
            return go;
        }

        // A better button (added if missing) whose click calls the named method on its object or the
        // first above it that has one: wired as in the editor, so a copy of a template calls its own.
        static void PressMessage(GameObject go, string method)
        {
            Component button = go.GetComponent(game.GetType("BetterButton")) ?? Add(go, "BetterButton");
            Set(button, "onClickHandler", new UnityEngine.Events.UnityEvent());
            go.AddComponent<PressCall>().method = method;
        }

        public class PressCall : MonoBehaviour
        {
            public string method;

            void Awake() => GetComponent<BetterButton>().OnClickHandler.AddListener(() => SendMessageUpwards(method));
        }

        // A game's camera, orthographic as the 2D games have it.
        static GameObject GameCamera()
        {
            GameObject camera = Root("Main Camera", "UnityEngine.Camera");
            camera.tag = "MainCamera";
            camera.GetComponent<Camera>().orthographic = true;
            camera.transform.position = new Vector3(0f, 0f, -10f);
            return camera;
        }

        // The holder of the objects the editor keeps as prefabs; inactive, so only their copies run.
        static GameObject Prefabs()
        {
            GameObject prefabs = Root("Prefabs");
            prefabs.SetActive(false);
            return prefabs;
        }

        // A prefab asset: the blank template Resources gives for the path (in no scene, kept between
        // loads), with the named components (added once).
        static GameObject Template(string path, params string[] components)
        {
            GameObject template = Resources.Load<GameObject>(path);
            foreach (string component in components)
                if (TypeOf(component) != null && template.GetComponent(TypeOf(component)) == null)
                    Add(template, component);
            return template;
        }

        // An array of the component type, one from each object.
        static Array Components(Type type, params GameObject[] objects)
        {
            Array array = Array.CreateInstance(type, objects.Length);
            for (int i = 0; i < objects.Length; i++)
                array.SetValue(objects[i].GetComponent(type), i);
            return array;
        }

        // A street's hub, as the editor wires it: the camera's touch indicator, the hidden coin (a
        // board whose child coin drops out; HubCoinParent relays Finish) and the quest holder are
        // prefabs the hub instantiates, kept under an inactive holder; the hub's game, street scene,
        // camera and those prefabs are its fields.
        static GameObject StreetHub(string name, string hubType, object scene, GameObject camera, GameObject follow, out GameObject streetScene)
        {
            GameObject prefabs = Prefabs();
            Set(camera, "Callarix.Hub.CameraPan", "hubTouchIndicatorPrefab", Child(prefabs, "HubTouchIndicator", "HubTouchIndicator"));
            GameObject coin = Child(prefabs, "HubCoin", "Callarix.Hub.HubCoinParent");
            GameObject coinBody = Child(coin, "Coin", "UnityEngine.Animator", "UnityEngine.BoxCollider", "Callarix.Hub.HubCoin");
            Set(coin, "Callarix.Hub.HubCoinParent", "hubCoin", coinBody);
            Set(coinBody, "Callarix.Hub.HubCoin", "tweenTarget", coinBody);
            GameObject questHolder = Child(prefabs, "QuestHolderStreet", "BetterButton", "QuestHolderStreet");
            PressMessage(questHolder, "OpenQuestPopupPanel");

            GameObject hub = Root(name, hubType);
            streetScene = Root("Street");
            Set(hub, "Callarix.GameController", "game", scene);
            Set(hub, "Callarix.GameController", "hasCountdown", false);
            Set(hub, "Callarix.Hub.HubController", "streetScene", streetScene);
            Set(hub, "Callarix.Hub.HubController", "questHolderPrefab", questHolder);
            Set(hub, "Callarix.Hub.HubController", "cameraPanner", camera);
            Set(hub, "Callarix.Hub.HubController", "camFollowObject", follow);
            Set(hub, "Callarix.Hub.HubController", "coin", coin);
            Set(hub, "Callarix.Hub.HubController", "shopkinCoin", Resources.Load<GameObject>("HubCallarix/ShopkinCoin"));
            return hub;
        }

        // What every game scene holds beside its controller: the layer for score effects (under a
        // canvas, whose rect places them), the character renderer, and an event system (the master
        // scene's does not become current once the start scene's is gone).
        static void GameExtras()
        {
            Root("EventSystem", "UnityEngine.EventSystems.EventSystem");
            GameObject canvas = Root("InGameEffectsCanvas", "UnityEngine.Canvas");
            Child(canvas, "UI_InGameEffects", "Callarix.UI_InGameEffects");
            Root("ShopkinRendererController", "ShopkinRendererController");
        }

        // A game's first-play how-to, as set on its controller in the editor: its IntroText terms,
        // which GameController shows on the game's first play only.
        static void IntroText(GameObject controller, params string[] terms)
        {
            Set(controller, "Callarix.GameController", "tutorialMessages", terms.Select(term => "IntroText/" + term).ToArray());
        }

        static object Scene(string name) => Enum.Parse(game.GetType("Scenes"), name);

        // What a game's HUD shows: score and timer, score only, none...
        static object ScoreUI(string name) => Enum.Parse(game.GetType("Callarix.GameController+ScoreUI"), name);

        public static GameObject Root(string name, params string[] components)
        {
            var go = new GameObject(name);
            foreach (string component in components)
                Add(go, component);
            return go;
        }

        // An object under the parent; its components wake only when it is active there.
        public static GameObject Child(GameObject parent, string name, params string[] components)
        {
            GameObject go = Root(name);
            go.transform.SetParent(parent.transform, false);
            foreach (string component in components)
                Add(go, component);
            return go;
        }

        // Sets a serialized field (private ones too, declared on the named type or a base) of the
        // named component on go. A GameObject value given for a component field is replaced by its
        // component of the field's type.
        public static void Set(GameObject go, string typeName, string field, object value)
        {
            Type type = TypeOf(typeName);
            Component component = type == null ? null : go.GetComponent(type);
            if (component == null)
                return;
            Set(component, field, value);
        }

        public static void Set(object component, string field, object value)
        {
            for (Type t = component.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo info = t.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (info == null)
                    continue;
                if (value is GameObject go && typeof(Component).IsAssignableFrom(info.FieldType))
                    value = go.GetComponent(info.FieldType);
                info.SetValue(component, value);
                return;
            }
            throw new MissingFieldException(component.GetType().Name, field);
        }

        // The game or engine type of that full name; null for a name not in the build.
        static Type TypeOf(string typeName) => game.GetType(typeName) ?? typeof(GameObject).Assembly.GetType(typeName);

        // Adds the named engine or game component; a name not in the build is skipped. A panel
        // comes with the animator controller its prefab has: an Animator on the panel whose "Hide"
        // state runs PanelHideBehaviour, which ends the hide once the state has played.
        static Component Add(GameObject go, string typeName)
        {
            Type type = TypeOf(typeName);
            Component component = type != null ? go.AddComponent(type) : null;
            if (component is Panel)
            {
                Animator animator = go.GetComponent<Animator>() ?? go.AddComponent<Animator>();
                StandIn.Animations.AddStateBehaviour(animator, "Hide", ScriptableObject.CreateInstance<PanelHideBehaviour>());
                Set(component, "panelAnimator", animator);
            }
            return component;
        }
    }
}
