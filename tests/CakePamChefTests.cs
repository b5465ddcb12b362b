using System.Collections.Generic;
using System.Linq;
using Callarix;
using Callarix.CakeDrop;
using Callarix.ChefClub;
using Callarix.PamCake;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CakePamChefTests
    {
        // Boots to the hub and opens the game as a street building does, then waits for its start;
        // returns the first how-to message.
        static string Open(Scenes game)
        {
            TestSetup.BootToHub();
            MasterController.Instance.LoadGame(game);
            StandIn.Player.Frames(60);
            string howTo = Text("message");
            TestSetup.PastHowTo();
            StandIn.Player.Frames(240);
            return howTo;
        }

        static string Text(string name)
        {
            return StandIn.Texts.All().Where(t => t.Item1.name == name).Select(t => t.Item2).LastOrDefault();
        }

        static bool Ended()
        {
            EndGamePanel end = PanelManager.Instance.GetPanel<EndGamePanel>();
            return end != null && end.gameObject.activeInHierarchy;
        }

        // Screen x of a Cake Drop column: the camera shows 5.625 units across 1080 pixels.
        static float ColumnX(int column)
        {
            return 540f + 192f * (column - 2);
        }

        // The first how-to message names the controls (a swipe or drag moves the cake, a tap drops
        // it). Cakes of the first colour go to the left column, where the third one on top of two
        // clears the three (+10 each); the others are spread over the four other columns. After
        // that match every cake is dropped in the middle until the stack there overflows and ends
        // the round.
        [Fact]
        public void CakeDrop()
        {
            Assert.Equal("Swipe or drag to move the cake. Tap to drop it!", Open(Scenes.CakeDrop));
            var seen = new List<FallingCake>();
            CakeDropController.CakeColors first = (CakeDropController.CakeColors)(-1);
            int others = 0;
            bool matched = false;
            for (int frame = 0; frame < 20000 && !Ended(); frame++)
            {
                FallingCake piece = Object.FindObjectsOfType<FallingCake>().FirstOrDefault(c => !seen.Contains(c) && !c.Landed && !c.Destroyed);
                if (piece == null)
                {
                    StandIn.Player.Frames(1);
                    continue;
                }
                seen.Add(piece);
                StandIn.Player.Frames(12);
                if (first < 0 && piece.CakeColor != CakeDropController.CakeColors.WildCard)
                    first = piece.CakeColor;
                int column = 2;
                if (!matched)
                    column = piece.CakeColor == first ? 0 : 1 + others++ % 4;
                int stacked = Enumerable.Range(0, CakeDropController.NumRows).Count(row => CakeDropController.Instance.GetCakeForPosition(0, row) != null);
                int score = column == 0 && stacked == 2 ? int.Parse(Text("scoreTextNormal")) : 0;
                if (column != 2)
                {
                    StandIn.InputFeed.Drag(ColumnX(2), 960f, ColumnX(column), 960f);
                    StandIn.Player.Frames(8);
                    Assert.Equal(column, piece.TargetColumn);
                }
                // A tap drops the cake at once.
                StandIn.InputFeed.Touch(ColumnX(2), 960f);
                StandIn.Player.Frames(3);
                Assert.True(piece.fallingFast || piece.Landed);
                if (column == 0 && stacked == 2)
                {
                    StandIn.Player.Frames(30);
                    Assert.True(int.Parse(Text("scoreTextNormal")) >= score + 30);
                    Assert.Null(CakeDropController.Instance.GetCakeForPosition(0, 0));
                    matched = true;
                }
            }
            StandIn.Player.Frames(120);
            Assert.True(matched);
            Assert.True(Ended());
            // Each cake cleared scored scorePerCake (10).
            Assert.Equal((10 * seen.Count(c => c.Destroyed)).ToString(), Text("finalScoreText"));
        }

        // The plate catches the first pancake and each catch then lands on the one before (basic
        // +1, special +3); the rest are let fall, and the third miss ends the round.
        [Fact]
        public void PamCake()
        {
            Open(Scenes.PamCake);
            GameObject top = GameObject.Find("PancakePlate");
            int expected = 0;
            for (int caught = 0; caught < 3; caught++)
            {
                FallingPancake pancake = null;
                for (int frame = 0; frame < 600 && pancake == null; frame++)
                {
                    StandIn.Player.Frames(1);
                    pancake = Object.FindObjectsOfType<FallingPancake>().FirstOrDefault(p => p.Falling);
                }
                StandIn.Contacts.Hit(top, pancake.gameObject);
                expected += pancake.Special ? 3 : 1;
                top = pancake.gameObject;
                StandIn.Player.Frames(1);
                Assert.Equal(expected.ToString(), Text("scoreTextNormal"));
            }
            Assert.Equal(3, PamCakeController.Instance.PancakeStackCount);

            for (int frame = 0; frame < 3000 && !Ended(); frame++)
                StandIn.Player.Frames(1);
            Assert.True(Ended());
            Assert.Equal(expected.ToString(), Text("finalScoreText"));
        }

        // A coin shows at a catch at most once per minTimeBetweenCoinSpawns (3 s): of two catches
        // in a row, each sure to roll a coin, only the first uses up one of the round's two coins,
        // so a catch after the gap still pays the second.
        [Fact]
        public void PamCakeCoinsKeepTheirGap()
        {
            Open(Scenes.PamCake);
            typeof(GameController).GetField("coinSpawnChance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(PamCakeController.Instance, 100f);
            int coins = PlayerController.Instance.TotalCoins;
            GameObject top = GameObject.Find("PancakePlate");
            for (int caught = 0; caught < 3; caught++)
            {
                if (caught == 2)
                    StandIn.Player.Frames(240);
                FallingPancake pancake = null;
                for (int frame = 0; frame < 600 && pancake == null; frame++)
                {
                    StandIn.Player.Frames(1);
                    pancake = Object.FindObjectsOfType<FallingPancake>().FirstOrDefault(p => p.Falling);
                }
                StandIn.Contacts.Hit(top, pancake.gameObject);
                top = pancake.gameObject;
            }
            StandIn.Player.Frames(2);
            Assert.Equal(coins + 2, PlayerController.Instance.TotalCoins);
        }

        // Each pie is tapped as it flies in (its circle is green: +3), except one let through to
        // splat on the screen (no score); the round ends on the timer.
        [Fact]
        public void ChefClub()
        {
            Open(Scenes.ChefClub);
            int expected = 0;
            bool missed = false;
            for (int frame = 0; frame < 6000 && !Ended(); frame++)
            {
                StandIn.Player.Frames(1);
                ThrownPie pie = Object.FindObjectsOfType<ThrownPie>().FirstOrDefault();
                if (pie == null)
                    continue;
                if (pie.isCoin)
                {
                    StandIn.Contacts.Hit(pie.gameObject, GameObject.Find("ChefClubController"));
                    continue;
                }
                if (!missed)
                {
                    missed = true;
                    StandIn.Contacts.Hit(pie.gameObject, GameObject.Find("ChefClubController"));
                    StandIn.Player.Frames(1);
                    Assert.False(pie.gameObject.activeSelf);
                    Assert.Equal("0", Text("scoreTextNormal"));
                    continue;
                }
                // Its circle shows from the frame after it leaves the hand.
                StandIn.Player.Frames(2);
                StandIn.Contacts.RayHit(pie.gameObject);
                StandIn.InputFeed.Touch(540f, 960f);
                StandIn.Player.Frames(2);
                expected += 3;
                Assert.Equal(expected.ToString(), Text("scoreTextNormal"));
            }
            StandIn.Player.Frames(120);
            Assert.True(Ended());
            Assert.True(expected > 0);
            Assert.Equal(expected.ToString(), Text("finalScoreText"));
        }
    }
}
