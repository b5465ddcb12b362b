// The older UI layer's screens the current program opens: the game announcement screen, which the
// hub's AnnouncementManager shows for a cross-promotion alert from the server. It starts from a
// returning player's save, since alerts wait while the first-time tutorial runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class VersionsTests
    {
        [Fact]
        public void CrossPromotionAlertOpensTheGameAnnouncementScreen()
        {
            StandIn.ParseServer.Insert("Notification", new Dictionary<string, object> { ["type"] = "CrossPromotion", ["gameName"] = "ChefClub", ["appStoreLink"] = "https://apps.apple.com/chefclub", ["playStoreLink"] = "https://play.google.com/chefclub" });
            try
            {
                string dataPath = TestSetup.NewSave(
                    "{\"ints\": {\"TOS\": 1, \"Starter_Pack_Shown\": 1, \"Player_CurrentLevel\": 4, \"Player_Experience\": 30}, \"floats\": {}," +
                    " \"strings\": {\"MKPlayerPrefs_LastCodeVersion\": \"1.0.0\"}}");
                TestSetup.LaunchToMap(dataPath);

                UI_Game_Announcement_Screen screen = (UI_Game_Announcement_Screen)typeof(AnnouncementManager).GetField("gameAnnouncementScreen", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MasterController.Instance.announcementManager);
                Assert.True(screen.gameObject.activeSelf);
                MoreGamesButton button = (MoreGamesButton)typeof(UI_Game_Announcement_Screen).GetField("moreGamesButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen);
                Assert.Equal("https://play.google.com/chefclub", button.websiteAndroid);
            }
            finally
            {
                StandIn.ParseServer.Reset();
            }
        }
    }
}
