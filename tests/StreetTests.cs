// The Shopville map and its streets: a street opened from the map, a shop building tapped (open,
// locked with too few keys and with enough), a prop's hidden coin, a locket. The first-time
// tutorial locks the map and the street to its own steps, so these start from a save whose
// tutorial is done (TutorialManager's "TutorialStateVersioned" past the last step).
using System;
using System.IO;
using System.Linq;
using Callarix.Hub;
using Newtonsoft.Json.Linq;
using TorvaRa;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StreetTests
    {
        // Boots a save holding these ints (and the tutorial done) to the map.
        static string BootToMap(JObject ints = null)
        {
            ints = ints ?? new JObject();
            ints["TOS"] = 1;
            ints["TutorialStateVersioned"] = 100;
            string dataPath = TestSetup.NewSave(new JObject { ["ints"] = ints }.ToString());
            Host.Boot.Start(dataPath);
            StandIn.Player.Frames(200);
            return dataPath;
        }

        // The player taps a street icon on the map.
        static void OpenStreet(string street)
        {
            StandIn.Pointer.Click(Host.Commands.Find(street + "Icon"));
            StandIn.Player.Frames(500);
        }

        // The player taps a street object: CameraPan's ray meets its collider.
        static void Tap(string name)
        {
            StandIn.Contacts.RayHit(Host.Commands.Find(name));
            StandIn.InputFeed.Touch(100, 100);
            StandIn.Player.Frames(3);
        }

        [Fact]
        public void StreetIconOnTheMapOpensTheStreet()
        {
            BootToMap();
            Assert.Equal(Scenes.Shopville, MasterController.Instance.currentGame);
            OpenStreet("FoodStreet");
            Assert.Equal(Scenes.FoodStreet, MasterController.Instance.currentGame);
            Assert.NotNull(Host.Commands.Find("PamCakeBuilding"));
        }

        [Fact]
        public void UnlockedShopBuildingOpensItsGame()
        {
            BootToMap();
            OpenStreet("MainStreet");
            Tap("CandyShopBuilding");
            StandIn.Player.Frames(300);
            Assert.Equal(Scenes.CandyShop, MasterController.Instance.currentGame);
        }

        // A locked shop's panel shows the game's title and key cost; it unlocks only for enough keys.
        [Fact]
        public void LockedShopUnlocksForKeysOnlyWhenEnough()
        {
            BootToMap(new JObject { ["PlayerCurrency_Keys"] = 12 });
            OpenStreet("MainStreet");
            Tap("CupcakeShopBuilding");
            StandIn.Player.Frames(30);
            UnlockShopPanel panel = PanelManager.Instance.GetPanel<UnlockShopPanel>();
            Assert.True(panel.isActiveAndEnabled);
            Assert.Equal("15", Host.Commands.Find("storeCost").GetComponent<TMPro.TextMeshProUGUI>().text);
            Assert.Equal("Cupcake Shop", Host.Commands.Find("nameText").GetComponent<TMPro.TextMeshProUGUI>().text);

            // 12 keys for a 15-key shop: the key store opens, nothing is spent.
            StandIn.Pointer.Click(Host.Commands.Find("UnlockStoreButton"));
            StandIn.Player.Frames(30);
            Assert.Equal(12, (int)PlayerCurrency.Instance.Keys);
            Assert.False(StoreSettingsController.Instance.IsStoreUnlocked(Scenes.CupcakeShop));
            Assert.True(PanelManager.Instance.GetPanel<IAPPanel>().isActiveAndEnabled);

            // Back from the key store to the unlock panel, with enough keys.
            PlayerCurrency.Instance.AddKeys(8);
            StandIn.Pointer.Click(Host.Commands.Find("IAPCloseButton"));
            StandIn.Player.Frames(30);
            StandIn.Pointer.Click(Host.Commands.Find("UnlockStoreButton"));
            StandIn.Player.Frames(30);
            Assert.Equal(5, (int)PlayerCurrency.Instance.Keys);
            Assert.True(StoreSettingsController.Instance.IsStoreUnlocked(Scenes.CupcakeShop));
            Assert.False(Host.Commands.Find("CupcakeShopBuilding").transform.Find("LockedSign").gameObject.activeSelf);

            Tap("CupcakeShopBuilding");
            StandIn.Player.Frames(300);
            Assert.Equal(Scenes.CupcakeShop, MasterController.Instance.currentGame);
        }

        // Fashion Boutique is sold only by its purchase: keys do not open it, an unpaid purchase ends
        // in the purchase error, and the shop stays wrapped and locked after a relaunch.
        [Fact]
        public void ShopSoldByPurchaseStaysLockedWhileUnpaid()
        {
            string dataPath = TestSetup.LaunchToMap(TestSetup.NewSave("{\"ints\":{\"TOS\":1,\"TutorialStateVersioned\":100,\"PlayerCurrency_Keys\":50}}"));
            OpenStreet("FashionStreet");
            TestSetup.Commands("click FashionBoutiqueBuilding");
            StandIn.Player.Frames(60);
            Assert.False(PanelManager.Instance.GetPanel<UnlockShopPanel>().isActiveAndEnabled);

            TestSetup.Commands("click GemsButton", "frames 30", "click IAPSpecialsTab", "frames 30", "click mystery_store", "frames 60");
            Assert.Contains("panelTitleTMP: Purchase Error", TestSetup.Commands("texts"));
            Assert.Equal(50, (int)PlayerCurrency.Instance.Keys);

            TestSetup.LaunchToMap(dataPath);
            OpenStreet("FashionStreet");
            Assert.False(StoreSettingsController.Instance.IsStoreUnlocked(Scenes.FashionBoutique));
            Assert.NotNull(Host.Commands.Find("FashionBoutiqueWrapper"));
        }

        // The street's characters: a quest giver's pin opens the popup of its quest (closed by its
        // button); a character carrying a coin (one walks on half the first visits: new players
        // until it does) pays it when tapped.
        [Fact]
        public void QuestPinOpensItsQuestAndTheCoinCharacterPaysACoin()
        {
            int player = 0;
            do
            {
                TestSetup.LaunchToMap(TestSetup.NewSave("{\"ints\":{\"TOS\":1,\"TutorialStateVersioned\":100,\"Starter_Pack_Shown\":1}}"));
                OpenStreet("MainStreet");
            }
            while (++player < 30 && Host.Commands.Find("ShopkinCoin(Clone)") == null);
            QuestHolderStreet pin = UnityEngine.Object.FindObjectsOfType<QuestHolderStreet>().First();
            Assert.True(StandIn.Pointer.Click(pin.gameObject));
            StandIn.Player.Frames(200);
            Assert.Equal(pin.QuestSlot.RequirementString, StandIn.Texts.All().Single(t => t.Item1.name == "description_TMP").Item2);
            TestSetup.Commands("click QuestPopupCloseButton", "frames 30");
            Assert.False(PanelManager.Instance.GetPanel<QuestPopupPanel>().isActiveAndEnabled);

            int coins = PlayerController.Instance.TotalCoins;
            TestSetup.Commands("click ShopkinCoin(Clone)", "frames 200");
            Assert.Equal(coins + 1, PlayerController.Instance.TotalCoins);
            Assert.Null(Host.Commands.Find("ShopkinCoin(Clone)"));
        }

        [Fact]
        public void HiddenCoinInAPropPaysOnce()
        {
            BootToMap();
            // The street hides a coin in a prop now and then (HubController.InitGame): visit until it does.
            HubInteractableProp prop = null;
            for (int visit = 0; visit < 40 && prop == null; visit++)
            {
                MasterController.Instance.LoadStreet(Scenes.MainStreet);
                StandIn.Player.Frames(150);
                prop = UnityEngine.Object.FindObjectsOfType<HubInteractableProp>().FirstOrDefault(p => p.HasCoin());
            }
            Assert.NotNull(prop);
            int coins = PlayerController.Instance.TotalCoins;

            Tap(prop.name);
            StandIn.Player.Frames(400);
            Assert.Equal(coins + 1, PlayerController.Instance.TotalCoins);
            Assert.Contains(Enumerable.Range(0, 3), n => MKPlayerPrefs.HasKey("HubCoin" + n + "Collected"));

            Tap(prop.name);
            StandIn.Player.Frames(400);
            Assert.Equal(coins + 1, PlayerController.Instance.TotalCoins);
        }

        // Boots a save holding these ints, with the lockets placed at 0, 5 and 10, and taps the third
        // locket on Vacation Street.
        static void FindThirdLocket(JObject ints)
        {
            ints["LilSecrets_Locket_One_LocationID"] = 0;
            ints["LilSecrets_Locket_Two_LocationID"] = 5;
            ints["LilSecrets_Locket_Three_LocationID"] = 10;
            BootToMap(ints);
            OpenStreet("VacationStreet");
            Tap("Locket10");
        }

        [Fact]
        public void LocketIsUnlockedAndShowsTheLocketPanel()
        {
            FindThirdLocket(new JObject());
            StandIn.Player.Frames(60);
            Assert.True(MasterController.Instance.UnlockManager.IsLocketUnlocked(3));
            Assert.False(MasterController.Instance.UnlockManager.IsLocketUnlocked(1));
            Assert.True(PanelManager.Instance.GetPanel<LilSecretsLocketPanel>().isActiveAndEnabled);
            // The panel ticks the locket just found, and not one still hidden.
            Assert.True(Host.Commands.Find("LocketCheckBox3").GetComponent<SpriteToggle>().IsEnabled);
            Assert.False(Host.Commands.Find("LocketCheckBox1").GetComponent<SpriteToggle>().IsEnabled);
        }

        // The third locket found: the panel closes by its button, which takes the player to the map,
        // where the street is unlocked and opened.
        [Fact]
        public void ThreeLocketsUnlockLilSecretsStreet()
        {
            FindThirdLocket(new JObject { ["LilSecrets_Locket_One"] = 1, ["LilSecrets_Locket_Two"] = 1 });
            Assert.Equal("", TestSetup.Commands("frames 60", "click LocketSubmitButton", "frames 600"));
            Assert.True(MasterController.Instance.UnlockManager.LilSecretsStreetIsUnlocked);
            Assert.Equal(Scenes.LilSecretsStreet, MasterController.Instance.currentGame);
        }

        // The three lockets' places, drawn on the first launch (seed 2 draws them apart, so none is
        // drawn again), stay where they are on the next.
        [Fact]
        public void LocketPlacesStayAfterARelaunch()
        {
            UnityEngine.Random.InitState(2);
            string dataPath = BootToMap();
            int[] places = Enumerable.Range(0, 12).Where(MasterController.Instance.UnlockManager.IsLocketLocationUsed).ToArray();
            Host.Boot.Start(dataPath);
            StandIn.Player.Frames(200);
            Assert.Equal(places, Enumerable.Range(0, 12).Where(MasterController.Instance.UnlockManager.IsLocketLocationUsed));
        }

        // On Main Street in the tutorial, the first quest (a Candy Shop game) is claimed and the
        // next one has no shop ("unlock a shop"); its giver is drawn at random, so the claim is
        // tried on seeds until the pin's own figure gets it: the pin stays hidden, without a fault.
        [Fact]
        public void QuestPinOfAQuestWithoutAShopStaysHidden()
        {
            var log = new StringWriter();
            GameObject pin = null;
            for (int seed = 0; seed < 60 && (pin == null || QuestController.Instance.GetQuestSlot(0).QuestGiver != ObjectiveCharacter.LippyLips); seed++)
            {
                Host.Boot.Start(TestSetup.NewSave("{\"ints\": {\"TOS\": 1, \"TutorialStateVersioned\": 11, \"Q_QuestSlot_Giver_0\": 4, \"Q_QuestSlot_Requirement_0\": 1}," +
                    " \"floats\": {\"Q_QuestSlot_Progress_0\": 1}, \"strings\": {\"CurrentTutorialMilestone\": \"NewPlayerReward\"," +
                    " \"Q_QuestSlot_ID_0\": \"CandyShop-Common_PlayGame-0\", \"Q_QuestSlot_StartDate_0\": \"" + DateTime.Now.ToString("o") + "\"}}"));
                StandIn.Player.Frames(300);
                pin = Host.Commands.Find("QuestHolderStreet(Clone)");
                log = new StringWriter();
                TextWriter console = Console.Out;
                UnityEngine.Random.InitState(seed);
                Console.SetOut(log);
                try
                {
                    StandIn.Pointer.Click(Host.Commands.Find("questButton"));
                    StandIn.Player.Frames(10);
                    StandIn.Pointer.Click(Host.Commands.Find("QuestClaimButton"));
                    StandIn.Player.Frames(60);
                }
                finally
                {
                    Console.SetOut(console);
                }
            }
            Assert.Equal(ObjectiveCharacter.LippyLips, QuestController.Instance.GetQuestSlot(0).QuestGiver);
            Assert.Equal(Scenes.None, QuestController.Instance.GetQuestSlot(0).Quest.Scenes);
            Assert.False(pin.activeSelf);
            Assert.DoesNotContain("QuestHolderStreet.Reload", log.ToString());
        }
    }
}
