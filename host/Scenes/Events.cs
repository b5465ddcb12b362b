// The seasonal event and the advent calendar (master scene): the event's final reward furniture,
// the calendar's 24 daily rewards and its furniture, and the calendar panel's 24 doors.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static partial class SceneTable
    {
        static void RegisterEvents()
        {
            SceneManager.sceneLoaded += (scene, mode) =>
            {
                if (scene.name == "MasterScene")
                    EventParts();
            };
        }

        // The active view's reward walk: a milestone icon per event quest in a scrolling content,
        // the walking character and its footprints.
        static void ProgressWalk(GameObject active)
        {
            GameObject walk = Child(active, "ProgressWalk");
            GameObject mask = Child(walk, "Mask");
            GameObject content = Child(mask, "Content");
            for (int i = 0; i < 14; i++)
            {
                GameObject icon = Child(content, "RewardIcon" + (i + 1));
                icon.transform.localPosition = new Vector3(100 * i, 0, 0);
                GameObject done = Child(icon, "Complete", "UnityEngine.UI.Image");
                Add(icon, "EventRewardIcon");
                Set(icon, "EventRewardIcon", "enabledImage", done);
            }
            GameObject character = Child(content, "Character", "UnityEngine.Animator");
            GameObject footprint = Child(content, "Footprint", "UnityEngine.UI.Image");
            Add(walk, "ProgressWalkManager");
            Set(walk, "ProgressWalkManager", "footprints", new[] { footprint.GetComponent<UnityEngine.UI.Image>() });
            Set(walk, "ProgressWalkManager", "character", character.transform);
            Set(walk, "ProgressWalkManager", "_contentRect", content.transform);
            Set(walk, "ProgressWalkManager", "_maskRect", mask.transform);
        }

        static void EventParts()
        {
            // The Christmas furniture (CafeController lists these four as the Christmas items).
            var events = UnityEngine.Object.FindObjectOfType(game.GetType("EventController"));
            if (events != null)
                Set(events, "FinalRewardFurnitureIDs", new[] { "Armchair_Christmas", "Chair_Christmas", "Table_Christmas" });

            var advent = UnityEngine.Object.FindObjectOfType(game.GetType("AdventCalendarController"));
            Type rewardType = game.GetType("Reward"), kind = game.GetType("RewardType");
            if (advent != null && rewardType != null)
            {
                // One door a day, 1-24 December: gems, coins and keys in turn.
                Array rewards = Array.CreateInstance(rewardType, 24);
                for (int i = 0; i < 24; i++)
                {
                    object reward = Activator.CreateInstance(rewardType);
                    Set(reward, "rewardType", Enum.ToObject(kind, i % 3));
                    Set(reward, "rewardAmount", i % 3 == 2 ? 2 : 10);
                    rewards.SetValue(reward, i);
                }
                Set(advent, "rewards", rewards);
                Set(advent, "calendarFurnitureId", "ArtPortrait_Christmas");
            }

            GameObject canvas = GameObject.Find("PanelCanvas");
            // The event tab's quest cell: texts and buttons as on the quest page's cell.
            Component tab = canvas?.GetComponentInChildren(game.GetType("EventSubPanel"), true);
            if (tab != null && Get(tab, "_questCell") is Component eventCell)
                QuestCell(eventCell.gameObject);
            // The buy-out view: its texts, which the tab fills with the price, and its button; the
            // active view's skip-quest button.
            if (tab != null)
            {
                GameObject buyOut = (GameObject)Get(tab, "BuyOutPanel");
                GameObject buyOutButton = Button(tab.gameObject, "BuyOutButton", "BuyOutPressed", buyOut);
                foreach (string text in new[] { "BuyOutTimeRemaining", "BuyOutBodyText", "BuyOutButtonText" })
                    ((Component)Get(tab, text)).transform.SetParent(text == "BuyOutButtonText" ? buyOutButton.transform : buyOut.transform, false);
                ((TMPro.TMP_Text)Get(tab, "BuyOutButtonText")).text = "{0}";
                ((TMPro.TMP_Text)Get(tab, "BuyOutBodyText")).text = "Get the final reward now for {0} gems!";
                ProgressWalk((GameObject)Get(tab, "ActivePanel"));
                Button(tab.gameObject, "SkipEventQuestButton", "SkipQuest", (GameObject)Get(tab, "ActivePanel"));
            }

            // The furniture gift shows one icon (an Image) per furniture; the icon prefab sits in
            // an inactive holder.
            GameObject furnitureGift = canvas?.transform.Find("FurnitureGiftPanel")?.gameObject;
            if (furnitureGift != null)
            {
                GameObject holder = Child(furnitureGift, "Prefabs");
                holder.SetActive(false);
                Set(furnitureGift, "FurnitureGiftPanel", "imagePrefab", Child(holder, "FurnitureIcon", "UnityEngine.UI.Image"));
                // A tap anywhere, and the end of its open animation (an animation event).
                Button(furnitureGift, "FurnitureGiftTapButton", "TapPanel");
                Animator animator = furnitureGift.GetComponent<Animator>();
                StandIn.Animations.AddStateBehaviour(animator, "Open", new AnimationEvent { Target = furnitureGift.GetComponent(game.GetType("FurnitureGiftPanel")), Method = "OpenGiftFinished" });
            }

            GameObject panel = canvas?.transform.Find("AdventCalendarPanel")?.gameObject;
            Type cellType = game.GetType("AdventCell");
            if (panel == null || cellType == null)
                return;
            // One door per reward; its day label is the format the cell fills with its day.
            Array cells = Array.CreateInstance(cellType, 24);
            for (int i = 0; i < 24; i++)
            {
                GameObject door = Child(panel, "AdventCell" + (i + 1), "AdventCell");
                GameObject day = Child(door, "dayText", "TMPro.TextMeshProUGUI");
                day.GetComponent<TMPro.TextMeshProUGUI>().text = "{0}";
                Set(door, "AdventCell", "dayText", day.GetComponent<TMPro.TextMeshProUGUI>());
                StandIn.Placeholders.Fill(door);
                Component cell = door.GetComponent(cellType);
                cells.SetValue(cell, i);
            }
            Set(panel, "AdventCalendarPanel", "adventCells", cells);
            // A sprite per reward type (Gem, Coin, Key, BlindBox).
            Set(panel, "AdventCalendarPanel", "rewardSprites", new Sprite[] { Resources.Load<Sprite>("Advent/Gem"), Resources.Load<Sprite>("Advent/Coin"), Resources.Load<Sprite>("Advent/Key"), Resources.Load<Sprite>("Advent/BlindBox") });
        }
    }
}
