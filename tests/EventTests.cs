// The seasonal event (a day inside it, and its buy-out day) and the advent calendar (a door, the
// last door). The event's dates are the server row's data, set here relative to today. The
// calendar only shows before 2018-01-10 (AdventCalendarController's date check, kept), so its
// tests open the panel as the map's pop-up chain would and claim from there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using TorvaRa;
using UnityEngine;
using Xunit;

namespace Tests
{
    // Each test's server holds only its own rows; the seed files come back after it.
    public class EventTests : IDisposable
    {
        // Boots a save holding these ints (and the tutorial done) to the map, with the server
        // holding only the given event row (and the player at eventLevel in it).
        static void BootToMap(JObject ints, Dictionary<string, object> eventRow = null, int eventLevel = 0)
        {
            // Every boot gets its own empty folder under the temp directory, named by a fresh
            // GUID, so rows inserted by one test cannot show up in another; Dispose points the
            // server back at the seed folder afterwards.
            string serverData = Path.Combine(Path.GetTempPath(), "callarix-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(serverData);
            StandIn.ParseServer.DataFolder = serverData;
            StandIn.ParseServer.Reset();
            // The level key is the inserted row's ObjectId followed by "_EVENT_LEVEL", which ties
            // the player's level to this exact row. With no row, no level key is written and
            // eventLevel is ignored.
            if (eventRow != null)
                ints[StandIn.ParseServer.Insert("Events", eventRow).ObjectId + "_EVENT_LEVEL"] = eventLevel;

            // These two keys are written into the caller's own JObject after the event key, so
            // they override any TOS or tutorial values the caller passed in.
            ints["TOS"] = 1;
            ints["TutorialStateVersioned"] = 100;
            TestSetup.LaunchToMap(TestSetup.NewSave(new JObject { ["ints"] = ints }.ToString()));
        }

        static void Click(string name)
        {
            // The object's name is the assert message, so a failed click reports which object was
            // missing. The ten frames give the UI time to react before the next step.
            Assert.True(StandIn.Pointer.Click(Host.Commands.Find(name)), name);
            StandIn.Player.Frames(10);
        }

        /// <summary>
        /// All offsets count days from today's midnight. For example, EventRow(-5, 20, 10) started
        /// five days ago, ends in twenty and has its contingency date in ten. The quest count and
        /// the store are the same for every test.
        /// </summary>
        static Dictionary<string, object> EventRow(int startDays, int endDays, int contingencyDays) => new Dictionary<string, object>
        {
            ["StartDate"] = DateTime.Today.AddDays(startDays),
            ["EndDate"] = DateTime.Today.AddDays(endDays),
            ["ContingencyDate"] = DateTime.Today.AddDays(contingencyDays),
            ["NumEventQuests"] = 14,
            ["EventStore"] = "GiftRun",
        };

        public void Dispose()
        {
            // The seed folder sits under the test binaries in Parse/data. Resetting after the
            // switch gives later tests the seed rows again.
            StandIn.ParseServer.DataFolder = Path.Combine(AppContext.BaseDirectory, "Parse", "data");
            StandIn.ParseServer.Reset();
        }

        // The HUD's quest button, then the event's tab.
        static EventSubPanel ShowEventTab()
        {
            Click("questButton");
            Click("EventTab");
            return UnityEngine.Object.FindObjectOfType<EventSubPanel>();
        }

        /// <summary>
        /// The part is looked up first as a child transform of that name. If there is no such
        /// child, a non-public instance field of that name on EventSubPanel is read by reflection
        /// and cast to GameObject. If neither exists, GetField returns null and the call throws.
        /// </summary>
        static bool Shown(EventSubPanel tab, string part) => tab.transform.Find(part) != null
            ? tab.transform.Find(part).gameObject.activeSelf
            : ((GameObject)typeof(EventSubPanel).GetField(part, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(tab)).activeSelf;

        [Fact]
        public void DayInsideTheEventIsActive()
        {
            // Today falls after the start and before the contingency date, which the test expects
            // to be Active. Level 3 is what marks three reward icons complete below.
            BootToMap(new JObject(), EventRow(-5, 20, 10), 3);
            Assert.Equal(EventState.Active, EventController.Instance.EventState);
            Assert.False(QuestController.Instance.GetEventSlot().DisableSlot);
            Assert.True(StoreSettingsController.Instance.GetStoreSettings(Scenes.GiftRun).Unlocked);
            EventSubPanel tab = ShowEventTab();
            Assert.True(Shown(tab, "ActivePanel"));
            Assert.False(Shown(tab, "BuyOutPanel"));
            string countdown = StandIn.Texts.All().First(t => t.Item1.name == "TimeRemainingBeforeLock").Item2;
            // EndDate is midnight twenty days on, so at any time today fewer than twenty whole
            // days remain, and the countdown reads 19d.
            Assert.StartsWith("Event ends in 19d", countdown);
            // The reward walk shows the three quests done.
            Assert.Equal(new[] { true, true, true, false }, Enumerable.Range(1, 4).Select(i => Host.Commands.Find("RewardIcon" + i + "/Complete").GetComponent<UnityEngine.UI.Image>().enabled));
        }

        [Fact]
        public void BuyOutDayBuysTheRewardForGems()
        {
            // Today falls past the contingency date (five days ago) but before the end (tomorrow),
            // which the test expects to be BuyOut.
            BootToMap(new JObject { ["PlayerCurrency_Gems"] = 2000 }, EventRow(-20, 1, -5), 3);
            Assert.Equal(EventState.BuyOut, EventController.Instance.EventState);
            EventSubPanel tab = ShowEventTab();
            Assert.True(Shown(tab, "BuyOutPanel"));
            Assert.Equal("1350", StandIn.Texts.All().First(t => t.Item1.name == "BuyOutButtonText").Item2);

            Click("BuyOutButton");
            Assert.True(PanelManager.Instance.GetPanel<DialogPanel>().isActiveAndEnabled);
            Click("DialogTickButton");
            // The buy-out price is 1350, so 2000 gems less 1350 leaves 650.
            Assert.Equal(650, (int)PlayerCurrency.Instance.Gems);
            var gift = PanelManager.Instance.GetPanel<FurnitureGiftPanel>();
            Assert.True(gift.isActiveAndEnabled);
            // The first tap opens the gift, the second (after its open animation) closes it.
            Click("FurnitureGiftTapButton");
            // GetInt's default of 1 means the check passes only if the table's key was actually
            // written as 2.
            Assert.Equal(2, MKPlayerPrefs.GetInt("Cafe_Unlockable_Table_Christmas", 1));
            Click("FurnitureGiftTapButton");
            Assert.False(gift.isActiveAndEnabled);
            Assert.Equal(EventState.Over, EventController.Instance.EventState);
            Assert.False(StoreSettingsController.Instance.GetStoreSettings(Scenes.GiftRun).Unlocked);
        }

        [Fact]
        public void BuyOutWithTooFewGemsOpensTheGemStore()
        {
            // At 1000 gems, which is below the 1350 price, the button skips the confirm dialog and
            // opens the gem store. The gems and the event state both stay as they were.
            BootToMap(new JObject { ["PlayerCurrency_Gems"] = 1000 }, EventRow(-20, 1, -5));
            ShowEventTab();
            Click("BuyOutButton");
            Assert.False(PanelManager.Instance.GetPanel<DialogPanel>().isActiveAndEnabled);
            Assert.True(PanelManager.Instance.GetPanel<IAPPanel>().isActiveAndEnabled);
            Assert.Equal(1000, (int)PlayerCurrency.Instance.Gems);
            Assert.Equal(EventState.BuyOut, EventController.Instance.EventState);
        }

        static void ClaimADoor()
        {
            // The map's own check is asserted false first, so the panel shown next comes only from
            // this direct ShowPanel call.
            Assert.False(AdventCalendarController.Instance.CheckAventCalendar());
            PanelManager.Instance.ShowPanel<AdventCalendarPanel>();
            StandIn.Player.Frames(10);
            PanelManager.Instance.GetPanel<AdventCalendarPanel>().ClaimReward();
            // The 120 frames let the claim play out before the gift panel is checked.
            StandIn.Player.Frames(120);
            var gift = PanelManager.Instance.GetPanel<GiftOpenPanel>();
            Assert.True(gift.isActiveAndEnabled);
            gift.Close();
            StandIn.Player.Frames(10);
        }

        [Fact]
        public void AdventDoorGivesItsReward()
        {
            BootToMap(new JObject());
            ClaimADoor();
            // On a fresh save, the first door pays 10 gems, sets the unlock count to 1 and stamps
            // today as the last unlock date.
            Assert.Equal(10, (int)PlayerCurrency.Instance.Gems);
            Assert.Equal(1, MKPlayerPrefs.GetInt(AdventCalendarController.UNLOCK_COUNT, 0));
            Assert.Equal(DateTime.Today, MKPlayerPrefs.GetDate(AdventCalendarController.LAST_UNLOCK_DATE, DateTime.MinValue).Date);
        }

        [Fact]
        public void LastAdventDoorGivesTheCalendarFurniture()
        {
            // Starting from 23 claimed doors, this claim makes the 24th, which the test expects to
            // be the last door and to bring the furniture gift instead of stopping at the plain
            // gift.
            BootToMap(new JObject { [AdventCalendarController.UNLOCK_COUNT] = 23 });
            ClaimADoor();
            Assert.Equal(24, MKPlayerPrefs.GetInt(AdventCalendarController.UNLOCK_COUNT, 0));
            var gift = PanelManager.Instance.GetPanel<FurnitureGiftPanel>();
            Assert.True(gift.isActiveAndEnabled);
            Click("FurnitureGiftTapButton");
            Assert.Equal(2, MKPlayerPrefs.GetInt("Cafe_Unlockable_ArtPortrait_Christmas", 1));
        }
    }
}
