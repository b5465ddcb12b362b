using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The store: the HUD's buttons open the IAP panel's pages; its packs are bought through the
    // billing stand-in, which answers unpaid unless a test says otherwise.
    public class StoreTests
    {
        // A returning player (tutorial done) with 50 gems, on the map; launched again on the same
        // save when given one. The map offers the starter pack (the first time) or the newsletter
        // sign-up; the player closes it.
        static string BootReturningPlayer(string dataPath = null)
        {
            dataPath = dataPath ?? TestSetup.NewSave(
                "{\"ints\": {\"TOS\": 1, \"Player_CurrentLevel\": 4, \"Player_Experience\": 30, \"PlayerCurrency_Gems\": 50}, \"floats\": {}," +
                " \"strings\": {\"MKPlayerPrefs_LastCodeVersion\": \"1.0.0\"}}");
            return TestSetup.LaunchToMap(dataPath);
        }

        static void Tap(string name)
        {
            StandIn.Pointer.Click(Host.Commands.Find(name));
            StandIn.Player.Frames(30);
        }

        static string Text(string name) => StandIn.Texts.All().Last(t => t.Item1.name == name).Item2;

        static IAPPanel Store => PanelManager.Instance.GetPanel<IAPPanel>();

        [Fact]
        public void BuyGemPackUnpaidShowsErrorAndGrantsNothing()
        {
            BootReturningPlayer();
            Tap("GemsButton");
            Assert.True(Store.GetPanel<IAPGemSubPanel>().isActiveAndEnabled);
            Assert.Equal("$0.99", Text("gem_pack_1_Price"));

            Tap("gem_pack_1");
            Assert.Equal("Purchase Error", Text("panelTitleTMP"));
            Assert.Equal("Payment declined.", Text("panelBodyTMP"));
            Assert.Equal(50, (int)PlayerCurrency.Instance.Gems);

            // The key counter opens the key page.
            Tap("DialogTickButton");
            Tap("IAPCloseButton");
            StandIn.Player.Frames(30);
            Tap("KeysButton");
            Assert.True(Store.GetPanel<IAPKeySubPanel>().isActiveAndEnabled);
        }

        [Fact]
        public void BuyGemPackPaidGrantsGems()
        {
            BootReturningPlayer();
            StandIn.Billing.Paid = true;
            try
            {
                Tap("GemsButton");
                Tap("gem_pack_1");
                Assert.Equal(160, (int)PlayerCurrency.Instance.Gems);
                Assert.True(PanelManager.Instance.GetPanel<GiftOpenPanel>().isActiveAndEnabled);
            }
            finally
            {
                StandIn.Billing.Paid = false;
            }
        }

        [Fact]
        public void RestoreFindsNothing()
        {
            BootReturningPlayer();
            Tap("SettingsButton");
            Tap("RestorePurchasesButton");
            Assert.Equal("Restore Purchases", Text("panelTitleTMP"));
            Assert.Equal("No purchases to restore.", Text("panelBodyTMP"));
        }

        // The server's specials fill the specials page's tiles; one bought unpaid shows the purchase
        // error and grants nothing.
        [Fact]
        public void SpecialShownAndRefusedUnpaid()
        {
            BootReturningPlayer();
            int keys = PlayerCurrency.Instance.Keys;
            Tap("StarterPackButton");
            Assert.Equal("Key Special", Text("Special2Title"));
            Assert.Equal("40", Text("Special2Quantity"));

            Tap("Special2Button");
            Assert.Equal("Purchase Error", Text("panelTitleTMP"));
            Assert.Equal(50, (int)PlayerCurrency.Instance.Gems);
            Assert.Equal(keys, (int)PlayerCurrency.Instance.Keys);
        }

        // A returning player's launch starts the two-day offer window: the map opens the store
        // once, and the HUD's offer button opens the specials page with the pack and its countdown.
        [Fact]
        public void StarterPackOffer()
        {
            string dataPath = TestSetup.NewSave("{\"ints\": {\"TOS\": 1, \"Player_CurrentLevel\": 4, \"PlayerCurrency_Gems\": 50}}");
            Host.Boot.Start(dataPath);
            StandIn.Player.Frames(260);
            Assert.True(Store.isActiveAndEnabled);
            Tap("IAPCloseButton");
            Assert.StartsWith("1d 23h", Text("StarterPackTime"));

            Tap("StarterPackButton");
            Assert.True(Store.GetPanel<IAPSpecialsSubPanel>().isActiveAndEnabled);
            Assert.True(Host.Commands.Find("starter_pack").activeInHierarchy);
            Assert.StartsWith("Limited Offer: 1d 23h", Text("StarterPackOfferTime"));

            Tap("starter_pack");
            Assert.Equal("Purchase Error", Text("panelTitleTMP"));
            Assert.Equal(50, (int)PlayerCurrency.Instance.Gems);
        }

        // Paid, the pack grants its gems and keys, and the offer is gone on the next launch.
        [Fact]
        public void StarterPackPaidIsGoneAfterRelaunch()
        {
            string dataPath = BootReturningPlayer();
            StandIn.Billing.Paid = true;
            try
            {
                Tap("StarterPackButton");
                Tap("starter_pack");
                Assert.Equal(350, (int)PlayerCurrency.Instance.Gems);
                Assert.Equal(60, (int)PlayerCurrency.Instance.Keys);
            }
            finally
            {
                StandIn.Billing.Paid = false;
            }
            BootReturningPlayer(dataPath);
            Assert.Null(Host.Commands.Find("StarterPackButton"));
        }
    }
}
