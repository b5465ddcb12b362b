using System.IO;
using System.Linq;
using Callarix.CandyShop;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TutorialTests
    {
        static string Text(string name) => StandIn.Texts.All().FirstOrDefault(t => t.Item1.name == name).Item2;

        static SpeechBubblePanel Bubble => PanelManager.Instance.GetPanel<SpeechBubblePanel>();

        static int Step => (int)TutorialManager.Instance.currentTutorialStateIndex;

        // The player reads a message and taps the bubble.
        static string Read()
        {
            StandIn.Player.Frames(40);
            string message = Text("message");
            StandIn.Pointer.Click(Host.Commands.Find("SpeechBubbleButton"));
            StandIn.Player.Frames(2);
            return message;
        }

        // A first launch, from the map into the Candy Shop and back to the street, up to the first
        // tutorial quest.
        static string WalkToTheFirstQuest()
        {
            string dataPath = TestSetup.BootToHub();
            Assert.Equal("Welcome to Shopville!", Read());
            Assert.Equal("Let's visit Main Street.", Read());
            StandIn.Player.Frames(300);
            // Only the street the camera moved to can be tapped.
            Assert.True(MasterController.Instance.IsUILocked(PanelManager.Instance.GetPanel<HUDPanel>().GetQuestButton()));
            Assert.False(MasterController.Instance.IsUILocked(Host.Commands.Find("MainStreetIcon")));
            StandIn.Pointer.Click(Host.Commands.Find("MainStreetIcon"));
            StandIn.Player.Frames(300);
            Assert.Equal(Scenes.MainStreet, MasterController.Instance.currentGame);
            Assert.Equal("This is the Candy Shop. Tap it to play!", Read());
            StandIn.Player.Frames(60);
            Host.Commands.Find("CandyShopBuilding").SendMessage("Interact");
            StandIn.Player.Frames(300);
            Assert.Equal(Scenes.CandyShop, MasterController.Instance.currentGame);
            // The game's first-play how-to.
            Assert.Equal("Drag the bag to catch the candy your customer asks for!", Read());
            Read();
            StandIn.Player.Frames(250);

            // The round: every candy but the fish into the bag.
            GameObject bag = Host.Commands.Find("BagEntry");
            while (CandyShopController.Instance.IsGameRunning)
            {
                foreach (Candy candy in Object.FindObjectsOfType<Candy>().Where(c => c.group != CandyShopUI.CandyGroup.Fish))
                    StandIn.Contacts.Hit(candy.gameObject, bag);
                StandIn.Player.Frames(30);
            }
            StandIn.Player.Frames(300);
            StandIn.Pointer.Click(Host.Commands.Find("EndGameHomeButton"));
            StandIn.Player.Frames(300);
            Assert.Equal(Scenes.MainStreet, MasterController.Instance.currentGame);
            Assert.Equal(9, Step);
            Assert.Equal("You played your first game!", Read());
            Assert.Equal("Here are some coins to get you started.", Read());

            // The reward's blind bags, each opened and its figure looked at.
            for (int i = 0; i < 100 && Step == 9; i++)
            {
                StandIn.Player.Frames(60);
                bool details = PanelManager.Instance.GetPanel<ShopkinDetailsPanel>().gameObject.activeInHierarchy;
                StandIn.Pointer.Click(Host.Commands.Find(details ? "ShopkinDetailsCloseButton" : "BlindBoxTapButton"));
            }
            StandIn.Player.Frames(60);
            Assert.Equal(11, Step);
            return dataPath;
        }

        // The player taps an object and waits.
        static void Tap(string name, int frames = 60)
        {
            StandIn.Pointer.Click(Host.Commands.Find(name));
            StandIn.Player.Frames(frames);
        }

        // The player opens the quests from the HUD, claims the first one (and the level it brings)
        // and closes the panel.
        static void ClaimQuest(bool levelUp)
        {
            Tap("questButton");
            Tap("QuestClaimButton");
            if (levelUp)
                Tap("LevelUpClaimButton");
            Tap("QuestCloseButton", 300);
        }

        // A first launch walks the tutorial from the map into the first game and back to the
        // street, where it points at the quest button (only that button can be used); then the
        // three tutorial quests (the first game, Donutina's shop unlocked with the level-up keys,
        // furniture bought in the cafe), the cafe's buttons and the gift, to the tutorial's end.
        [Fact]
        public void FirstLaunchWalksTheTutorialIntoTheFirstGameAndBack()
        {
            WalkToTheFirstQuest();
            Assert.Equal("NewPlayerReward", PlayerPrefs.GetString("CurrentTutorialMilestone"));
            Assert.Equal("Tap the quest button to claim your reward.", Read());
            // The player takes a while: the reward's bags do not open again.
            StandIn.Player.Frames(180);
            Assert.False(PanelManager.Instance.GetPanel<BlindBoxOpenPanel>().isActiveAndEnabled);
            HUDPanel hud = PanelManager.Instance.GetPanel<HUDPanel>();
            Assert.False(MasterController.Instance.IsUILocked(hud.GetQuestButton()));
            Assert.True(MasterController.Instance.IsUILocked(hud.GetCafeButton()));

            ClaimQuest(true);
            Assert.Equal("Use your keys to unlock Donutina's shop.", Read());
            Host.Commands.Find("DonutinaBuilding").SendMessage("Interact");
            StandIn.Player.Frames(60);
            Tap("UnlockStoreButton");
            Assert.True(StoreSettingsController.Instance.IsStoreUnlocked(Scenes.Donutina));
            Assert.Equal("Claim your quest reward.", Read());
            ClaimQuest(false);

            Assert.Equal("Let's go to the Cafe!", Read());
            Tap("cafeButton", 300);
            Assert.Equal(Scenes.Cafe, MasterController.Instance.currentGame);
            Assert.Equal("Tap here to get items for your Cafe.", Read());
            Tap("getItemsButton");
            Tap("Round Table/notOwned/BuyButton", 30);
            Tap("DialogTickButton");
            Tap("CafeItemStoreCloseButton");
            Assert.Equal("Tap here to customise your Cafe.", Read());
            Tap("customizeButton");
            Tap("CustomiseCloseButton", 300);
            Assert.Equal("Claim your quest reward.", Read());
            ClaimQuest(true);
            // The level's coins may fill the blind bag: the player opens the box and closes its figure.
            for (int i = 0; i < 10 && PanelManager.Instance.GetPanel<BlindBoxOpenPanel>().isActiveAndEnabled; i++)
                Tap(PanelManager.Instance.GetPanel<ShopkinDetailsPanel>().isActiveAndEnabled ? "ShopkinDetailsCloseButton" : "BlindBoxTapButton");

            // Back on the map: the quests are done, then the gift.
            Tap("ShopvilleButton", 300);
            Assert.Equal("You finished all your tutorial quests!", Read());
            Assert.Equal("Tap the gift box to open your gift.", Read());
            Assert.True(MasterController.Instance.IsUILocked(hud.GetQuestButton()));
            Tap("GiftButton", 30);
            Tap("GiftOpenTapButton", 200);
            Tap("GiftOpenTapButton", 0);
            Tap("DoubleGiftCloseButton", 300);
            Assert.True(TutorialManager.Instance.IsTutorialComplete);
            Assert.False(TutorialManager.Instance.IsTutorialActive);
            Assert.Equal(5, PlayerPrefs.GetInt("TutorialVersionCompleted"));
        }

        // A second launch goes on after the last milestone the first one reached (the reward for
        // the first game): the step that takes the player back to the street (from the map's
        // start, with no tap), then the first quest.
        [Fact]
        public void SecondLaunchResumesWhereItStopped()
        {
            string dataPath = WalkToTheFirstQuest();

            Host.Boot.Start(dataPath);
            StandIn.Player.Frames(300);
            Assert.True(TutorialManager.Instance.IsTutorialActive);
            Assert.Equal(Scenes.MainStreet, MasterController.Instance.currentGame);
            Assert.Equal(11, Step);
            Assert.Equal("Tap the quest button to claim your reward.", Text("message"));
        }

        // A game's first play shows its tutorial before the round (a tap in the bubble's first half
        // second does nothing); once a round is played, the next play starts without it. The player
        // has finished the first-time tutorial in an earlier session.
        [Fact]
        public void GameTutorialShowsOnTheFirstPlayOnly()
        {
            StandIn.Player.DataPath = Path.Combine(Path.GetTempPath(), "callarix-tests", System.Guid.NewGuid().ToString("N"));
            PlayerPrefs.SetInt("TutorialStateVersioned", 23);
            PlayerPrefs.SetString("CurrentTutorialMilestone", "CompleteTutorial");
            Host.Boot.Start(StandIn.Player.DataPath);
            StandIn.Player.Frames(60);
            StandIn.Pointer.Click(Host.Commands.Find("AppInformationCloseButton"));
            StandIn.Player.Frames(120);
            Assert.False(TutorialManager.Instance.IsTutorialActive);
            Assert.False(Bubble.gameObject.activeInHierarchy);

            MasterController.Instance.LoadGame(Scenes.CupcakeShop);
            for (int i = 0; i < 300 && !Bubble.gameObject.activeInHierarchy; i++)
                StandIn.Player.Frames(1);
            Assert.Equal("Make the cupcake your customer ordered: pick the frosting and the topping!", Text("message"));
            StandIn.Pointer.Click(Host.Commands.Find("SpeechBubbleButton"));
            Assert.True(Bubble.gameObject.activeInHierarchy);
            StandIn.Player.Frames(40);
            StandIn.Pointer.Click(Host.Commands.Find("SpeechBubbleButton"));
            StandIn.Player.Frames(1);
            Assert.False(Bubble.gameObject.activeInHierarchy);

            // The round, every step, the ordered cupcake.
            StandIn.Player.Frames(100);
            TestSetup.PlayCupcake(ordered => ordered, ordered => ordered);
            Assert.True(PlayerController.Instance.HasGameBeenPlayed(Scenes.CupcakeShop));

            MasterController.Instance.LoadGame(Scenes.CupcakeShop);
            for (int i = 0; i < 300 && !Bubble.gameObject.activeInHierarchy; i++)
                StandIn.Player.Frames(1);
            Assert.False(Bubble.gameObject.activeInHierarchy);
            Assert.Equal(Scenes.CupcakeShop, MasterController.Instance.currentGame);
        }
    }
}
