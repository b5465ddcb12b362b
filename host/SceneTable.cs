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
    public static class SceneTable
    {
        public const string FirstScene = "StartScene";

        static readonly Assembly game = Assembly.Load("Game");

        // The persistent objects of the master scene, one root object each.
        static readonly string[] masterSingletons =
        {
            "MasterController", "PlayerController", "PlayerCurrency", "PlayerLevelController",
            "StoreSettingsController", "TutorialManager", "QuestController", "TrophyController",
            "GiftController", "EventController", "FurnitureManager", "IAPController",
            "AdventCalendarController", "EmailController", "NotificationManager", "IAPSpecialsManager",
            "CoroutineHelper",
        };

        public static void Register()
        {
            StandIn.Player.RegisterScene(FirstScene, () =>
            {
                Root("EventSystem", "UnityEngine.EventSystems.EventSystem");
                Root("StartSceneController", "StartSceneController");
                GameObject canvas = Root("Canvas", "UnityEngine.Canvas");
                Child(canvas, "SplashLoadingPanel", "SplashLoadingPanel");
                Child(canvas, "AppInformationPanel", "AppInformationPanel");
                Child(canvas, "ParentGatePanel", "ParentGatePanel");
            });
            StandIn.Player.RegisterScene("MasterScene", () =>
            {
                Root("MasterEventSystem", "UnityEngine.EventSystems.EventSystem");
                foreach (string name in masterSingletons)
                    Root(name, name);
                GameObject canvas = Root("PanelCanvas", "UnityEngine.Canvas", "PanelManager");
                Type panel = game.GetType("Panel");
                if (panel == null)
                    return;
                foreach (Type type in game.GetTypes().Where(t => panel.IsAssignableFrom(t) && !t.IsAbstract).OrderBy(t => t.Name))
                    Child(canvas, type.Name, type.FullName);
            });
            StandIn.Player.RegisterScene("Shopville", () =>
            {
                Root("Main Camera", "UnityEngine.Camera").tag = "MainCamera";
                Root("OverworldHubController", "Callarix.Hub.OverworldHubController");
            });
        }

        public static GameObject Root(string name, params string[] components)
        {
            var go = new GameObject(name);
            foreach (string component in components)
                Add(go, component);
            return go;
        }

        public static GameObject Child(GameObject parent, string name, params string[] components)
        {
            GameObject go = Root(name, components);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        // Adds the named engine or game component; a name not in the build is skipped.
        static void Add(GameObject go, string typeName)
        {
            Type type = game.GetType(typeName) ?? typeof(GameObject).Assembly.GetType(typeName);
            if (type != null)
                go.AddComponent(type);
        }
    }
}
