// The cafe, reached from the HUD's cafe button: the item store (buy furniture with enough gems and
// with too few), placing a figure in the figure slot while customising, the trophy cabinet. These
// start from a save whose first-time tutorial is done, whose newsletter question was asked twice
// (so the address panel stays away), at level 2 (the Round Table's) and that owns one figure (so
// one figure slot is open).
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using TorvaRa;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CafeTests
    {
        // Boots a save holding these gems to the map and taps the HUD's cafe button (Launch: the
        // same on a saved game).
        static string OpenCafe(int gems)
        {
            var ints = new JObject { ["TOS"] = 1, ["Starter_Pack_Shown"] = 1, ["TutorialStateVersioned"] = 100, ["PlayerCurrency_Gems"] = gems, ["askAttempts"] = 2, ["Player_CurrentLevel"] = 2 };
            var strings = new JObject { ["OwnedCallarix"] = "{\"2-011\":1}" };
            string dataPath = TestSetup.NewSave(new JObject { ["ints"] = ints, ["strings"] = strings }.ToString());
            Launch(dataPath);
            return dataPath;
        }

        static void Launch(string dataPath)
        {
            Host.Boot.Start(dataPath);
            StandIn.Player.Frames(200);
            TestSetup.Tap(Host.Commands.Find("cafeButton"));
            StandIn.Player.Frames(200);
            Assert.Equal(Scenes.Cafe, MasterController.Instance.currentGame);
        }

        static void Click(string name) => Click(Host.Commands.Find(name));

        static void Click(GameObject go)
        {
            TestSetup.Tap(go);
            StandIn.Player.Frames(30);
        }

        // The player opens the store (HUD "get items") and buys the Round Table (5 gems), confirming
        // the dialog.
        static GameObject BuyRoundTable()
        {
            Click("getItemsButton");
            GameObject entry = Host.Commands.Find("Round Table");
            Assert.NotNull(entry);
            Click(entry.transform.Find("notOwned/BuyButton").gameObject);
            Click("DialogTickButton");
            return entry;
        }

        [Fact]
        public void BuyItemWithEnoughGems()
        {
            OpenCafe(8);
            GameObject entry = BuyRoundTable();
            Assert.Equal(3, PlayerCurrency.Instance.Gems.Value);
            Assert.Equal(2, MKPlayerPrefs.GetInt("Cafe_Unlockable_Table_Round", 1));
            Assert.True(entry.transform.Find("owned").gameObject.activeSelf);
        }

        [Fact]
        public void BuyItemWithTooFewGemsOpensTheGemShop()
        {
            OpenCafe(2);
            GameObject entry = BuyRoundTable();
            Assert.Equal(2, PlayerCurrency.Instance.Gems.Value);
            Assert.Equal(1, MKPlayerPrefs.GetInt("Cafe_Unlockable_Table_Round", 1));
            Assert.True(entry.transform.Find("notOwned").gameObject.activeSelf);
            Assert.True(PanelManager.Instance.GetPanel<IAPPanel>().GetPanel<IAPGemSubPanel>().isActiveAndEnabled);
        }

        [Fact]
        public void PlaceFigure()
        {
            string dataPath = OpenCafe(0);
            Click("customizeButton");
            // While customising, a tap on the figure in the slot lists the figures not placed.
            Click("RainbowBite(Clone)");
            Transform content = PanelManager.Instance.GetPanel<CafeCustomisationPanel>().transform.Find("Content");
            Assert.Equal(2, content.childCount);
            Click(content.GetChild(0).Find("CellButton").gameObject);
            Transform slot = Host.Commands.Find("ShopkinSlot0").transform;
            string placed = MKPlayerPrefs.GetString("Cafe_Shopkin_Slot_0", "");
            Assert.Contains(placed, new[] { "AppleBlossom", "KookieCookie" });
            Assert.Equal(1, slot.childCount);
            Assert.Equal(placed + "(Clone)", slot.GetChild(0).name);
            // It stands there after a relaunch.
            Launch(dataPath);
            Assert.Equal(placed + "(Clone)", Host.Commands.Find("ShopkinSlot0").transform.GetChild(0).name);
        }

        [Fact]
        public void OpenTrophyCabinet()
        {
            OpenCafe(0);
            Click("TrophySelection");
            Assert.True(PanelManager.Instance.GetPanel<QuestPanel>().GetPanel<TrophySubPanel>().isActiveAndEnabled);
        }
    }
}
