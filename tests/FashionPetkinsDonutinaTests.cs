// Fashion Boutique, Petkins Park and Donutina, each reached as a street building reaches it
// (MasterController.LoadGame) and played through the host's scene table on their first play, so
// each game's own intro runs first.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Callarix;
using Callarix.Donutina;
using Callarix.PetkinsPark;
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class FashionPetkinsDonutinaTests
    {
        static object Field(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (field != null)
                    return field.GetValue(o);
            }
            return null;
        }

        // A player past the first-time tutorial on the map, from the hub into the game.
        static void Enter(Scenes game)
        {
            string dataPath = Path.Combine(Path.GetTempPath(), "callarix-tests", Guid.NewGuid().ToString("N"));
            Player.DataPath = dataPath;
            PlayerPrefs.SetInt("TutorialStateVersioned", 1);
            PlayerPrefs.SetInt("MaxTutorialLevel", 1);
            Host.Boot.Start(dataPath);
            Player.Frames(60);
            StandIn.Pointer.Click(Host.Commands.Find("AppInformationCloseButton"));
            Player.Frames(120);
            UnityEngine.Random.InitState(7);
            MasterController.Instance.LoadGame(game);
            Player.Frames(60);
        }

        // The player taps the speech bubble on, message by message.
        static bool CloseBubble()
        {
            SpeechBubblePanel bubble = PanelManager.Instance.GetPanel<SpeechBubblePanel>();
            if (!bubble.gameObject.activeSelf)
                return false;
            StandIn.Pointer.Click(Host.Commands.Find("SpeechBubbleButton"));
            Player.Frames(30);
            return true;
        }

        static string EndScore()
        {
            Assert.True(PanelManager.Instance.GetPanel<EndGamePanel>().gameObject.activeSelf);
            return Texts.All().Last(t => t.Item1.name == "finalScoreText").Item2;
        }

        // Swipe right to start running, take a pickup (+2), bump into the enemy (-1 and a freeze);
        // the round ends on the timer.
        [Fact]
        public void FashionBoutiqueRound()
        {
            Enter(Scenes.FashionBoutique);
            while (CloseBubble()) { }
            Player.Frames(200);
            GameObject player = Host.Commands.Find("Player");
            InputFeed.Drag(500, 500, 800, 500);
            Player.Frames(20);
            Assert.True(player.transform.position.x > 0);

            Contacts.Hit(player, UnityEngine.Object.FindObjectsOfType<Pickup>().First().gameObject);
            Player.Frames(5);
            Contacts.Hit(player, Host.Commands.Find("Enemy"));
            Player.Frames(5);
            Assert.True(player.GetComponent<FashionParadePlayer>().PlayerStopped);

            Player.Frames(3800);
            Assert.Equal("1", EndScore());
        }

        // The back key pauses the round, as in the other games.
        [Fact]
        public void FashionBoutiqueBackKeyPauses()
        {
            Enter(Scenes.FashionBoutique);
            while (CloseBubble()) { }
            Player.Frames(200);
            InputFeed.KeyDown(KeyCode.Escape);
            Player.Frames(5);
            Assert.True(PanelManager.Instance.GetPanel<PausePanel>().gameObject.activeInHierarchy);
            Assert.True(MasterController.Instance.GamePaused);
        }

        // Five rounds of repeating the pulsed buttons: four repeated right, the fifth with a wrong
        // second tap. The score is the rounds won.
        [Fact]
        public void PetkinsParkRound()
        {
            Enter(Scenes.PetkinsPark);
            while (CloseBubble()) { }
            PetkinsParkController controller = UnityEngine.Object.FindObjectOfType<PetkinsParkController>();
            RhythmButton[] buttons = (RhythmButton[])Field(controller, "buttons");
            for (int round = 0; round < 5; round++)
            {
                // The pattern has pulsed and the buttons take taps.
                for (int k = 0; k < 1200 && !(bool)Field(controller, "canRepeat"); k++)
                    Player.Frame();
                int[] order = (int[])Field(controller, "rhythmOrder");
                for (int i = 0; i < round + 2; i++)
                {
                    int pressed = round == 4 && i == 1 ? (order[i] + 1) % buttons.Length : order[i];
                    StandIn.Pointer.Click(buttons[pressed].gameObject);
                    Player.Frames(10);
                }
            }
            Player.Frames(600);
            Assert.Equal("4", EndScore());
        }

        // The scripted intro first (the timer locked, its donuts score nothing), then the round:
        // every donut that rolls past scores 1, a tap jumps, and a donut that hits the character
        // scores nothing.
        [Fact]
        public void DonutinaRound()
        {
            Enter(Scenes.Donutina);
            DonutinaController controller = UnityEngine.Object.FindObjectOfType<DonutinaController>();
            int bubbles = 0;
            for (int k = 0; k < 6000 && (!(bool)Field(controller, "gameStarted") || (bool)Field(controller, "lockTimer")); k++)
            {
                if (CloseBubble())
                    bubbles++;
                Player.Frame();
            }
            Assert.True(bubbles >= 7);
            Assert.Equal(0, (int)Field(controller, "score"));

            // The character lands from the intro's last jump, then a tap jumps it.
            DonutinaCharacter character = UnityEngine.Object.FindObjectOfType<DonutinaCharacter>();
            Contacts.Hit(character.gameObject, Host.Commands.Find("GroundCollider"));
            InputFeed.Touch(300, 300);
            Player.Frames(2);
            Assert.Equal(1, (int)Field(character, "jumpCount"));
            Contacts.Hit(character.gameObject, Host.Commands.Find("GroundCollider"));

            // Every donut that scores is counted as it passes; one is hit first.
            var scored = new HashSet<RollingDonut>();
            RollingDonut hit = null;
            for (int k = 0; k < 4200 && PanelManager.Instance.GetPanel<EndGamePanel>().gameObject.activeSelf == false; k++)
            {
                Player.Frame();
                foreach (RollingDonut donut in UnityEngine.Object.FindObjectsOfType<RollingDonut>())
                {
                    if ((bool)Field(donut, "hasScoredPoint"))
                        scored.Add(donut);
                    else if (hit == null && donut.transform.position.x < 5)
                    {
                        hit = donut;
                        Contacts.Hit(character.gameObject, donut.transform.Find("DonutBody").gameObject);
                    }
                }
            }
            Assert.NotNull(hit);
            Assert.DoesNotContain(hit, scored);
            Assert.True(scored.Count > 10);
            Assert.Equal(scored.Count.ToString(), EndScore());
        }

        // A second play in one session: its donuts roll past without a fault, as on the first.
        [Fact]
        public void DonutinaSecondPlay()
        {
            Enter(Scenes.Donutina);
            var log = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(log);
            try
            {
                MasterController.Instance.LoadGame(Scenes.Donutina);
                for (int k = 0; k < 1500; k++)
                {
                    CloseBubble();
                    Player.Frame();
                }
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.DoesNotContain("RollingDonut.Update", log.ToString());
        }
    }
}
