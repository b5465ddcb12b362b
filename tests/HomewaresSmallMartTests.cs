// Homewares and Small Mart, each reached as a street building reaches it (MasterController.LoadGame)
// and played through the host's scene table with touches and contacts.
using System;
using System.Linq;
using Callarix.HomeWares;
using Callarix.SmallMart;
using StandIn;
using UnityEngine;
using Xunit;
using static Tests.TestSetup;

namespace Tests
{
    public class HomewaresSmallMartTests
    {
        static Vector2 OnScreen(Vector3 world) => Camera.main.WorldToScreenPoint(world);

        // The player drags a walking figure to a door: the touch lands on the figure (the ray hits
        // its dragger), the held figure reaches the door's leave area and walks out to the exit.
        static void DragToDoor(Obralio figure, ExitDoor door)
        {
            Contacts.RayHit(figure.dragger.gameObject);
            Vector2 from = OnScreen(figure.transform.position), to = OnScreen(door.transform.position);
            InputFeed.Drag(from.x, from.y, to.x, to.y);
            Player.Frames(4);
            Contacts.Hit(figure.gameObject, door.leaveDoorObject);
            Player.Frames(30);
            Contacts.Hit(figure.gameObject, door.hitExitObject.gameObject);
            Player.Frames(2);
        }

        static Obralio Walking(Func<Obralio, bool> pick)
        {
            for (int i = 0; i < 1800; i++)
            {
                Obralio found = UnityEngine.Object.FindObjectsOfType<Obralio>().FirstOrDefault(o => !o.IsCoin && o.dragger.isDragEnabled && o.dragger.IsOnLand() && o.transform.position.z < 10f && pick(o));
                if (found != null)
                    return found;
                Player.Frames(1);
            }
            throw new Exception("no figure to pick");
        }

        [Fact]
        public void HomewaresRound()
        {
            Play(Scenes.Homewares);
            ExitDoor door = UnityEngine.Object.FindObjectsOfType<ExitDoor>().First();

            // A figure to its group's door keeps the score.
            Obralio right = Walking(o => o.group == door.group);
            int before = HudScore();
            DragToDoor(right, door);
            Assert.False(right.gameObject.activeSelf);
            Assert.Equal(before, HudScore());

            // A figure to another group's door costs 5.
            Obralio wrong = Walking(o => o.group != door.group);
            before = HudScore();
            DragToDoor(wrong, door);
            Assert.False(wrong.gameObject.activeSelf);
            Assert.Equal(before - 5, HudScore());

            // Each figure is touched over its own model's size.
            Assert.All(Resources.FindObjectsOfTypeAll(typeof(Obralio)).Cast<Obralio>().Where(o => o.obralioObject != null), o => Assert.Equal(o.obralioObject.GetComponent<BoxCollider>().size, o.GetComponent<BoxCollider>().size));

            // The round ends on the timer; the end screen shows the score the round ended with.
            int last = HudScore();
            for (int i = 0; i < 4000 && !PanelManager.Instance.GetPanel<EndGamePanel>().gameObject.activeSelf; i++)
            {
                if (Callarix.GameController.Instance.IsGameRunning)
                    last = HudScore();
                Player.Frames(1);
            }
            Assert.Equal(last, EndScore());
        }

        // A figure for a door that walked onto the belt (through its entry) and was let pass is a
        // miss: the round does not count for the no-misses quest, whose text the end panel shows.
        // The quest starts anew at the first tier, as a daily draw starts it.
        [Fact]
        public void HomewaresMissNoMissesQuest()
        {
            LaunchToMap(NewSave("{\"ints\": {\"TOS\": 1, \"TutorialStateVersioned\": 100, \"Starter_Pack_Shown\": 1, \"StoreSettings_Unlocked_Homewares\": 1, \"Q_QuestSlot_Requirement_1\": 1}," +
                " \"strings\": {\"MKPlayerPrefs_LastCodeVersion\": \"1.0.0\", \"Q_QuestSlot_ID_1\": \"Homewares-Homewares_NoMisses-0\", \"Q_QuestSlot_StartDate_1\": \"" + DateTime.Now.ToString("o") + "\"}}"));
            QuestController.Instance.StartQuest(QuestController.Instance.GetQuestSlot(1), QuestController.Instance.GetQuestSlot(1).Quest);
            MasterController.Instance.LoadGame(Scenes.Homewares);
            PastHowTo();
            Player.Frames(240);
            ExitDoor door = UnityEngine.Object.FindObjectsOfType<ExitDoor>().First();
            Contacts.Hit(Walking(o => o.group == door.group).gameObject, GameObject.Find("BeltEntry"));
            for (int i = 0; i < 4000 && !PanelManager.Instance.GetPanel<EndGamePanel>().gameObject.activeSelf; i++)
                Player.Frames(1);
            QuestSlot slot = QuestController.Instance.GetQuestSlot(1);
            Assert.Equal(ObjectiveType.Homewares_NoMisses, slot.Quest.ObjectiveType);
            Assert.Contains(Texts.All(), t => t.text == "Finish 2 rounds with no misses in Homewares");
            Assert.Equal(0, slot.Progress);
        }

        // The player's finger lands on the figure waiting on the belt and flings it up and right.
        static Callarix.SmallMart.Shopkin Fling()
        {
            Callarix.SmallMart.Shopkin figure = null;
            for (int i = 0; i < 120 && figure == null; i++)
            {
                Player.Frames(1);
                figure = UnityEngine.Object.FindObjectsOfType<Callarix.SmallMart.Shopkin>().FirstOrDefault(s => s.initialized && s.IsKinematic);
            }
            Vector2 from = OnScreen(figure.transform.position);
            InputFeed.Drag(from.x, from.y, from.x + 200, from.y + 300);
            Player.Frames(1);
            Contacts.Hit(GameObject.Find("Fling"), figure.gameObject);
            Player.Frames(8);
            Assert.True(figure.IsThrown);
            return figure;
        }

        [Fact]
        public void SmallMartRound()
        {
            Play(Scenes.SmallMart);

            // A figure landing in the bag scores 1.
            Contacts.Hit(GameObject.Find("ShopkinBag"), Fling().gameObject);
            Player.Frames(2);
            Assert.Equal(1, HudScore());

            // A miss: the figure lands on the ground, scores nothing and jumps off the belt.
            Callarix.SmallMart.Shopkin missed = Fling();
            Contacts.Hit(missed.gameObject, GameObject.Find("Ground"));
            Player.Frames(90);
            Assert.False(missed.gameObject.activeSelf);
            Assert.Equal(1, HudScore());

            // The round ends on the timer with the bag's count.
            for (int i = 0; i < 4000 && !PanelManager.Instance.GetPanel<EndGamePanel>().gameObject.activeSelf; i++)
                Player.Frames(1);
            Assert.Equal(1, EndScore());
        }
    }
}
