// The settings panel from the HUD: music off and on (saved across a restart), the parent gate
// before the help page, the language list; an announcement and a forced update from the server.
// SettingsPanel closes at once while the first-time tutorial runs, so these start from a returning
// player's save (as StoreTests does), whose tutorial counts as done.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class SettingsTests
    {
        static string ReturningPlayer()
        {
            return TestSetup.LaunchToMap(TestSetup.NewSave(
                "{\"ints\": {\"TOS\": 1, \"Starter_Pack_Shown\": 1, \"Player_CurrentLevel\": 4, \"Player_Experience\": 30}, \"floats\": {}," +
                " \"strings\": {\"MKPlayerPrefs_LastCodeVersion\": \"1.0.0\"}}"));
        }

        static void Tap(string name)
        {
            StandIn.Pointer.Click(Host.Commands.Find(name));
            StandIn.Player.Frames(10);
        }

        static string Text(string name) => StandIn.Texts.All().Last(t => t.Item1.name == name).Item2;

        [Fact]
        public void MusicOffAndOn()
        {
            string dataPath = ReturningPlayer();
            Tap("SettingsButton");
            Tap("MusicToggle");
            Assert.False(TorvaRa.MKAudioManager.MusicEnabled.Value);
            Assert.True(Host.Commands.Find("MusicToggleOff").activeSelf);

            // A second launch on the same save keeps the music off; the toggle turns it on again.
            TestSetup.LaunchToMap(dataPath);
            Assert.False(TorvaRa.MKAudioManager.MusicEnabled.Value);
            Tap("SettingsButton");
            Tap("MusicToggle");
            Assert.True(TorvaRa.MKAudioManager.MusicEnabled.Value);
        }

        // The player answers the gate's question: a wrong button asks again, the right one opens
        // the contact page.
        [Fact]
        public void ParentGatePassAndFail()
        {
            ReturningPlayer();
            Tap("SettingsButton");
            var log = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(log);
            try
            {
                Tap("HelpButton");
                Image[] buttons = Enumerable.Range(0, 4).Select(i => Host.Commands.Find("ParentGateButton" + i).GetComponent<Image>()).ToArray();
                string question = Text("question_TMP");
                Color colour = question.Contains("red") ? Color.red : Color.blue;
                string shape = question.Contains("circle") ? "Circle" : "Square";
                int right = Array.FindIndex(buttons, b => b.color == colour && b.sprite.name == shape);
                Tap("ParentGateButton" + ((right + 1) % 4));
                Assert.DoesNotContain("OpenURL", log.ToString());
                Assert.True(PanelManager.Instance.GetPanel<ParentGatePanel>().isActiveAndEnabled);

                question = Text("question_TMP");
                colour = question.Contains("red") ? Color.red : Color.blue;
                shape = question.Contains("circle") ? "Circle" : "Square";
                right = Array.FindIndex(buttons, b => b.color == colour && b.sprite.name == shape);
                Tap("ParentGateButton" + right);
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("OpenURL: http://www.toymaker.example/about/contact", log.ToString());
            Assert.False(PanelManager.Instance.GetPanel<ParentGatePanel>().isActiveAndEnabled);
        }

        [Fact]
        public void SwitchLanguage()
        {
            ReturningPlayer();
            Tap("SettingsButton");
            Assert.Equal("Settings", Text("SettingsTitle"));
            Tap("LanguageDropDown");
            Tap("LanguageSpanish");
            try
            {
                Assert.Equal("Ajustes", Text("SettingsTitle"));
            }
            finally
            {
                I2.Loc.LocalizationManager.CurrentLanguage = "English";
            }
        }

        // A language chosen in Settings clears the player's name once; a name given after it stays
        // when Settings opens again.
        [Fact]
        public void NameStaysWhenSettingsOpensAfterALanguageChange()
        {
            ReturningPlayer();
            Tap("SettingsButton");
            Tap("LanguageDropDown");
            try
            {
                Tap("LanguageSpanish");
                PanelManager.Instance.GetPanel<SettingsPanel>().Close();
                StandIn.Player.Frames(30);
                PlayerController.Instance.PlayerName = "LUCY";
                Tap("SettingsButton");
                Assert.Equal("LUCY", PlayerController.Instance.PlayerName);
            }
            finally
            {
                I2.Loc.LocalizationManager.CurrentLanguage = "English";
            }
        }

        [Fact]
        public void AnnouncementFromServer()
        {
            StandIn.ParseServer.Insert("Announcements", new Dictionary<string, object> { ["title"] = "News", ["announcement"] = "A new street is open!" });
            try
            {
                string dataPath = ReturningPlayer();
                // The map's first popup of the launch is the announcement.
                Assert.Equal("News", Text("panelTitleTMP"));
                Assert.Equal("A new street is open!", Text("panelBodyTMP"));
                Tap("DialogCloseButton");

                // Shown once: the next launch does not show it again.
                TestSetup.LaunchToMap(dataPath);
                Assert.False(PanelManager.Instance.GetPanel<DialogPanel>().isActiveAndEnabled);
            }
            finally
            {
                StandIn.ParseServer.Reset();
            }
        }

        // The server requires this version to update: after the next scene load a modal dialog
        // blocks the game; its button opens the store page (Android) and the dialog comes back.
        [Fact]
        public void ForcedUpdate()
        {
            StandIn.ParseServer.Insert("ForceUpdate", new Dictionary<string, object> { ["platform"] = "android", ["version"] = Application.version });
            var log = new StringWriter();
            TextWriter console = Console.Out;
            try
            {
                ReturningPlayer();
                StandIn.Player.Frames(100);
                Assert.Equal("Update Required", Text("panelTitleTMP"));
                Assert.True(PanelManager.Instance.GetPanel<BlackBackgroundPanel>().isActiveAndEnabled);
                Console.SetOut(log);
                Tap("DialogTickButton");
                StandIn.Player.Frames(100);
            }
            finally
            {
                Console.SetOut(console);
                StandIn.ParseServer.Reset();
            }
            Assert.Contains("OpenURL: market://details?id=YOUR_ANDROID_PACKAGE_ID", log.ToString());
            Assert.True(PanelManager.Instance.GetPanel<DialogPanel>().isActiveAndEnabled);
        }
    }
}
