using System.Linq;
using Callarix;
using StandIn;
using UnityEngine;
using Xunit;

using static Tests.TestSetup;

namespace Tests
{
    public class SurfLuggageMemoryTests
    {
        [Fact]
        public void SurfingRound()
        {
            Play(Scenes.Surfing);
            Assert.True(Callarix.Surfing.SurfGameController.Instance.IsGameRunning);
            GameObject board = Active("Surfboard");
            GameObject bounds = Active("Bounds");
            SurfSegment[] waves = Object.FindObjectsOfType<SurfSegment>();
            Assert.Equal(2, waves.Length);

            // The phone tilted right steers the board right.
            float x = board.transform.position.x;
            TestSetup.Commands("tilt 0.8", "frames 30");
            Assert.True(board.transform.position.x > x);

            // A wave is survived when both its rocks have passed: +1 (a rock spent at the bounds has
            // its collider off, and meets them no more).
            for (int i = 0; i < 2; i++)
            {
                Contacts.Hit(waves[0].transform.GetChild(0).gameObject, bounds);
                Player.Frames(2);
            }
            Assert.Equal(0, HudScore());
            Contacts.Hit(waves[0].transform.GetChild(1).gameObject, bounds);
            Player.Frames(2);
            Assert.Equal(1, HudScore());

            // A rock of the next wave hits the board: the round ends.
            Contacts.Hit(waves[1].transform.GetChild(0).gameObject, board);
            Player.Frames(2);
            Assert.False(Callarix.Surfing.SurfGameController.Instance.IsGameRunning);
            Player.Frames(200);
            Assert.Equal(1, EndScore());
        }

        [Fact]
        public void MemoryMatchRound()
        {
            Play(Scenes.MemoryMatch);
            Assert.True(MemoryMatchController.Instance.IsGameRunning);
            WildStyleCard[] cards = Object.FindObjectsOfType<WildStyleCard>();
            int played = 0;
            QuestController.Instance.OnAddProgress += (type, scene, progress) => played += type == ObjectiveType.Common_PlayGame && scene == Scenes.MemoryMatch ? 1 : 0;

            // Two cards of different pairs: no score, both turn back.
            WildStyleCard first = cards[0], other = cards.First(c => c.PairType != first.PairType);
            Pointer.Click(first.gameObject);
            Pointer.Click(other.gameObject);
            Player.Frames(60);
            Assert.Equal(0, HudScore());
            Assert.False(first.GetComponent<Animator>().GetBool("IsSelected"));

            // Every pair turned: +10 each, and the round ends with all four matched.
            foreach (var pair in cards.GroupBy(c => c.PairType))
            {
                foreach (WildStyleCard card in pair)
                    Pointer.Click(card.gameObject);
                Player.Frames(30);
            }
            Player.Frames(200);
            Assert.Equal(40, EndScore());
            // The round is completed once.
            Assert.Equal(1, played);
        }

        // A sideways swipe of the given number of cells (60 px each), then a swipe down that drops
        // the piece to the bottom; the next piece comes at once.
        static void MoveAndDrop(int cells, bool rotate = false)
        {
            if (rotate)
            {
                InputFeed.Touch(500, 500);
                Player.Frames(3);
            }
            if (cells != 0)
            {
                InputFeed.Drag(500, 500, 500 + 60 * cells, 500);
                Player.Frames(8);
            }
            InputFeed.Drag(500, 600, 500, 300);
            Player.Frames(9);
        }

        [Fact]
        public void LuggageStackRound()
        {
            Play(Scenes.LuggageStack);
            var game = Callarix.Tetris.LuggageStackController.Instance;
            Assert.True(game.IsGameRunning);

            // The bottom row filled from the left: O (swiped six cells, against the wall after four),
            // J, O, then I and S on top, and L closes the row on the right: +5.
            MoveAndDrop(-6);
            MoveAndDrop(-1);
            MoveAndDrop(1);
            MoveAndDrop(-3);
            MoveAndDrop(1);
            Assert.Equal(0, HudScore());
            MoveAndDrop(4);
            Assert.Equal(5, HudScore());

            // Dropped straight down, the pieces pile up in the middle until one comes in on a taken
            // spot: the round ends.
            for (int n = 0; n < 30 && game.IsGameRunning; n++)
                MoveAndDrop(0);
            Player.Frames(120);
            Assert.Equal(5, EndScore());
        }
    }
}
