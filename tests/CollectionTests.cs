// Blind boxes and the collection: coins earned in a round fill the blind bag bar and open a box, whose
// figure then shows in My Collection; the collection filtered by a team and by favourites; the name
// the player enters (kept, empty, refused by the profanity filter); a VIP code the server refuses.
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using TorvaRa;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CollectionTests
    {
        // A save past the tutorial holding these ints and strings, booted to the map; the player
        // closes the starter-pack offer the map opens on this first visit.
        static void BootToMap(JObject ints, JObject strings = null)
        {
            ints["TOS"] = 1;
            ints["TutorialStateVersioned"] = 100;
            string dataPath = TestSetup.NewSave(new JObject { ["ints"] = ints, ["strings"] = strings ?? new JObject() }.ToString());
            Host.Boot.Start(dataPath);
            StandIn.Player.Frames(300);
            StandIn.Pointer.Click(Host.Commands.Find("IAPCloseButton"));
            StandIn.Player.Frames(60);
        }

        static void Click(string name)
        {
            StandIn.Pointer.Click(Host.Commands.Find(name));
            StandIn.Player.Frames(60);
        }

        static string[] Texts(string name) => StandIn.Texts.All().Where(t => t.Item1.name == name).Select(t => t.Item2).ToArray();

        // The HUD's My Callarix button; the HUD's blind box and level bars go with the HUD.
        static void OpenCollection()
        {
            Click("myCollectionButton");
            StandIn.Player.Frames(300);
            Assert.Equal(Scenes.MyCollection, MasterController.Instance.currentGame);
            Assert.Empty(Texts("CoinsText").Concat(Texts("LevelText")));
        }

        [Fact]
        public void EarnCoinsToOpenABoxAndSeeTheFigureInTheCollection()
        {
            BootToMap(new JObject { ["total_coins"] = 8 });
            // A round of Bone Toss: two bones caught.
            MasterController.Instance.LoadGame(Scenes.BoneToss);
            StandIn.Player.Frames(300);
            for (int i = 0; i < 2; i++)
            {
                StandIn.InputFeed.Touch(10, 10);
                StandIn.Player.Frames(2);
                StandIn.Contacts.Hit(Object.FindObjectsOfType<Callarix.BoneToss.Bone>().Last().gameObject, GameObject.Find("Dog"));
                StandIn.Player.Frames(2);
            }
            StandIn.Player.Frames(3900);
            Click("EndGameHomeButton");
            StandIn.Player.Frames(600);

            // The coins passed the threshold (10): a box opens, the rest stays on the bar.
            Assert.True(PanelManager.Instance.GetPanel<BlindBoxOpenPanel>().isActiveAndEnabled);
            Assert.Equal(new[] { "1/10" }, Texts("CoinsText"));
            Click("BlindBoxTapButton");
            StandIn.Player.Frames(60);
            string figure = Texts("nameText").Single();
            Assert.Equal(new[] { "New!" }, Texts("duplicateText"));
            Click("ShopkinDetailsCloseButton");
            Click("DoubleShopkinCloseButton");
            StandIn.Player.Frames(300);
            Assert.Equal(1, MasterController.Instance.ShopkinManager.GetShopkinUnlockCount());

            OpenCollection();
            Assert.Equal(new[] { "1/67" }, Texts("TotalCollectedCount"));
            Assert.Contains(figure, Texts("ShopkinName"));
        }

        // The blind box beside the HUD opens the store's box page; two figures bought with gems.
        [Fact]
        public void BuyABoxWithGems()
        {
            BootToMap(new JObject { ["PlayerCurrency_Gems"] = 150 });
            Click("BlindBagButton");
            Assert.True(PanelManager.Instance.GetPanel<IAPPanel>().GetPanel<IAPBlindBoxSubPanel>().isActiveAndEnabled);
            Click("TwoCallarixBox");
            Assert.Equal(new[] { "Buy 2 Callarix for 100 gems?" }, Texts("panelBodyTMP"));
            // Two draws that give two figures (a draw may repeat one).
            Random.InitState(7);
            Click("DialogTickButton");
            Assert.True(PanelManager.Instance.GetPanel<BlindBoxOpenPanel>().isActiveAndEnabled);
            Assert.Equal(50, (int)PlayerCurrency.Instance.Gems);
            Assert.Equal(2, MasterController.Instance.ShopkinManager.GetShopkinUnlockCount());
            StandIn.Player.Frames(60);
            Click("BlindBoxTapButton");
            Assert.Equal(new[] { "New!" }, Texts("duplicateText"));
        }

        // Too few gems: confirming sends the player to the gem page; nothing is spent or unlocked.
        [Fact]
        public void TooFewGemsForABoxOpensTheGemPage()
        {
            BootToMap(new JObject { ["PlayerCurrency_Gems"] = 150 });
            Click("BlindBagButton");
            Click("TenCallarixBox");
            Click("DialogTickButton");
            Assert.True(PanelManager.Instance.GetPanel<IAPPanel>().GetPanel<IAPGemSubPanel>().isActiveAndEnabled);
            Assert.Equal(150, (int)PlayerCurrency.Instance.Gems);
            Assert.Equal(0, MasterController.Instance.ShopkinManager.GetShopkinUnlockCount());
            Assert.False(PanelManager.Instance.GetPanel<BlindBoxOpenPanel>().isActiveAndEnabled);
        }

        [Fact]
        public void FilterTheCollectionByATeamAndByFavourites()
        {
            BootToMap(new JObject(), new JObject { ["OwnedCallarix"] = "{\"2-011\":1}" });
            OpenCollection();
            Assert.Equal(67, Texts("ShopkinName").Length);

            // The team wheel dragged two teams on to Frozen, applied: only that team's 21 figures.
            Click("FilterButton");
            TestSetup.Commands("uidrag TeamWheel 0 -100", "frames 60");
            Click("ApplyButton");
            Assert.Equal(new[] { "Frozen" }, Texts("TeamLabel"));
            Assert.Equal(21, Texts("ShopkinName").Length);

            // The owned figure's details: the heart marks it a favourite; the favourites button
            // shows it alone.
            MyCollectionShopkin owned = Object.FindObjectsOfType<MyCollectionShopkin>().Single(s => s.IsUnlocked);
            Assert.True(StandIn.Pointer.Click(owned.transform.Find("ShopkinButton").gameObject));
            StandIn.Player.Frames(30);
            Click("ShopkinDetailsFavouriteButton");
            Click("ShopkinDetailsCloseButton");
            Click("FavouritesButton");
            Assert.Equal(new[] { owned.GetShopkinName }, Texts("ShopkinName"));
            Assert.Contains("2-011", MKPlayerPrefs.GetString("FavouriteCallarix", ""));
        }

        // The name typed into the name panel's field, then OK.
        static void EnterName(string name)
        {
            TestSetup.Commands("type nameInputField " + name);
            Click("EnterNameOkButton");
        }

        [Fact]
        public void EnterANameAnEmptyOneAndARefusedOne()
        {
            BootToMap(new JObject());
            OpenCollection();
            Assert.Equal(new[] { "My Callarix" }, Texts("MyCallarixTitle"));
            Click("EnterNameButton");

            EnterName(" alice ");
            Assert.Equal("ALICE", PlayerController.Instance.PlayerName);
            Assert.Equal(new[] { "ALICE's Callarix" }, Texts("MyCallarixTitle"));

            EnterName("fooshit");
            Assert.Equal("", PlayerController.Instance.PlayerName);
            Assert.Equal(new[] { "My Callarix" }, Texts("MyCallarixTitle"));

            EnterName("bob");
            EnterName("   ");
            Assert.Equal("", MKPlayerPrefs.GetString("player_name", "x"));
            Assert.Equal(new[] { "My Callarix" }, Texts("MyCallarixTitle"));
        }

        [Fact]
        public void EnterAVIPCodeTheServerRefuses()
        {
            BootToMap(new JObject());
            OpenCollection();
            Click("VIPCodeButton");
            TestSetup.Commands("type VIPCodeInputField abc123");
            Click("VIPCodeEnterButton");
            StandIn.Player.Frames(200);

            // The error shows; nothing is unlocked.
            Assert.True(PanelManager.Instance.GetPanel<DialogPanel>().isActiveAndEnabled);
            Assert.Equal("Sorry, that code is not valid.", Texts("panelBodyTMP").Single());
            Assert.Equal(0, MasterController.Instance.ShopkinManager.GetShopkinUnlockCount());
            Assert.False(PanelManager.Instance.GetPanel<BlindBoxOpenPanel>().isActiveAndEnabled);
            // The dialog's tick closes it over the code panel, which is there again.
            TestSetup.Tap(Host.Commands.Find("DialogTickButton"));
            StandIn.Player.Frames(60);
            Assert.False(PanelManager.Instance.GetPanel<DialogPanel>().isActiveAndEnabled);
            Assert.True(PanelManager.Instance.GetPanel<EnterVIPanel>().isActiveAndEnabled);
        }
    }
}
