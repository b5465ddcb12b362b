// Quests and trophies: the parts of the master scene's trophy and quest cells that blanks leave
// out (TMP_Text fields, which are abstract; the tier images; a top sprite per trophy ID).
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    public static partial class SceneTable
    {
        static void RegisterQuests()
        {
            SceneManager.sceneLoaded += (scene, mode) =>
            {
                if (scene.name == "MasterScene")
                    QuestCells();
            };
        }

        static void QuestCells()
        {
            GameObject canvas = GameObject.Find("PanelCanvas");
            Transform end = canvas?.transform.Find("EndGamePanel");
            if (end == null)
                return;
            Component panel = end.GetComponent(game.GetType("EndGamePanel"));
            if (Get(panel, "trophyCell") is Component trophyCell)
            {
                TrophyCell(trophyCell.gameObject);
                CellButton((GameObject)Get(trophyCell, "completeButton"), "TrophyClaimButton", "ClaimPressed");
                CellButton(trophyCell.gameObject, "TrophyInfoButton", "InformationPressed");
            }
            if (Get(panel, "questCell") is Component questCell)
                QuestCell(questCell.gameObject);

            QuestPopup(canvas.transform.Find("QuestPopupPanel").gameObject);
            Tabs(canvas.transform.Find("QuestPanel"));
            Button(canvas.transform.Find("QuestPanel").gameObject, "QuestCloseButton", "Close");

            // The trophy page: its cell, which the page copies once per trophy.
            Transform trophies = canvas.transform.Find("QuestPanel/TrophySubPanel");
            if (trophies != null && trophies.GetComponentInChildren(game.GetType("TrophyCell"), true) == null)
            {
                GameObject trophy = Child(trophies.gameObject, "TrophyCell", "TrophyCell");
                StandIn.Placeholders.Fill(trophy);
                TrophyCell(trophy);
                CellButton((GameObject)Get(trophy.GetComponent(game.GetType("TrophyCell")), "completeButton"), "TrophyClaimButton", "ClaimPressed");
                CellButton(trophy, "TrophyInfoButton", "InformationPressed");
            }

            // The quest page: its cell (which the page copies once per slot) and a giver sprite per
            // quest giver.
            Transform page = canvas.transform.Find("QuestPanel/QuestSubPanel");
            if (page == null || page.GetComponentInChildren(game.GetType("QuestCell"), true) != null)
                return;
            GameObject cell = Child(page.gameObject, "QuestCell", "QuestCell");
            StandIn.Placeholders.Fill(cell);
            QuestCell(cell);
            Set(page.gameObject, "QuestSubPanel", "questGivers", Enum.GetNames(game.GetType("ObjectiveCharacter"))
                .Select(name => Resources.Load<Sprite>("QuestGivers/" + name)).ToArray());
        }

        // The popup a quest giver's pin opens: the giver's name and the quest on the panel, the
        // progress, reward and time left with the play button (which the popup wires) in the active
        // quest's view, the reward and the claim button in the complete one's; the close button.
        static void QuestPopup(GameObject popup)
        {
            Component panel = popup.GetComponent(game.GetType("QuestPopupPanel"));
            GameObject active = (GameObject)Get(panel, "activeQuest"), complete = (GameObject)Get(panel, "completeQuest");
            foreach (string[] text in new[] { new[] { "shopkinName_TMP", "" }, new[] { "description_TMP", "" }, new[] { "progress_TMP", "active" },
                new[] { "reward_TMP", "active" }, new[] { "expireTime_TMP", "active" }, new[] { "claimReward_TMP", "complete" } })
                Set(panel, text[0], Child(text[1] == "active" ? active : text[1] == "complete" ? complete : popup, text[0], "TMPro.TextMeshProUGUI"));
            ((Component)Get(panel, "button")).transform.SetParent(active.transform, false);
            Button(popup, "QuestPopupClaimButton", "CompleteQuest", complete);
            Button(popup, "QuestPopupCloseButton", "Close");
        }

        // A tab panel's tabs, one per page in the pages' order, each switching to its page.
        static void Tabs(Transform panel)
        {
            if (panel != null && panel.GetComponentInChildren(game.GetType("TabPanelTab"), true) == null)
                foreach (Component tabPage in panel.GetComponentsInChildren(game.GetType("TabSubPanel"), true))
                {
                    GameObject tab = Child(panel.gameObject, tabPage.GetType().Name.Replace("SubPanel", "Tab"), "TabPanelTab", "BetterButton");
                    Set(tab, "BetterButton", "onClickHandler", new UnityEngine.Events.UnityEvent());
                    Set(tab, "TabPanelTab", "button", tab);
                    StandIn.Placeholders.Fill(tab);
                }
        }

        // A quest cell's texts (TMP_Text fields, which blanks leave empty) and its buttons, which
        // call the cell they sit in (copies of the cell call their own).
        static void QuestCell(GameObject cell)
        {
            // Each text sits in the view that shows it: the active quest's, the complete or incomplete
            // reward's, the empty slot's; the giver's name and the unlimited timer on the cell.
            Component component = cell.GetComponent(game.GetType("QuestCell"));
            GameObject active = (GameObject)Get(component, "questActive");
            foreach (string view in new[] { "questComplete", "questIncomplete", "dailyButtons", "persistentButtons" })
                ((GameObject)Get(component, view)).transform.SetParent(active.transform, false);
            foreach (string[] text in new[] { new[] { "descriptionText", "questActive" }, new[] { "expireTimeText", "questActive" }, new[] { "progressText", "questActive" },
                new[] { "incompleteRewardText", "questIncomplete" }, new[] { "completeRewardText", "questComplete" }, new[] { "nextTimeText", "questInactive" } })
                Set(cell, "QuestCell", text[0], Child((GameObject)Get(component, text[1]), text[0], "TMPro.TextMeshProUGUI"));
            foreach (string text in new[] { "unlimitedTimeText", "questGiverText" })
                Set(cell, "QuestCell", text, Child(cell, text, "TMPro.TextMeshProUGUI"));
            CellButton((GameObject)Get(component, "questComplete"), "QuestClaimButton", "ClaimPressed");
            CellButton((GameObject)Get(component, "dailyButtons"), "QuestPlayButton", "PlayPressed");
            CellButton((GameObject)Get(component, "dailyButtons"), "QuestSkipButton", "SkipPressed");
            CellButton((GameObject)Get(component, "questInactive"), "QuestUnlimitedButton", "UnlimitedDailyQuests");
            // The persistent quest's skip is a better button, which the tutorial turns off.
            Component skip = (Component)Get(component, "persistentSkipButton");
            skip.transform.SetParent(((GameObject)Get(component, "persistentButtons")).transform, false);
            PressMessage(skip.gameObject, "SkipPressed");
        }

        static void CellButton(GameObject parent, string name, string method)
        {
            if (parent == null)
                return;
            GameObject go = Child(parent, name, "UnityEngine.UI.Button");
            go.AddComponent<ClickMessage>().message = method;
        }

        // A trophy cell as in the cabinet prefab: one trophy image per tier (Bronze, Silver, Gold,
        // Ultimate), each with its top; a description background per tier; a top sprite per trophy.
        static void TrophyCell(GameObject cell)
        {
            // Each text sits in its panel: the description's, the complete and incomplete reward's.
            Component component = cell.GetComponent(game.GetType("TrophyCell"));
            foreach (string[] text in new[] { new[] { "descriptionText", "descriptionPanel" }, new[] { "rewardCompleteText", "rewardPanelComplete" }, new[] { "rewardIncompleteText", "rewardPanelIncomplete" } })
                Set(cell, "TrophyCell", text[0], Child((GameObject)Get(component, text[1]), text[0], "TMPro.TextMeshProUGUI"));
            if (Get(component, "descriptionPanel") is GameObject description && description.GetComponent<Image>() == null)
                description.AddComponent<Image>();

            foreach (string field in new[] { "trophyImages", "trophyTops" })
                foreach (Image blank in (Image[])Get(component, field))
                    UnityEngine.Object.Destroy(blank.gameObject);
            string[] tiers = { "Bronze", "Silver", "Gold", "Ultimate" };
            Image[] images = new Image[tiers.Length];
            Image[] tops = new Image[tiers.Length];
            Sprite[] backgrounds = new Sprite[tiers.Length];
            for (int i = 0; i < tiers.Length; i++)
            {
                images[i] = Child(cell, "Trophy" + tiers[i], "UnityEngine.UI.Image").GetComponent<Image>();
                tops[i] = Child(images[i].gameObject, "Top", "UnityEngine.UI.Image").GetComponent<Image>();
                backgrounds[i] = Resources.Load<Sprite>("Trophies/DescriptionBackground" + tiers[i]);
            }
            Set(component, "trophyImages", images);
            Set(component, "trophyTops", tops);
            Set(component, "descriptionBackgroundSprites", backgrounds);

            IEnumerable rows = Resources.LoadAll("QuickSheet/", game.GetType("Trophies")).FirstOrDefault() as IEnumerable;
            PropertyInfo id = game.GetType("TrophiesData").GetProperty("TrophyID");
            Set(component, "trophyTopSprites", rows.Cast<object>().Select(row => (string)id.GetValue(row)).Distinct()
                .Select(name => Resources.Load<Sprite>("Trophies/Tops/" + name)).ToArray());
        }

        // A click handler wired in the editor to a method of the cell it belongs to: a copy of the
        // cell calls its own (Unity remaps a copied prefab's button targets).
        public class ClickMessage : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler
        {
            public string message;

            public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData) => SendMessageUpwards(message);
        }

        static object Get(object component, string field)
        {
            for (Type t = component.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo info = t.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (info != null)
                    return info.GetValue(component);
            }
            return null;
        }
    }
}
