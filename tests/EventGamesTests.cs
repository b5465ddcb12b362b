using System.Linq;
using Callarix;
using StandIn;
using UnityEngine;
using Xunit;

using static Tests.TestSetup;

namespace Tests
{
    public class EventGamesTests
    {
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

        // A plain door costs 5 also when a trophy has every tier claimed (its slot is empty).
        [Fact]
        public void TrickOrTreatBadDoorWithAFinishedTrophy()
        {
            LaunchToMap(NewSave("{\"ints\": {\"TOS\": 1, \"TutorialStateVersioned\": 100, \"Starter_Pack_Shown\": 1, \"TrophyController_TrophySlot_TierIndex_Gamer\": 4}," +
                " \"strings\": {\"MKPlayerPrefs_LastCodeVersion\": \"1.0.0\"}}"));
            MasterController.Instance.LoadGame(Scenes.TrickOrTreat);
            PastHowTo();
            Player.Frames(240);
            Callarix.TrickOrTreatController.TrickOrTreatGridCell good = null, bad = null;
            for (int i = 0; i < 100 && (good == null || bad == null); i++)
            {
                Player.Frames(10);
                var open = Object.FindObjectsOfType<Callarix.TrickOrTreatController.TrickOrTreatGridCell>().Where(c => c.IsOpen).ToList();
                good = open.FirstOrDefault(c => c.CellType == Callarix.TrickOrTreatController.GridCellType.Good);
                bad = open.FirstOrDefault(c => c.CellType == Callarix.TrickOrTreatController.GridCellType.Bad);
            }
            Pointer.Click(good.gameObject);
            Pointer.Click(bad.gameObject);
            Assert.Equal(5, HudScore());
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

        // A putt: the aim's ray lands on the green behind the ball, the drag is released.
        static GolfBallShot Putt()
        {
            Contacts.RayHit(Host.Commands.Find("Ground"));
            InputFeed.Drag(540, 600, 540, 300);
            Player.Frames(20);
            return new GolfBallShot(Object.FindObjectOfType<Callarix.MiniGolf.GolfBall>());
        }

        class GolfBallShot
        {
            public readonly Callarix.MiniGolf.GolfBall Ball;
            public GolfBallShot(Callarix.MiniGolf.GolfBall ball) { Ball = ball; }
        }

        static GameObject CurrentHole()
        {
            return Object.FindObjectsOfType<Callarix.MiniGolf.Hole>().Single().gameObject;
        }

        // Each hole sunk is +5 and brings the next: six holes (two easy, two medium, two hard) make 30.
        [Fact]
        public void MiniGolfRound()
        {
            Play(Scenes.MiniGolf);
            Assert.True(Callarix.MiniGolf.MiniGolfController.Instance.IsGameRunning);
            for (int hole = 1; hole <= 6; hole++)
            {
                GolfBallShot shot = Putt();
                Assert.True(shot.Ball.IsMoving);
                Contacts.Hit(shot.Ball.gameObject, CurrentHole());
                Assert.False(shot.Ball.gameObject.activeSelf);
                Player.Frames(300);
            }
            Player.Frames(300);
            Assert.Equal(30, EndScore());
        }

        // Out of shots: the ball comes to rest after the hole's second shot and the game ends.
        [Fact]
        public void MiniGolfOutOfShotsEndsTheGame()
        {
            Play(Scenes.MiniGolf);
            for (int i = 0; i < 2; i++)
            {
                GolfBallShot shot = Putt();
                Assert.True(shot.Ball.IsMoving);
                shot.Ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
                Player.Frames(5);
            }
            Assert.False(Callarix.MiniGolf.MiniGolfController.Instance.IsGameRunning);
            Player.Frames(300);
            Assert.Equal(0, EndScore());
        }

        // A ball running into a wall (the "Ground" layer) bounces back off it.
        [Fact]
        public void MiniGolfBallBouncesOffAWall()
        {
            Play(Scenes.MiniGolf);
            GolfBallShot shot = Putt();
            Rigidbody body = shot.Ball.GetComponent<Rigidbody>();
            Assert.True(body.velocity.z > 0f);
            GameObject wall = Object.FindObjectsOfType<Transform>().Single(t => t.name == "Wall" && t.gameObject.activeInHierarchy).gameObject;
            Contacts.RayHit(wall);
            Contacts.Hit(shot.Ball.gameObject, wall);
            Player.Frames(3);
            Assert.True(body.velocity.z < 0f);
        }

        // The event street, opened as the map opens a street: the camera passing into the Christmas
        // segment shows it; its building (unlocked for 30 keys if locked) opens Gift Run.
        [Fact]
        public void EventStreetOpensTheEventGame()
        {
            string dataPath = TestSetup.NewSave("{\"ints\":{\"TOS\":1,\"TutorialStateVersioned\":100,\"PlayerCurrency_Keys\":30}}");
            Host.Boot.Start(dataPath);
            Player.Frames(200);
            Pointer.Click(Host.Commands.Find("EventStreetIcon"));
            Player.Frames(500);
            Assert.Equal(Scenes.EventStreet, MasterController.Instance.currentGame);

            Contacts.Hit(Host.Commands.Find("Main Camera"), Host.Commands.Find("GiftRunTrigger"));
            Assert.True(Host.Commands.Find("GiftRunDecoration").activeSelf);
            Assert.False(Host.Commands.Find("TrickOrTreatSegment").transform.Find("TrickOrTreatDecoration").gameObject.activeSelf);

            // Unless it is the running event's store, the shop is locked: the tap offers it for keys.
            if (!StoreSettingsController.Instance.IsStoreUnlocked(Scenes.GiftRun))
            {
                Contacts.RayHit(Host.Commands.Find("GiftRunBuilding"));
                InputFeed.Touch(100, 100);
                Player.Frames(30);
                Pointer.Click(Host.Commands.Find("UnlockStoreButton"));
                Player.Frames(30);
                Assert.True(StoreSettingsController.Instance.IsStoreUnlocked(Scenes.GiftRun));
            }

            Contacts.RayHit(Host.Commands.Find("GiftRunBuilding"));
            InputFeed.Touch(100, 100);
            Player.Frames(300);
            Assert.Equal(Scenes.GiftRun, MasterController.Instance.currentGame);
        }
    }
}
