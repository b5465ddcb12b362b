// The settings panel (music and sound toggles, help behind the parent gate, the language list, the
// information panel and the close button), the more-games panel's close,
// the parent gate's four buttons and its back button, the dialog's buttons, and the master scene's announcement
// manager and force-update check, as wired in the editor.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static partial class SceneTable
    {
        static void RegisterSettings()
        {
            SceneManager.sceneLoaded += (scene, mode) =>
            {
                if (scene.name == "MasterScene")
                    SettingsButtons();
            };
        }

        static void SettingsButtons()
        {
            GameObject master = GameObject.Find("MasterController");
            GameObject canvas = GameObject.Find("PanelCanvas");
            Transform hud = canvas?.transform.Find("HUDPanel");
            Transform settings = canvas?.transform.Find("SettingsPanel");
            Transform gate = canvas?.transform.Find("ParentGatePanel");
            Transform dialog = canvas?.transform.Find("DialogPanel");
            if (master == null || hud == null || settings == null || gate == null || dialog == null || settings.Find("MusicToggle") != null)
                return;

            // Asks the server about a required update on every later scene load.
            Root("ForceUpdateController", "Callarix.ForceUpdateController");

            if (hud.Find("SettingsButton") == null)
                Button(hud.gameObject, "SettingsButton", "SettingsButtonPressed");

            // The toggles, bound to the saved settings; the crossed-out sprite shows when off.
            Toggle(settings.gameObject, "MusicToggle", "{TorvaRa.MKAudioManager.MusicEnabled}");
            Toggle(settings.gameObject, "SoundToggle", "{TorvaRa.MKAudioManager.SoundEffectsEnabled}");
            Button(settings.gameObject, "HelpButton", "OnClickHelp");
            Button(settings.gameObject, "SettingsCloseButton", "Close");
            // The advertising information: the information panel, with its links behind the gate.
            Button(settings.gameObject, "AdvertisingInformationButton", "AdvertisingInformation");
            Transform info = canvas.transform.Find("AppInformationPanel");
            Button(info.gameObject, "AppInformationCloseButton", "Close");
            Button(info.gameObject, "PrivacyPolicyButton", "PrivacyPolicy");
            Button(info.gameObject, "TermsOfServiceButton", "TermsOfService");
            Set(info.gameObject, "AppInformationPanel", "panel", gate.gameObject);
            GameObject title = Child(settings.gameObject, "SettingsTitle", "TMPro.TextMeshProUGUI", "I2.Loc.Localize");
            Set(title, "I2.Loc.Localize", "mTerm", "SettingsPanel/Settings");
            LanguageList(settings.gameObject);

            // The gate: its texts; two colours, two shapes, four buttons each answering with its index.
            foreach (string text in new[] { "title_TMP", "message_TMP", "question_TMP" })
                Set(gate.gameObject, "ParentGatePanel", text, Child(gate.gameObject, text, "TMPro.TextMeshProUGUI"));
            Set(gate.gameObject, "ParentGatePanel", "colourNames", new[] { "ParentGate/Red", "ParentGate/Blue" });
            Set(gate.gameObject, "ParentGatePanel", "colours", new[] { Color.red, Color.blue });
            Set(gate.gameObject, "ParentGatePanel", "shapeNames", new[] { "ParentGate/Circle", "ParentGate/Square" });
            var circle = (Sprite)Activator.CreateInstance(typeof(Sprite), true);
            circle.name = "Circle";
            var square = (Sprite)Activator.CreateInstance(typeof(Sprite), true);
            square.name = "Square";
            Set(gate.gameObject, "ParentGatePanel", "shapeImages", new[] { circle, square });
            var images = new UnityEngine.UI.Image[4];
            Component gatePanel = gate.GetComponent(game.GetType("ParentGatePanel"));
            for (int i = 0; i < images.Length; i++)
            {
                int index = i;
                GameObject go = Child(gate.gameObject, "ParentGateButton" + i, "UnityEngine.UI.Image", "UnityEngine.UI.Button");
                images[i] = go.GetComponent<UnityEngine.UI.Image>();
                go.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => gatePanel.GetType().GetMethod("ButtonClicked").Invoke(gatePanel, new object[] { index }));
            }
            Set(gate.gameObject, "ParentGatePanel", "buttons", images);
            DestroyBlank(gate, "backButton");
            Set(gate.gameObject, "ParentGatePanel", "backButton", Button(gate.gameObject, "ParentGateBackButton", "Close"));

            // The HUD's more-games button and the panel's store link for one game.
            Transform moreGames = canvas.transform.Find("MoreGamesPanel");
            if (moreGames != null)
            {
                Button(hud.gameObject, "MoreGamesButton", "MoreGamesButtonPressed");
                Button(moreGames.gameObject, "MoreGamesCloseButton", "Close");
                GameObject link = Child(moreGames.gameObject, "MoreGamesChefClub", "MoreGamesButton", "UnityEngine.UI.Button");
                Set(link, "MoreGamesButton", "game", "ChefClub");
                Set(link, "MoreGamesButton", "websiteIOS", "https://apps.apple.com/chefclub");
                Set(link, "MoreGamesButton", "websiteAndroid", "https://play.google.com/chefclub");
                Component linkButton = link.GetComponent(game.GetType("MoreGamesButton"));
                link.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => linkButton.GetType().GetMethod("OnClick").Invoke(linkButton, null));
            }

            // The dialog's tick and close buttons, in its button row: the ones the dialog shows or hides.
            GameObject row = (GameObject)Get(dialog.GetComponent(game.GetType("DialogPanel")), "buttonParent");
            foreach (string[] button in new[] { new[] { "yesButton", "DialogTickButton", "OnTickPressed" }, new[] { "noButton", "DialogCloseButton", "OnClosePressed" } })
            {
                DestroyBlank(dialog, button[0]);
                Set(dialog.gameObject, "DialogPanel", button[0], Button(dialog.gameObject, button[1], button[2], row));
            }
        }

        static void Toggle(GameObject panel, string name, string observable)
        {
            GameObject go = Child(panel, name);
            GameObject off = Child(go, name + "Off");
            Add(go, "ObservableToggleButton");
            Set(go, "ObservableToggleButton", "disabledSprite", off);
            Set(go, "ObservableToggleButton", "observableTarget", observable);
        }

        // The language list: a dropdown whose entries are the table's languages; choosing one sets
        // the I2 language (I2's language list component) and tells the text switcher.
        static void LanguageList(GameObject panel)
        {
            GameObject go = Child(panel, "LanguageDropDown", "UnityEngine.UI.Button");
            // The list starts open; the dropdown closes it when it preselects the language.
            GameObject view = Child(go, "LanguageScrollView", "UnityEngine.UI.ScrollRect");
            GameObject content = Child(go, "LanguageContent");
            GameObject selectedTmp = Child(go, "LanguageSelected", "TMPro.TextMeshProUGUI");
            GameObject selectedBasic = Child(go, "LanguageSelectedBasic", "UnityEngine.UI.Text");
            Add(go, "UI_CustomDropDown");
            Component dropDown = go.GetComponent(game.GetType("UI_CustomDropDown"));
            var setLanguage = go.AddComponent<I2.Loc.SetLanguageDropdown>();
            Component switcher = UnityEngine.Object.FindObjectOfType(game.GetType("SwitchTextMeshToText")) as Component;
            Set(go, "UI_CustomDropDown", "scrollView", view);
            Set(go, "UI_CustomDropDown", "scrollViewContent", content);
            Set(go, "UI_CustomDropDown", "currentSelection_tmp", selectedTmp);
            Set(go, "UI_CustomDropDown", "currentSelection_basic", selectedBasic);
            var languages = I2.Loc.LocalizationManager.GetAllLanguages(true);
            var callback = (UnityEngine.Events.UnityEvent<int>)Activator.CreateInstance(game.GetType("UI_CustomDropDown+IntEvent"));
            callback.AddListener(setLanguage.OnValueChanged);
            callback.AddListener(index => switcher.GetType().GetMethod("OnLangauageChanged").Invoke(switcher, null));
            Set(go, "UI_CustomDropDown", "callback", callback);
            go.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => dropDown.GetType().GetMethod("OnClick").Invoke(dropDown, null));
            for (int i = 0; i < languages.Count; i++)
            {
                int index = i;
                GameObject entry = Child(content, "Language" + languages[i], "TMPro.TextMeshProUGUI", "UnityEngine.UI.Button");
                entry.GetComponent<TMPro.TextMeshProUGUI>().text = languages[i];
                entry.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => dropDown.GetType().GetMethod("SetSelectedItem").Invoke(dropDown, new object[] { index }));
            }
        }
    }
}
