// The party street's games, each reached as a street building reaches it (MasterController.LoadGame)
// and played to its end screen.
using System.Linq;
using Callarix;
using StandIn;
using Xunit;

namespace Tests
{
    public class PartyTests
    {
        static void Play(Scenes game)
        {
            MasterController.Instance.LoadGame(game);
            TestSetup.PastHowTo();
        }

        // Runs frames until the round has started (after the first-play tutorial and the countdown).
        static void UntilRunning()
        {
            for (int i = 0; i < 600 && !GameController.Instance.IsGameRunning; i++)
                Player.Frame();
            Assert.True(GameController.Instance.IsGameRunning);
        }

        static void Click(string name) => Assert.True(Pointer.Click(Host.Commands.Find(name)));

        static void Hit(string a, string b) => Assert.True(Contacts.Hit(Host.Commands.Find(a), Host.Commands.Find(b)));

        static string FinalScore() => Texts.All().Single(t => t.Item1.name == "finalScoreText").Item2;

        // Item Hunt opens only by its purchase: the wrapper over the shop takes the tap until the
        // player buys it in the store (billing set to paid, as only a test may), then it goes, and
        // stays gone after a relaunch.
        [Fact]
        public void ItemHuntOpensByItsPurchase()
        {
            string dataPath = TestSetup.LaunchToMap(TestSetup.NewSave("{\"ints\":{\"TOS\":1,\"TutorialStateVersioned\":100}}"));
            TestSetup.Commands("click PartyStreetIcon", "frames 500", "click ItemHuntBuilding", "frames 30");
            Assert.False(Host.Commands.Find("ItemHuntWrapper").GetComponent<ItemHuntUnlockHelpButton>().enabled);
            Assert.False(PanelManager.Instance.GetPanel<UnlockShopPanel>().isActiveAndEnabled);
            Billing.Paid = true;
            try
            {
                TestSetup.Commands("click GemsButton", "frames 30", "click IAPSpecialsTab", "frames 30", "click party_store", "frames 400", "click IAPCloseButton", "frames 30");
            }
            finally
            {
                Billing.Paid = false;
            }
            Assert.Null(Host.Commands.Find("ItemHuntWrapper"));
            Assert.True(StoreSettingsController.Instance.IsStoreUnlocked(Scenes.ItemHunt));
            TestSetup.LaunchToMap(dataPath);
            TestSetup.Commands("click PartyStreetIcon", "frames 500");
            Assert.Null(Host.Commands.Find("ItemHuntWrapper"));
            TestSetup.Commands("click ItemHuntBuilding", "frames 300");
            Assert.Equal(Scenes.ItemHunt, MasterController.Instance.currentGame);
            Click("SelectCupcakeChic");
            UntilRunning();

            // A bump at no score stays at 0; two gifts +2 each; a bump -1.
            Hit("CupcakeChic", "CheekyChocolate");
            Player.Frames(90);
            Hit("CupcakeChic", "Gift1");
            Player.Frames(5);
            Hit("CupcakeChic", "Gift2");
            Player.Frames(5);
            Hit("CupcakeChic", "GoogyEgg");

            // The round ends on the timer (60 s).
            Player.Frames(60 * 60 + 120);
            Assert.Equal("3", FinalScore());
        }

        [Fact]
        public void DanceParty()
        {
            TestSetup.BootToHub();
            Play(Scenes.DanceParty);
            UntilRunning();

            // The track's notes: 3 s lane 1, 4 s lane 2, 5 s lane 3, 6 s lane 4, 7 s lane 1, 8 s lane 2.
            Player.Frames(180);
            Click("Lane1");         // on time: perfect +3
            Click("Lane4");         // its note is 3 s away: a miss -1
            Player.Frames(60);
            Click("Lane2");         // perfect +3
            Player.Frames(64);
            Click("Lane3");         // 0.07 s late: great +2

            // The last three notes pass untapped (-1 each); the round ends with the 10 s song.
            Player.Frames(6 * 60);
            Assert.Equal("4", FinalScore());
        }

        [Fact]
        public void BumperCars()
        {
            TestSetup.BootToHub();
            Play(Scenes.BumperCars);
            UntilRunning();

            // A touch on the right half of the screen turns the player's car.
            UnityEngine.Transform car = Host.Commands.Find("PlayerCar").transform;
            float heading = car.eulerAngles.y;
            InputFeed.Touch(900, 500);
            Player.Frames(2);
            Assert.NotEqual(heading, car.eulerAngles.y);

            // The player pops a balloon of each rival (+2 each); a rival pops one of the player's (-1).
            // Each car that loses one is safe for 2 s.
            Pop("RivalCar1", "PlayerCar");
            Pop("RivalCar2", "PlayerCar");
            Player.Frames(130);
            Pop("PlayerCar", "RivalCar2");
            Player.Frames(130);
            Pop("RivalCar1", "PlayerCar");
            Pop("RivalCar2", "PlayerCar");
            Player.Frames(130);
            // The last balloons: both rivals are out and the round ends.
            Pop("RivalCar1", "PlayerCar");
            Pop("RivalCar2", "PlayerCar");
            Player.Frames(30);
            Assert.Equal("11", FinalScore());
        }

        // The other car stays in the balloon trigger of the owner's first balloon.
        static void Pop(string owner, string other) =>
            Assert.True(Contacts.Stay(Host.Commands.Find(owner + "Balloon1(Clone)"), Host.Commands.Find(other)));
    }
}
