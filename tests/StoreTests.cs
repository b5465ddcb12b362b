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
        // A returning player (tutorial done) with 50 gems, on the map; extra saved strings optional.
        static void BootReturningPlayer(string strings = "")
        {
            string dataPath = Path.Combine(Path.GetTempPath(), "callarix-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataPath);
            File.WriteAllText(Path.Combine(dataPath, "playerprefs.json"),
                "{\"ints\": {\"TOS\": 1, \"Player_CurrentLevel\": 4, \"Player_Experience\": 30, \"PlayerCurrency_Gems\": 50}, \"floats\": {}," +
                " \"strings\": {\"MKPlayerPrefs_LastCodeVersion\": \"1.0.0\"" + strings + "}}");
            Host.Boot.Start(dataPath);
            StandIn.Player.Frames(260);
            // The map offers the newsletter sign-up; the player closes it.
            EnterEmailPanel email = PanelManager.Instance.GetPanel<EnterEmailPanel>();
            if (email.isActiveAndEnabled)
                email.Close();
            StandIn.Player.Frames(30);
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
            PanelManager.Instance.GetPanel<DialogPanel>().Close();
            Store.Close();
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

        // An offer window running (started on an earlier launch): the map opens the store once,
        // and the HUD's offer button opens the specials page with the pack and its countdown.
        [Fact]
        public void StarterPackOffer()
        {
            BootReturningPlayer(", \"Starter_Pack_Lock_Date\": \"" + DateTime.Now.AddDays(1).ToString("o") + "\"");
            Assert.True(Store.isActiveAndEnabled);
            Store.Close();
            StandIn.Player.Frames(30);

            Tap("StarterPackButton");
            Assert.True(Store.GetPanel<IAPSpecialsSubPanel>().isActiveAndEnabled);
            Assert.True(Host.Commands.Find("starter_pack").activeInHierarchy);
            Assert.StartsWith("Limited Offer: 23h", Text("StarterPackOfferTime"));

            Tap("starter_pack");
            Assert.Equal("Purchase Error", Text("panelTitleTMP"));
            Assert.Equal(50, (int)PlayerCurrency.Instance.Gems);
        }
    }
}
