/*
 * Plays Candy Shop and Cupcake Shop rounds and checks their scores, the fish lock on the bag, and
 * the retry path through the free-coin offer. The Candy Shop tests boot to the hub, load the game,
 * skip the how-to and wait 250 frames for play to start. They then steer candy by faking contacts
 * with the bag entry or the floor, with no drag input. The Cupcake tests instead launch a save
 * with the shop unlocked and click through Main Street to the building. They pass
 * TestSetup.PlayCupcake two pickers that take the ordered choice and return the one to make.
 */
using System.Linq;
using Callarix.CandyShop;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CandyCupcakeTests
    {
        /// <summary>
        /// First returns the earliest matching text and throws when no object has that name, so a
        /// missing label fails the test at once.
        /// </summary>
        static string Text(string name) => StandIn.Texts.All().First(t => t.Item1.name == name).Item2;

        [Fact]
        public void CandyShopRound()
        {
            TestSetup.BootToHub();
            MasterController.Instance.LoadGame(Scenes.CandyShop);
            TestSetup.PastHowTo();
            StandIn.Player.Frames(250);
            // The loop below runs only while the round is running, so this checks that the
            // countdown has finished before any candy is steered.
            Assert.True(CandyShopController.Instance.IsGameRunning);
            // The request's picture name is later compared with each candy group's enum name, so
            // the two must be spelled alike for the +3 to be expected.
            string requested = TestSetup.Picture("candyRequestImage");
            GameObject bag = Host.Commands.Find("BagEntry");

            // Falling candy, fish aside, goes into the bag (the requested kind +3, others +1) until
            // the score reaches 20; from then on it falls to the floor and scores nothing.
            GameObject floor = Host.Commands.Find("Floor");
            int expected = 0;
            while (CandyShopController.Instance.IsGameRunning)
            {
                // Each pass handles every non-fish candy found at that moment, then checks the
                // score once and waits 30 frames.
                foreach (Candy candy in Object.FindObjectsOfType<Candy>().Where(c => c.group != CandyShopUI.CandyGroup.Fish))
                {
                    if (expected >= 20)
                    {
                        StandIn.Contacts.Hit(candy.gameObject, floor);
                        Assert.False(candy.gameObject.activeSelf);
                        continue;
                    }
                    // The 20 check comes before the add, so the score can pass 20: at 19 a
                    // requested candy brings it to 22, and later candies go to the floor.
                    expected += candy.group.ToString() == requested ? 3 : 1;
                    StandIn.Contacts.Hit(candy.gameObject, bag);
                }
                Assert.Equal(expected.ToString(), Text("scoreTextNormal"));
                StandIn.Player.Frames(30);
            }
            StandIn.Player.Frames(120);
            Assert.Equal(expected.ToString(), Text("finalScoreText"));
        }

        // A fish caught scores nothing and locks the bag: the player's drag does not move it until
        // the lock animation has played.
        [Fact]
        public void CandyShopFishLocksTheBag()
        {
            TestSetup.BootToHub();
            MasterController.Instance.LoadGame(Scenes.CandyShop);
            TestSetup.PastHowTo();
            StandIn.Player.Frames(250);
            Candy fish = null;
            // Polls every 10 frames until a fish appears or the round stops.
            while (fish == null && CandyShopController.Instance.IsGameRunning)
            {
                StandIn.Player.Frames(10);
                fish = Object.FindObjectsOfType<Candy>().FirstOrDefault(c => c.group == CandyShopUI.CandyGroup.Fish);
            }
            GameObject bag = Host.Commands.Find("CandyBag");
            StandIn.Contacts.Hit(fish.gameObject, Host.Commands.Find("BagEntry"));
            Assert.False(fish.gameObject.activeSelf);
            Assert.Equal("0", Text("scoreTextNormal"));

            // A drag from mid-screen to the right edge at height 300, which would move the bag
            // right if it were free.
            StandIn.InputFeed.Drag(Screen.width / 2, 300, Screen.width, 300);
            StandIn.Player.Frames(20);
            // Within 20 frames of the fish the bag has not left x 0.
            Assert.Equal(0f, bag.transform.position.x);
            // With these 60 more frames, 80 have passed since the catch, enough for the lock
            // animation, so the same drag now moves the bag.
            StandIn.Player.Frames(60);
            StandIn.InputFeed.Drag(Screen.width / 2, 300, Screen.width, 300);
            StandIn.Player.Frames(20);
            Assert.True(bag.transform.position.x > 0f);
        }

        // A cupcake from the Main Street building (the shop unlocked), past the intro message.
        static void MakeCupcake(System.Func<string, string> frosting, System.Func<string, string> topping)
        {
            // The save's ints skip the terms, the tutorial and the starter pack, and unlock the
            // shop so its building opens the game.
            TestSetup.LaunchToMap(TestSetup.NewSave("{\"ints\": {\"TOS\": 1, \"TutorialStateVersioned\": 100, \"Starter_Pack_Shown\": 1, \"StoreSettings_Unlocked_CupcakeShop\": 1}}"));
            Host.Commands.Run("click MainStreetIcon", System.IO.TextWriter.Null);
            StandIn.Player.Frames(500);
            Host.Commands.Run("click CupcakeShopBuilding", System.IO.TextWriter.Null);
            StandIn.Player.Frames(400);
            Assert.True(StandIn.Pointer.Click(Host.Commands.Find("SpeechBubbleButton")));
            StandIn.Player.Frames(100);
            TestSetup.PlayCupcake(frosting, topping);
        }

        [Fact]
        public void CupcakeShopRound()
        {
            // The ordered cupcake: 1 + both parts right.
            MakeCupcake(ordered => ordered, ordered => ordered);
            // 1 for the cupcake plus 1 each for the right frosting and the right topping.
            Assert.Equal("3", Text("finalScoreText"));

            // Retry: the free-coin offer comes first; its no-thanks starts the next cupcake.
            StandIn.Pointer.Click(Host.Commands.Find("EndGameRestartButton"));
            StandIn.Player.Frames(300);
            Assert.True(StandIn.Pointer.Click(Host.Commands.Find("DoubleCoinsCloseButton")));
            StandIn.Player.Frames(300);
            Assert.NotNull(Host.Commands.Find("ButterStick"));
        }

        [Fact]
        public void CupcakeShopWrongFrosting()
        {
            // The frosting picker returns Green for a Blue order and Blue otherwise, so it never
            // matches; 1 + 1 for the topping gives 2.
            MakeCupcake(ordered => ordered == "Blue" ? "Green" : "Blue", ordered => ordered);
            Assert.Equal("2", Text("finalScoreText"));
        }
    }
}
