using System.Linq;
using Callarix;
using StandIn;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class EventGamesTests
    {
        // From the hub into the game, as the event street's building does, through its countdown.
        static void Play(Scenes game)
        {
            TestSetup.BootToHub();
            UnityEngine.Random.InitState(7);
            MasterController.Instance.LoadGame(game);
            Player.Frames(300);
        }

        static int EndScore()
        {
            EndGamePanel panel = PanelManager.Instance.GetPanel<EndGamePanel>();
            Assert.True(panel.gameObject.activeSelf);
            return int.Parse(Texts.All().Last(t => t.Item1.name == "finalScoreText").Item2);
        }

        static int HudScore()
        {
            return int.Parse(Texts.All().Last(t => t.Item1.name == "scoreTextNormal").Item2);
        }

        // Each turn some doors open: a costumed character tapped is +10, a plain one -5 (never below
        // 0). The first turn's plain door is tapped before anything is scored, so it stays at 0.
        [Fact]
        public void TrickOrTreatRound()
        {
            Play(Scenes.TrickOrTreat);
            var controller = Callarix.TrickOrTreatController.TrickOrTreatController.Instance;
            Assert.True(controller.IsGameRunning);
            int expected = 0;
            bool first = true;
            while (controller.IsGameRunning)
            {
                var open = Object.FindObjectsOfType<Callarix.TrickOrTreatController.TrickOrTreatGridCell>().Where(c => c.IsOpen).ToList();
                if (open.Count > 0)
                {
                    var bad = open.FirstOrDefault(c => c.CellType == Callarix.TrickOrTreatController.GridCellType.Bad);
                    if (first && bad != null)
                    {
                        Pointer.Click(bad.gameObject);
                        Assert.Equal(0, HudScore());
                        first = false;
                    }
                    foreach (var cell in open.Where(c => c.CellType == Callarix.TrickOrTreatController.GridCellType.Good))
                    {
                        Pointer.Click(cell.gameObject);
                        expected += 10;
                    }
                    if (!first && bad != null && bad.IsOpen)
                    {
                        Pointer.Click(bad.gameObject);
                        expected = Mathf.Max(expected - 5, 0);
                    }
                    Assert.Equal(expected, HudScore());
                }
                Player.Frames(30);
            }
            Assert.True(expected > 0);
            Player.Frames(200);
            Assert.Equal(expected, EndScore());
        }

        // Taps left and right at the pace walk the gifts to the end zone: 100 less the whole seconds
        // taken.
        [Fact]
        public void GiftRunRound()
        {
            Play(Scenes.GiftRun);
            Assert.True(GiftRunController.Instance.IsGameRunning);
            GameObject walker = Host.Commands.Find("Walker");
            bool left = true;
            while (walker.transform.position.x > -10f)
            {
                InputFeed.Touch(left ? 200 : 880, 900);
                left = !left;
                Player.Frames(26);
                Assert.True(GiftRunController.Instance.IsGameRunning);
            }
            Contacts.Hit(walker, Host.Commands.Find("EndZone"));
            int seconds = int.Parse(Texts.All().Last(t => t.Item1.name == "TimeText").Item2);
            Assert.False(GiftRunController.Instance.IsGameRunning);
            Player.Frames(300);
            Assert.Equal(100 - seconds, EndScore());
        }

        // Tapping too fast breaks the stack; the first gift to reach the ground ends the run with 0.
        [Fact]
        public void GiftRunTooFastDropsTheGifts()
        {
            Play(Scenes.GiftRun);
            GameObject stack = Host.Commands.Find("GiftStack");
            bool left = true;
            while (stack.GetComponent<GiftRun.GiftStack>().enabled)
            {
                InputFeed.Touch(left ? 200 : 880, 900);
                left = !left;
                Player.Frames(8);
            }
            Assert.True(GiftRunController.Instance.IsGameRunning);
            Contacts.Hit(Host.Commands.Find("Gift1"), Host.Commands.Find("Ground"));
            Assert.False(GiftRunController.Instance.IsGameRunning);
            Player.Frames(300);
            Assert.Equal(0, EndScore());
        }
    }
}
