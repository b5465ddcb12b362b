using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;
using static Tests.TestSetup;

namespace Tests
{
    // Sling, Shelf Runner and Invitation Match, each reached from the hub as a street building does.
    public class SlingShelfInvitationTests
    {
        static string Text(string name) => Texts.All().Last(t => t.Item1.name == name).Item2;

        // Sling: the ball is pulled from the level's start (-1, -2), 192 pixels a unit from the screen's
        // centre, down and left by one unit each way, and let go: it flies up and right.
        static void Shoot()
        {
            InputFeed.Drag(348, 576, 156, 384);
            Player.Frames(20);
        }

        // The ball reaches the goal; the next level is ready after the transition.
        static void Score()
        {
            Shoot();
            Contacts.Hit(GameObject.FindGameObjectWithTag("Player"), GameObject.Find("Goal"));
            Player.Frames(400);
        }

        [Fact]
        public void SlingRound()
        {
            Play(Scenes.TorveDor);
            Assert.Equal("2", Text("ShotsLeftText"));
            // A shot that misses falls away and costs one of the level's two shots.
            Shoot();
            Player.Frames(200);
            Assert.Equal("1", Text("ShotsLeftText"));
            Score();
            Assert.True(GameObject.Find("MediumLevel") != null);
            Assert.Equal("2", Text("ShotsLeftText"));
            Score();
            Score();
            Assert.Equal(3, EndScore());
        }

        [Fact]
        public void SlingOutOfShotsEndsRound()
        {
            Play(Scenes.TorveDor);
            Score();
            Shoot();
            Player.Frames(200);
            Shoot();
            Player.Frames(300);
            Assert.Equal(1, EndScore());
        }

        // Shelf Runner: the player swipes until in the lane, then the character reaches them.
        static void MeetInLane(ShelfRunner.NPC npc)
        {
            var player = Object.FindObjectOfType<ShelfRunner.Player>();
            while (player.Lane != npc.Lane)
            {
                bool up = npc.Lane > player.Lane;
                InputFeed.Drag(540, up ? 800 : 1200, 540, up ? 1200 : 800);
                Player.Frames(50);
            }
            Contacts.Hit(npc.gameObject, player.gameObject);
            Player.Frames(2);
        }

        static ShelfRunner.NPC WaitFor(bool ownFamily)
        {
            var manager = (ShelfRunner.ShelfRunnerManager)Callarix.GameController.Instance;
            for (int i = 0; i < 900; i++)
            {
                ShelfRunner.NPC npc = Object.FindObjectsOfType<ShelfRunner.NPC>()
                    .FirstOrDefault(n => !n.IsCoin && (n.Family == manager.Family) == ownFamily && n.transform.position.x > 0);
                if (npc != null)
                    return npc;
                Player.Frames(1);
            }
            throw new System.InvalidOperationException("nobody came");
        }

        [Fact]
        public void ShelfRunnerRound()
        {
            Play(Scenes.ShelfRunner);
            var player = Object.FindObjectOfType<ShelfRunner.Player>();
            // An upward swipe moves the player up a lane.
            InputFeed.Drag(540, 800, 540, 1200);
            Player.Frames(50);
            Assert.Equal(ShelfRunner.Lane.Top, player.Lane);
            Assert.Equal(1.5f, player.transform.position.y, 3);

            MeetInLane(WaitFor(true));
            Assert.Equal("10", Text("scoreTextNormal"));
            // Another family's character ends the run.
            MeetInLane(WaitFor(false));
            Player.Frames(200);
            Assert.Equal(10, EndScore());
        }

        [Fact]
        public void ShelfRunnerMissingOwnFamilyEndsRun()
        {
            Play(Scenes.ShelfRunner);
            // A character of the player's own family goes by uncollected.
            WaitFor(true);
            Player.Frames(600);
            Assert.Equal(0, EndScore());
        }

        // Invitation Match: the mailbox showing the envelope's figure, or another one.
        static void Tap(bool right)
        {
            string figure = GameObject.Find("EnvelopeImage").GetComponent<SpriteRenderer>().sprite.name;
            int box = Enumerable.Range(0, 3).First(i => (GameObject.Find("Mailbox" + i).GetComponent<SpriteRenderer>().sprite.name == "Mailbox" + figure) == right);
            Pointer.Click(GameObject.Find("MailboxButton" + box));
            Player.Frames(40);
        }

        [Fact]
        public void InvitationMatchRound()
        {
            Play(Scenes.InvitationMatch);
            Tap(true);
            Tap(true);
            Assert.Equal("20", Text("scoreTextNormal"));
            Tap(false);
            Assert.Equal("20", Text("scoreTextNormal"));
            Tap(true);
            Player.Frames(3700);
            Assert.Equal(30, EndScore());
        }
    }
}
