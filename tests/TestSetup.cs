// One engine for the whole process: the tests run one after another, each on fresh saved data.
using System;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public static class TestSetup
    {
        // Starts the host as a first launch would: a fresh, empty save folder.
        public static string FreshStart()
        {
            string dataPath = Path.Combine(Path.GetTempPath(), "callarix-tests", Guid.NewGuid().ToString("N"));
            Host.Boot.Start(dataPath);
            return dataPath;
        }

        // A save folder holding these saved values (playerprefs.json, as MKPlayerPrefs keeps it), for
        // a launch with Host.Boot.Start.
        public static string NewSave(string prefs)
        {
            string dataPath = Path.Combine(Path.GetTempPath(), "callarix-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataPath);
            File.WriteAllText(Path.Combine(dataPath, "playerprefs.json"), prefs);
            return dataPath;
        }

        // A launch on this save on to the map; the player closes what the map offers on arrival (the
        // starter pack or the newsletter sign-up).
        public static string LaunchToMap(string dataPath)
        {
            Host.Boot.Start(dataPath);
            Player.Frames(260);
            foreach (string close in new[] { "IAPCloseButton", "EmailCloseButton" })
                if (Host.Commands.Find(close) != null)
                    Pointer.Click(Host.Commands.Find(close));
            Player.Frames(30);
            return dataPath;
        }

        // Host commands, as the player types them at the start; returns what they printed.
        public static string Commands(params string[] lines)
        {
            var output = new StringWriter();
            foreach (string line in lines)
                Host.Commands.Run(line, output);
            return output.ToString();
        }

        // A tap as the host's click gives it: it fails when an open panel covers the object or
        // nothing takes the tap.
        public static void Tap(GameObject go)
        {
            var output = new StringWriter();
            Host.Commands.Click(go, output);
            Assert.Equal("", output.ToString());
        }

        // A first launch run on to the Shopville hub: the player closes the information panel.
        public static string BootToHub()
        {
            string dataPath = FreshStart();
            StandIn.Player.Frames(60);
            StandIn.Pointer.Click(Host.Commands.Find("AppInformationCloseButton"));
            StandIn.Player.Frames(120);
            return dataPath;
        }

        // From the hub into the game, as a shop building does, past its first-play how-to and
        // through its countdown.
        public static void Play(Scenes game)
        {
            BootToHub();
            UnityEngine.Random.InitState(7);
            MasterController.Instance.LoadGame(game);
            PastHowTo();
            Player.Frames(240);
        }

        // Once a game has loaded, the player taps through its first-play how-to in the speech
        // bubble, message by message (a tap in a message's first half second does nothing).
        public static void PastHowTo()
        {
            Player.Frames(60);
            for (int i = 0; i < 10 && PanelManager.Instance.GetPanel<SpeechBubblePanel>().isActiveAndEnabled; i++)
            {
                Player.Frames(40);
                Pointer.Click(Host.Commands.Find("SpeechBubbleButton"));
            }
        }

        public static GameObject Active(string name)
        {
            return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).First(g => g.name == name);
        }

        // The name of the picture an Image shows: the last part of its sprite's path.
        public static string Picture(string image)
        {
            string path = Host.Commands.Find(image).GetComponent<UnityEngine.UI.Image>().sprite.name;
            return path.Substring(path.LastIndexOf('/') + 1);
        }

        // The player presses on the object and drags it by (dx, dy) over the frames: it gets
        // OnMouseDown, OnMouseDrag each frame and OnMouseUp; then the game goes on for `after`.
        public static void Drag(string name, float dx, float dy, int frames, int after)
        {
            GameObject go = Host.Commands.Find(name);
            Vector3 from = Camera.main.WorldToScreenPoint(go.transform.position);
            InputFeed.DragMoveFrames = frames;
            Pointer.PressOn(go);
            InputFeed.Drag(from.x, from.y, from.x + dx, from.y + dy);
            InputFeed.DragMoveFrames = 5;
            Player.Frames(frames + 2 + after);
        }

        // A cupcake from its first step on, every step in turn: beat the butter, stir, pop the
        // wrapper and pour the batter into the tray, turn the oven's dial, pick (by the ordered
        // part's name) and pipe the frosting, pick the topping and brush it on (once the step's
        // bonus coin is gone); the score shows 5 s later.
        public static void PlayCupcake(Func<string, string> frosting, Func<string, string> topping)
        {
            Drag("ButterStick", 300, 0, 200, 150);
            Drag("Spoon", 3000, 0, 110, 150);
            Pointer.Click(Host.Commands.Find("CupcakeWrapper"));
            Contacts.Hit(Host.Commands.Find("Batter"), Host.Commands.Find("CupcakeTray"));
            Drag("Batter", 0, 100, 10, 200);
            Drag("OvenDial", 0, -400, 100, 500);
            Assert.True(Pointer.Click(Host.Commands.Find(frosting(Picture("orderedFrosting")))));
            Drag("PipingBag", 50, 0, 200, 150);
            Assert.True(Pointer.Click(Host.Commands.Find(topping(Picture("orderedToppings")))));
            Player.Frames(400);
            foreach (Callarix.CupcakeShop.CupcakeIngredientTopping spot in UnityEngine.Object.FindObjectsOfType<Callarix.CupcakeShop.CupcakeIngredientTopping>())
                Contacts.RayHit(spot.gameObject);
            Drag("Brush", 100, 100, 40, 400);
        }

        // The score on the end-of-round panel.
        public static int EndScore()
        {
            EndGamePanel panel = PanelManager.Instance.GetPanel<EndGamePanel>();
            Assert.True(panel.gameObject.activeSelf);
            return int.Parse(Texts.All().Last(t => t.Item1.name == "finalScoreText").Item2);
        }

        // The HUD's score.
        public static int HudScore()
        {
            return int.Parse(Texts.All().Last(t => t.Item1.name == "scoreTextNormal").Item2);
        }
    }
}
