// The hub's timed gift and the ad offers: the gift opens when the wait is over and not before,
// its coins double for a watched ad, and the free-coin offer pays for an ad. These start from a
// returning player's save (tutorial done), as the gift button is hidden during the tutorial.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class GiftTests
    {
        static string Boot(string dataPath = null)
        {
            dataPath = dataPath ?? TestSetup.NewSave(
                "{\"ints\": {\"TOS\": 1, \"Starter_Pack_Shown\": 1, \"Player_CurrentLevel\": 4, \"Player_Experience\": 30, \"TutorialStateVersioned\": 100}, \"floats\": {}," +
                " \"strings\": {\"MKPlayerPrefs_LastCodeVersion\": \"1.0.0\"}}");
            return TestSetup.LaunchToMap(dataPath);
        }

        static void Tap(string name, int frames = 10)
        {
            StandIn.Pointer.Click(Host.Commands.Find(name));
            StandIn.Player.Frames(frames);
        }

        static string Text(string name) => StandIn.Texts.All().Last(t => t.Item1.name == name).Item2;

        // The player answers the parent gate's question with the right button.
        static void PassParentGate()
        {
            Image[] buttons = Enumerable.Range(0, 4).Select(i => Host.Commands.Find("ParentGateButton" + i).GetComponent<Image>()).ToArray();
            string question = Text("question_TMP");
            Color colour = question.Contains("red") ? Color.red : Color.blue;
            string shape = question.Contains("circle") ? "Circle" : "Square";
            Tap("ParentGateButton" + Array.FindIndex(buttons, b => b.color == colour && b.sprite.name == shape), 10);
        }

        // Opening the gift: the box, a tap to open and count the coins, no thanks to the double
        // offer; the coins go to the blind box bar, and they stay and the next gift waits
        // GiftWaitMins after a restart, though the phone went from Thai to US English between.
        [Fact]
        public void OpenTheGiftWhenReadyAndNotYet()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("th-TH");
            try
            {
                OpenTheGiftAndRestart();
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        static void OpenTheGiftAndRestart()
        {
            string dataPath = Boot();
            Tap("GiftButton");
            GiftOpenPanel panel = PanelManager.Instance.GetPanel<GiftOpenPanel>();
            Assert.True(panel.isActiveAndEnabled);
            Tap("GiftOpenTapButton", 200);
            int coins = int.Parse(Text("GiftCoinText"));
            Assert.InRange(coins, 1, 3);
            Tap("GiftOpenTapButton");
            Tap("DoubleGiftCloseButton", 300);
            Assert.False(panel.isActiveAndEnabled);
            Assert.Equal(coins + "/10", Text("CoinsText"));
            Assert.False(GiftController.Instance.IsGiftReady());

            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            Boot(dataPath);
            Assert.Equal(coins + "/10", Text("CoinsText"));
            Assert.False(GiftController.Instance.IsGiftReady());
            Assert.StartsWith("3", Text("GiftTimeText"));
            Tap("GiftButton", 30);
            Assert.False(panel.isActiveAndEnabled);
        }

        // The double offer: the parent gate, an ad, and the gift counts up to twice its coins.
        [Fact]
        public void DoubleTheGiftWithAnAd()
        {
            Boot();
            Tap("GiftButton");
            Tap("GiftOpenTapButton", 200);
            int coins = int.Parse(Text("GiftCoinText"));
            Tap("GiftOpenTapButton");
            Tap("DoubleGiftTickButton");
            PassParentGate();
            StandIn.Player.Frames(200);
            Assert.Equal((coins * 2).ToString(), Text("GiftCoinText"));
            Tap("GiftOpenTapButton", 300);
            Assert.Equal(coins * 2 + "/10", Text("CoinsText"));
        }

        // The free-coin offer at a round's end: watch, the reward counts up, its close pays it.
        [Fact]
        public void TakeAFreeCoinAdOffer()
        {
            Boot();
            Assert.True(PanelManager.Instance.GetPanel<BlindBoxPanel>().CheckFreeCoinOffer(null));
            StandIn.Player.Frames(10);
            Assert.True(TorvaRa.MKPlayerPrefs.HasKey("FreeCoins:LastOfferTime"));
            Tap("DoubleCoinsTickButton");
            PassParentGate();
            StandIn.Player.Frames(200);
            int coins = int.Parse(Text("AdRewardCoinText"));
            Assert.InRange(coins, 20, 29);
            // The 20 or more coins fill the ten-coin bar, and a blind box opens.
            Tap("AdRewardCoinCloseButton", 400);
            Assert.True(PanelManager.Instance.GetPanel<BlindBoxOpenPanel>().isActiveAndEnabled);
        }
    }
}
