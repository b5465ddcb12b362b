using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    // Quests and trophies, moved by a round of Bone Toss and claimed on the quest panel.
    public class QuestTests
    {
        // A returning player at level 4 (past the tutorial) with two daily quests: slot 1 "play a
        // game" (1 needed), slot 2 "collect bonus coins" (2 needed), and 9 of the 10 games the
        // Gamer trophy's bronze tier needs.
        static void BootReturningPlayer()
        {
            string now = DateTime.Now.ToString("o");
            string dataPath = TestSetup.NewSave(
                "{\"ints\": {\"TOS\": 1, \"Player_CurrentLevel\": 4, \"Q_QuestSlot_Requirement_1\": 1, \"Q_QuestSlot_Requirement_2\": 2}," +
                " \"floats\": {\"TrophyController_TrophySlot_Progress_Gamer\": 9}," +
                " \"strings\": {\"MKPlayerPrefs_LastCodeVersion\": \"1.0.0\", \"Q_QuestSlot_ID_1\": \"None-Common_PlayGame-0\", \"Q_QuestSlot_StartDate_1\": \"" + now + "\"," +
                " \"Q_QuestSlot_ID_2\": \"None-Common_BonusCoin-0\", \"Q_QuestSlot_StartDate_2\": \"" + now + "\"}}");
            TestSetup.LaunchToMap(dataPath);
        }

        // A round of Bone Toss with one catch, to its end; then home.
        static void PlayRound()
        {
            MasterController.Instance.LoadGame(Scenes.BoneToss);
            StandIn.Player.Frames(300);
            StandIn.InputFeed.Touch(10, 10);
            StandIn.Player.Frames(2);
            StandIn.Contacts.Hit(UnityEngine.Object.FindObjectOfType<Callarix.BoneToss.Bone>().gameObject, GameObject.Find("Dog"));
            StandIn.Player.Frames(3900);
            StandIn.Pointer.Click(Host.Commands.Find("EndGameHomeButton"));
            StandIn.Player.Frames(300);
            StandIn.Pointer.Click(Host.Commands.Find("DoubleCoinsCloseButton"));
            StandIn.Player.Frames(60);
        }

        // "Play on days in a row" keeps its 3 days on a second launch the same day, and when a daily
        // quest starts in another slot.
        [Fact]
        public void DaysInARowQuestKeepsItsProgressThatDay()
        {
            string now = DateTime.Now.ToString("o");
            TestSetup.LaunchToMap(TestSetup.NewSave(
                "{\"ints\": {\"TOS\": 1, \"Starter_Pack_Shown\": 1, \"TutorialStateVersioned\": 100, \"Q_QuestSlot_Requirement_0\": 7, \"Q_QuestSlot_Requirement_1\": 1}," +
                " \"floats\": {\"Q_QuestSlot_Progress_0\": 3}," +
                " \"strings\": {\"MKPlayerPrefs_LastCodeVersion\": \"1.0.0\", \"LastDateOpened\": \"" + DateTime.Today.ToString("o") + "\"," +
                " \"Q_QuestSlot_ID_0\": \"None-Common_NewDay-2\", \"Q_QuestSlot_StartDate_0\": \"" + now + "\"," +
                " \"Q_QuestSlot_ID_1\": \"None-Common_PlayGame-0\", \"Q_QuestSlot_StartDate_1\": \"" + now + "\"}}"));
            Assert.Equal(3, QuestController.Instance.GetQuestSlot(0).Progress);
            QuestController.Instance.StartQuest(QuestController.Instance.GetQuestSlot(1), QuestController.Instance.GetQuestSlot(1).Quest);
            Assert.Equal(3, QuestController.Instance.GetQuestSlot(0).Progress);
        }

        [Fact]
        public void DailyQuestCompletedByARoundIsClaimed()
        {
            BootReturningPlayer();
            PlayRound();
            QuestSlot played = QuestController.Instance.GetQuestSlot(1);
            QuestSlot bonus = QuestController.Instance.GetQuestSlot(2);
            Assert.True(played.IsComplete);
            // The round collected no bonus coin: that quest stays as it was.
            Assert.Equal("None-Common_BonusCoin-0", bonus.QuestID);
            Assert.Equal(0, bonus.Progress);
            Assert.False(bonus.IsComplete);

            // The HUD's quest button opens the quests; the complete cell's claim button pays 5 gems.
            StandIn.Pointer.Click(Host.Commands.Find("questButton"));
            StandIn.Player.Frames(10);
            int gems = PlayerCurrency.Instance.Gems;
            StandIn.Pointer.Click(Host.Commands.Find("QuestClaimButton"));
            StandIn.Player.Frames(10);
            Assert.Equal(gems + 5, (int)PlayerCurrency.Instance.Gems);
            Assert.Equal(QuestStatus.Claimed, played.QuestStatus);
            Assert.Equal("None-Common_BonusCoin-0", bonus.QuestID);
        }

        [Fact]
        public void TrophyTierMovesOnClaim()
        {
            BootReturningPlayer();
            PlayRound();
            TrophySlot gamer = TrophyController.Instance.GetTrophySlotByID("Gamer");
            Assert.True(gamer.IsComplete);

            TestSetup.Commands("click questButton", "frames 10", "click TrophyTab", "frames 10", "click TrophyClaimButton", "frames 10");
            Assert.Equal(1, gamer.TrophyTierIndex);
            Assert.Equal(TrophyTierType.Silver, gamer.TrophyTier.TrophyTierType);
            Assert.Equal(0, gamer.Progress);
        }
    }
}
