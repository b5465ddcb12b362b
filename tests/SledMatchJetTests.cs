using System.Linq;
using Callarix.JetGame;
using Callarix.MatchThree;
using Callarix.SledGame;
using StandIn;
using UnityEngine;
using Xunit;

using static Tests.TestSetup;

namespace Tests
{
    public class SledMatchJetTests
    {
        // The first swap of two neighbours that does (or does not) line up three of a kind.
        static (MatchItem, MatchItem) FindSwap(bool matching)
        {
            MatchThreeController board = MatchThreeController.Instance;
            int n = MatchThreeController.NumColumns;
            int Type(int c, int r, int c1, int r1, int c2, int r2)
            {
                if (c == c1 && r == r1) (c, r) = (c2, r2);
                else if (c == c2 && r == r2) (c, r) = (c1, r1);
                MatchItem item = board.GetItemForPosition(c, r);
                return item == null || item.isCoin ? -1 - c * n - r : item.matchType;
            }
            bool Run(int c, int r, int c1, int r1, int c2, int r2)
            {
                int t = Type(c, r, c1, r1, c2, r2);
                int across = 1, up = 1;
                for (int i = c + 1; i < n && Type(i, r, c1, r1, c2, r2) == t; i++) across++;
                for (int i = c - 1; i >= 0 && Type(i, r, c1, r1, c2, r2) == t; i--) across++;
                for (int i = r + 1; i < n && Type(c, i, c1, r1, c2, r2) == t; i++) up++;
                for (int i = r - 1; i >= 0 && Type(c, i, c1, r1, c2, r2) == t; i--) up++;
                return across >= 3 || up >= 3;
            }
            for (int c = 0; c < n - 1; c++)
                for (int r = 0; r < n; r++)
                {
                    MatchItem a = board.GetItemForPosition(c, r), b = board.GetItemForPosition(c + 1, r);
                    if (a.isCoin || b.isCoin || a.matchType == b.matchType)
                        continue;
                    if ((Run(c, r, c, r, c + 1, r) || Run(c + 1, r, c, r, c + 1, r)) == matching)
                        return (a, b);
                }
            throw new System.InvalidOperationException("no such swap");
        }

        // The player taps one piece, then its neighbour.
        static void Swap((MatchItem, MatchItem) pair)
        {
            InputFeed.Touch(0, 0);
            Player.Frames(1);
            Pointer.Click(pair.Item1.gameObject);
            Pointer.Click(pair.Item2.gameObject);
            Player.Frames(120);
        }

        [Fact]
        public void SledRound()
        {
            Play(Scenes.SledGame);
            GameObject sled = Active("Sled");
            Assert.True(SledGameController.Instance.IsGameRunning);

            // A candy and a gift: +2 each.
            Contacts.Hit(Active("SledGameCandy"), sled);
            Contacts.Hit(Active("SledGameGift"), sled);
            // Held in the air, the sled turns over (the physics engine turns it); landing: +1.
            InputFeed.Drag(500, 500, 500, 500);
            sled.transform.eulerAngles = new Vector3(0, 0, 150);
            Player.Frames(3);
            Contacts.Stay(Active("IsGroundedTrigger"), Active("Section(Clone)"));
            Player.Frames(3);
            // A rock: the sled crashes, -1.
            Contacts.Hit(sled, Active("SkiRock"));

            // Time up: the end piece comes, the sled reaches its trigger and stops.
            Player.Frames(60 * 61);
            Contacts.Hit(sled, Active("EndGameTrigger"));
            Player.Frames(400);
            Assert.Equal(4, EndScore());
        }

        [Fact]
        public void MatchThreeRound()
        {
            Play(Scenes.MatchThree);
            Assert.True(MatchThreeController.Instance.IsGameRunning);

            // A swap that lines nothing up goes back and scores nothing.
            (MatchItem, MatchItem) wrong = FindSwap(false);
            int column = wrong.Item1.Column;
            Swap(wrong);
            Assert.Equal(column, wrong.Item1.Column);
            Assert.Equal(0, HudScore());

            // A swap that lines up three: +1 for each piece cleared, cascades too.
            Swap(FindSwap(true));
            int score = HudScore();
            Assert.True(score >= 3);

            Player.Frames(60 * 62);
            Assert.Equal(score, EndScore());
        }

        [Fact]
        public void MatchThreeHintShowsAMove()
        {
            Play(Scenes.MatchThree);
            // Left idle, the board points out two pieces; swapping them scores.
            Player.Frames(180);
            MatchItem[] hinted = Object.FindObjectsOfType<MatchItem>().Where(i => i.GetComponent<Animator>().IsTriggerSet("Hint")).ToArray();
            Assert.Equal(2, hinted.Length);
            Swap((hinted[0], hinted[1]));
            Assert.True(HudScore() >= 3);
        }

        [Fact]
        public void JetRound()
        {
            Play(Scenes.JetGame);
            GameObject jet = Active("Jet");
            Assert.True(JetGameController.Instance.IsGameRunning);

            // Held, the jet is pushed up.
            InputFeed.Drag(500, 500, 500, 500);
            Player.Frames(3);
            Assert.True(jet.GetComponent<Rigidbody2D>().velocity.y > 0);

            // A cloud at no score leaves it at 0; a red ticket +1, a gold one +5, a cloud -1.
            foreach (string obstacle in new[] { "Cloud", "TicketRed", "TicketGold", "Cloud" })
            {
                Contacts.Hit(Active(obstacle), jet);
                Player.Frames(1);
                if (obstacle == "TicketRed")
                    Assert.Equal(1, HudScore());
            }
            Assert.Equal(5, HudScore());

            Player.Frames(60 * 62);
            Assert.Equal(5, EndScore());
        }
    }
}
