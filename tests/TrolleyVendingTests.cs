using System;
using System.IO;
using System.Linq;
using Callarix.TrolleyStack;
using UnityEngine;
using Xunit;

namespace Tests
{
    // Trolley Stack and the vending machine.
    public class TrolleyVendingTests
    {
        // A returning player at level 4 (past the first-time tutorial) holding 4 bronze and 2 silver
        // collector coins.
        static void BootReturningPlayer()
        {
            string dataPath = TestSetup.NewSave(
                "{\"ints\": {\"TOS\": 1, \"Player_CurrentLevel\": 4, \"PlayerCurrency_CollectorsCoinsBronze\": 4, \"PlayerCurrency_CollectorsCoinsSilver\": 2}, \"floats\": {}," +
                " \"strings\": {\"MKPlayerPrefs_LastCodeVersion\": \"1.0.0\"}}");
            TestSetup.LaunchToMap(dataPath);
        }

        static string Text(string name) => StandIn.Texts.All().Last(t => t.Item1.name == name).Item2;

        static void Tap(string name)
        {
            StandIn.Pointer.Click(Host.Commands.Find(name));
            StandIn.Player.Frames(2);
        }

        static string[] Picks() => TrolleyStackGameplayManager.currentAiCollection.Select(f => f.FoodType.ToString()).ToArray();

        // The character picks three foods and the player taps them back (+2 each); the next
        // sequence is one food longer, and a wrong tap in it ends the round.
        [Fact]
        public void TrolleyStack()
        {
            BootReturningPlayer();
            // The Food Street building opens the game: the countdown, then the character's picks.
            MasterController.Instance.LoadGame(Scenes.TrolleyStack);
            StandIn.Player.Frames(900);
            string[] picks = Picks();
            Assert.Equal(3, picks.Length);
            foreach (string food in picks)
                Tap(food);
            Assert.Equal("6", Text("scoreTextNormal"));

            StandIn.Player.Frames(900);
            picks = Picks();
            Assert.Equal(4, picks.Length);
            Tap(picks[0]);
            int rounds = PlayerController.Instance.TotalRounds;
            Tap(picks[2]);
            Assert.True(Host.Commands.Find(picks[2]).transform.Find("Wrong").gameObject.activeSelf);
            // A tap while the failure plays ends the round no second time.
            Tap(picks[3]);
            StandIn.Player.Frames(300);
            Assert.True(PanelManager.Instance.GetPanel<EndGamePanel>().gameObject.activeInHierarchy);
            Assert.Equal("8", Text("finalScoreText"));
            Assert.Equal(rounds + 1, PlayerController.Instance.TotalRounds);
        }

        // 3 of the player's 4 bronze coins buy a season 1 mini pack; its two figures join the
        // collection and are revealed one at a time (seed 2 draws a Bakery pack holding the team's
        // last season 1 figure). 2 silver coins are too few to buy anything.
        [Fact]
        public void VendingMachine()
        {
            BootReturningPlayer();
            // The Food Street building opens the machine.
            MasterController.Instance.LoadGame(Scenes.VendingMachine);
            StandIn.Player.Frames(300);
            Assert.Equal("2", Text("silverAvailable"));

            Tap("VendingSilverButton");
            StandIn.Player.Frames(200);
            Assert.Equal(2, PlayerCurrency.Instance.CollectorsCoinsSilver.Value);
            Assert.False(PanelManager.Instance.GetPanel<MiniPackOpenPanel>().gameObject.activeInHierarchy);

            UnityEngine.Random.InitState(2);
            Tap("VendingBronzeButton");
            StandIn.Player.Frames(200);
            Assert.Equal(1, PlayerCurrency.Instance.CollectorsCoinsBronze.Value);
            ShopkinManager collection = MasterController.Instance.ShopkinManager;
            Shopkin[] owned = collection.GetCallarixForTeamSeasonRarity("", 0, "").Where(k => collection.GetUnlockCountForShopkin(k) > 0).ToArray();
            Assert.Equal(2, owned.Length);
            Assert.All(owned, k => Assert.Equal(1, k.Season));
            Assert.Equal(collection.GetCallarixForTeamSeasonRarity("Bakery", 1, "").Last(), owned[1]);

            Tap("MiniPackTapButton");
            StandIn.Player.Frames(120);
            Assert.Equal(owned[0].Name, Text("nameText"));
            Tap("ShopkinDetailsCloseButton");
            StandIn.Player.Frames(120);
            Assert.Equal(owned[1].Name, Text("nameText"));
            Tap("ShopkinDetailsCloseButton");
            StandIn.Player.Frames(120);
            Assert.False(PanelManager.Instance.GetPanel<MiniPackOpenPanel>().gameObject.activeInHierarchy);
            Assert.True(PanelManager.Instance.GetPanel<VendingPanel>().gameObject.activeInHierarchy);
        }
    }
}
