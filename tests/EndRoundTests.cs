using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The end of a round, levels and pause, played through a round of Bone Toss.
    public class EndRoundTests
    {
        // A returning player at level 4 (past the first-time tutorial) with 30 of the 40
        // experience points level 4 needs, and a daily quest in slot 1 to play one game (played
        // so many times).
        static void BootReturningPlayer(int played = 0)
        {
            string dataPath = TestSetup.NewSave(
                "{\"ints\": {\"TOS\": 1, \"Starter_Pack_Shown\": 1, \"Player_CurrentLevel\": 4, \"Player_Experience\": 30, \"Q_QuestSlot_Requirement_1\": 1}, \"floats\": {\"Q_QuestSlot_Progress_1\": " + played + "}," +
                " \"strings\": {\"MKPlayerPrefs_LastCodeVersion\": \"1.0.0\", \"Q_QuestSlot_ID_1\": \"None-Common_PlayGame-0\", \"Q_QuestSlot_StartDate_1\": \"" + DateTime.Now.ToString("o") + "\"}}");
            TestSetup.LaunchToMap(dataPath);
        }

        // The Party Street building opens the game; the countdown runs.
        static void StartRound()
        {
            MasterController.Instance.LoadGame(Scenes.BoneToss);
            StandIn.Player.Frames(300);
        }

        // A touch throws a bone; it lands on the dog (caught) or on the floor (a miss).
        static void Throw(string target)
        {
            var earlier = UnityEngine.Object.FindObjectsOfType<Callarix.BoneToss.Bone>();
            StandIn.InputFeed.Touch(10, 10);
            StandIn.Player.Frames(2);
            var bone = UnityEngine.Object.FindObjectsOfType<Callarix.BoneToss.Bone>().Single(b => !earlier.Contains(b));
            StandIn.Contacts.Hit(bone.gameObject, GameObject.Find(target));
            StandIn.Player.Frames(2);
        }

        static string Text(string name) => StandIn.Texts.All().Last(t => t.Item1.name == name).Item2;

        [Fact]
        public void FinishRoundAndReturnToStreet()
        {
            BootReturningPlayer();
            StartRound();
            Throw("Dog");
            Throw("Floor");
            Throw("Dog");
            Throw("Dog");
            Assert.Equal("30", Text("scoreTextNormal"));

            // Time up after the 60 s round, then the end screen counts up the coins: 30 points
            // pay 3 coins (under the 40 threshold).
            StandIn.Player.Frames(3900);
            Assert.True(PanelManager.Instance.GetPanel<EndGamePanel>().gameObject.activeInHierarchy);
            Assert.Equal("30", Text("finalScoreText"));
            Assert.Equal(3, Enumerable.Range(1, 10).Count(i => Host.Commands.Find("EndGameCoin" + i).transform.Find("EarnedCoin").gameObject.activeSelf));

            // Home: the coins fly into the blind box, the player turns down the double-coins
            // offer, and the street loads.
            StandIn.Pointer.Click(Host.Commands.Find("EndGameHomeButton"));
            StandIn.Player.Frames(300);
            Assert.Equal(3, PlayerController.Instance.TotalCoins);
            StandIn.Pointer.Click(Host.Commands.Find("DoubleCoinsCloseButton"));
            StandIn.Player.Frames(60);
            Assert.Equal(Scenes.PartyStreet, MasterController.Instance.currentGame);
        }

        [Fact]
        public void LevelUpClaimGrantsRewardsOnce()
        {
            BootReturningPlayer();
            StartRound();
            Throw("Dog");
            StandIn.Player.Frames(3900);

            // The round completed the "Play games" quest; its 10 points reach level 4's 40.
            QuestSlot slot = QuestController.Instance.GetActiveQuestSlotByScene(Scenes.None);
            Assert.Equal(ObjectiveType.Common_PlayGame, slot.Quest.ObjectiveType);
            Assert.True(slot.IsComplete);
            QuestController.Instance.ClaimSlot(slot);
            StandIn.Player.Frames(60);
            Assert.Equal("5", Text("levelNumber_TMP"));

            // Level 5's row: 2 coins, 10 gems, 5 keys, granted once (the quest gave 5 gems). Home,
            // tapped while those coins still fly, leaves none of them on the screen.
            StandIn.Pointer.Click(Host.Commands.Find("LevelUpClaimButton"));
            StandIn.Player.Frames(20);
            StandIn.Pointer.Click(Host.Commands.Find("EndGameHomeButton"));
            StandIn.Player.Frames(300);
            Assert.Equal(5, PlayerLevelController.Instance.CurrentLevel);
            Assert.Equal(15, (int)PlayerCurrency.Instance.Gems);
            Assert.Equal(5, (int)PlayerCurrency.Instance.Keys);
            Assert.DoesNotContain(Resources.FindObjectsOfTypeAll(typeof(Transform)), t => t.name == "coinPrefab(Clone)");
        }

        // Experience past the level's 40 is carried into the next level: 50 at level 4 is 10 at 5.
        [Fact]
        public void LevelUpCarriesTheSurplusExperience()
        {
            TestSetup.LaunchToMap(TestSetup.NewSave("{\"ints\": {\"TOS\": 1, \"Starter_Pack_Shown\": 1, \"TutorialStateVersioned\": 100, \"Player_CurrentLevel\": 4, \"Player_Experience\": 50}," +
                " \"strings\": {\"MKPlayerPrefs_LastCodeVersion\": \"1.0.0\"}}"));
            Assert.Equal(5, PlayerLevelController.Instance.CurrentLevel);
            Assert.Equal(10, PlayerPrefs.GetInt("Player_Experience"));
        }

        // Claimed on the map over the quest panel, which hides the HUD and its blind box bar, the
        // level's 2 coins are paid all the same; the level bar, hidden with the HUD (and closed
        // by itself once it showed the quest's experience), shows itself and turns to the new level.
        [Fact]
        public void LevelUpClaimedOverTheQuestPanelPaysItsCoins()
        {
            BootReturningPlayer(1);
            TestSetup.Commands("click questButton", "frames 10", "click QuestClaimButton", "frames 300", "click LevelUpClaimButton", "frames 100");
            PlayerLevelPanel bar = PanelManager.Instance.GetPanel<PlayerLevelPanel>();
            Assert.True(bar.isActiveAndEnabled);
            Assert.Equal("5", bar.GetComponentsInChildren<TMPro.TMP_Text>().Single(t => t.name == "LevelText").text);
            StandIn.Player.Frames(200);
            Assert.Equal(2, PlayerController.Instance.TotalCoins);
        }

        [Fact]
        public void PauseRestartAndQuit()
        {
            BootReturningPlayer();
            StartRound();
            Throw("Dog");

            // The app going to the background presses the pause button.
            StandIn.Player.Pause(true);
            StandIn.Player.Frames(5);
            Assert.True(PanelManager.Instance.GetPanel<PausePanel>().gameObject.activeInHierarchy);
            Assert.Equal(0, Time.timeScale);

            // Restart reloads the game: a new round from 0.
            StandIn.Pointer.Click(Host.Commands.Find("UI_PauseGame_ButtonRestart"));
            StandIn.Player.Frames(300);
            Assert.Equal(1, Time.timeScale);
            Assert.True(Callarix.GameController.Instance.IsGameRunning);
            Assert.Equal("0", Text("scoreTextNormal"));

            // The HUD's pause button, then quit to the street.
            StandIn.Pointer.Click(Host.Commands.Find("UI_InGame_PauseButton"));
            StandIn.Player.Frames(5);
            Assert.True(MasterController.Instance.GamePaused);
            StandIn.Pointer.Click(Host.Commands.Find("UI_PauseGame_ButtonQuit"));
            StandIn.Player.Frames(60);
            Assert.Equal(Scenes.PartyStreet, MasterController.Instance.currentGame);
        }
    }
}
