// My Collection: the scene the HUD's My Callarix button loads (MasterController.LoadMyCollection),
// holding MyCollectionPanel, whose Awake draws the figures by team; its filter panel with the four
// wheels (series, rarity, team, misc: turned by a drag, `uidrag TeamWheel 0 50`, then `click
// ApplyButton`); a figure tile (MyCollectionShopkin; its ShopkinButton shows the details); the panel's
// buttons (FilterButton, FavouritesButton, NewButton, ClearButton, EnterNameButton, VIPCodeButton,
// BackButton). In the master scene: the HUD's My Callarix button, the name panel's buttons
// (EnterNameOkButton, EnterNameCloseButton), the VIP code panel's field and buttons
// (`type VIPCodeInputField <code>`, VIPCodeEnterButton, VIPCodeCloseButton) and the blind
// bag's tap (BlindBoxTapButton), the details' close and heart
// (ShopkinDetailsCloseButton, ShopkinDetailsFavouriteButton) and the offer of a
// second figure for an ad (DoubleShopkinTickButton, DoubleShopkinCloseButton).
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static partial class SceneTable
    {
        static void RegisterCollection()
        {
            SceneManager.sceneLoaded += (scene, mode) =>
            {
                if (scene.name == "MasterScene")
                    CollectionButtons();
            };

            StandIn.Player.RegisterScene("Callarix_MyCollection", () =>
            {
                Root("Main Camera", "UnityEngine.Camera").tag = "MainCamera";
                GameObject canvas = Root("CollectionCanvas", "UnityEngine.Canvas");

                CollectionPanel(canvas, Child(canvas, "MyCollectionPanel", "MyCollectionPanel"), Child(canvas, "MyCollectionFilterPanel", "MyCollectionFilterPanel"));
            });
        }

        // My Collection: the panel and its filter panel with what they show, and their buttons; in
        // its scene, and in the master scene, where the cafe's collection spot shows it.
        static void CollectionPanel(GameObject canvas, GameObject panel, GameObject filter)
        {
            // Templates the panel copies: a figure tile and a wheel's entry (as prefabs, off screen).
            GameObject templates = Child(canvas, "Templates");
            templates.SetActive(false);
            GameObject tile = Child(templates, "MyCollectionShopkin", "MyCollectionShopkin");
            GameObject entry = Child(templates, "WheelEntry", "TMPro.TextMeshProUGUI");

            // (A panel the placeholders filled first loses the blanks its fields had.)
            foreach (string blank in new[] { "myCallarixTitle", "totalCollectedCount", "scrollRect", "content", "teamContainer", "unusedShopkinParent", "filterPanel" })
                DestroyBlank(panel.transform, blank);
            Set(panel, "MyCollectionPanel", "myCallarixTitle", Child(panel, "MyCallarixTitle", "TMPro.TextMeshProUGUI"));
            Set(panel, "MyCollectionPanel", "totalCollectedCount", Child(panel, "TotalCollectedCount", "TMPro.TextMeshProUGUI"));
            GameObject scroll = Child(panel, "ScrollRect", "UnityEngine.UI.ScrollRect");
            GameObject content = Child(scroll, "Content");
            Set(scroll, "UnityEngine.UI.ScrollRect", "m_Content", content);
            Set(panel, "MyCollectionPanel", "scrollRect", scroll);
            Set(panel, "MyCollectionPanel", "content", content.transform);
            GameObject team = Child(panel, "MyCollectionTeam", "MyCollectionTeam");
            Set(team, "MyCollectionTeam", "teamLabel", Child(team, "TeamLabel", "TMPro.TextMeshProUGUI"));
            Set(team, "MyCollectionTeam", "teamUnlockCount", Child(team, "TeamUnlockCount", "TMPro.TextMeshProUGUI"));
            Set(team, "MyCollectionTeam", "shopkinContent", tile);
            Set(tile, "MyCollectionShopkin", "shopkinNameText", Child(tile, "ShopkinName", "TMPro.TextMeshProUGUI"));
            // A tap on a tile shows its figure's details.
            CellButton(tile, "ShopkinButton", "ShowDetails");
            Set(panel, "MyCollectionPanel", "teamContainer", team);
            // Where tiles and teams a page does not use are parked, off screen.
            GameObject unused = Child(canvas, "UnusedShopkin");
            unused.SetActive(false);
            Set(panel, "MyCollectionPanel", "unusedShopkinParent", unused.transform);
            // The details of a tapped figure are the master scene's panel.
            Set(panel, "MyCollectionPanel", "detailsPanel", GameObject.Find("PanelCanvas")?.transform.Find("ShopkinDetailsPanel")?.gameObject);

            filter.SetActive(false);
            foreach (string wheelName in new[] { "SeriesWheel", "RarityWheel", "TeamWheel", "MiscWheel" })
            {
                GameObject wheel = Child(filter, wheelName, "BetterScrollWheel");
                Set(wheel, "BetterScrollWheel", "elementPrefab", entry.transform);
                Set(wheel, "BetterScrollWheel", "viewport", Child(wheel, "Viewport"));
                Set(wheel, "BetterScrollWheel", "elementHeight", 50f);
                Set(wheel, "BetterScrollWheel", "itemScale", 0.5f);
                Set(filter, "MyCollectionFilterPanel", char.ToLower(wheelName[0]) + wheelName.Substring(1), wheel);
            }
            Button(filter, "ApplyButton", "Apply");
            Button(filter, "ResetButton", "Reset");
            Set(panel, "MyCollectionPanel", "filterPanel", filter);

            Button(panel, "FilterButton", "FilterPressed");
            Button(panel, "FavouritesButton", "ShowFavs");
            Button(panel, "NewButton", "ShowNew");
            Button(panel, "ClearButton", "Clear");
            Button(panel, "EnterNameButton", "LoadEnterNamePanel");
            Button(panel, "VIPCodeButton", "LoadVIPCodePanel");
            Button(panel, "BackButton", "BacktoScene");
            foreach (GameObject part in new[] { templates, panel, filter })
                StandIn.Placeholders.Fill(part);
        }

        // The master scene's buttons for the collection, as wired in the editor.
        static void CollectionButtons()
        {
            Transform canvas = GameObject.Find("PanelCanvas")?.transform;
            Transform hud = canvas?.Find("HUDPanel");
            Transform name = canvas?.Find("EnterNamePanel");
            Transform vip = canvas?.Find("EnterVIPanel");
            Transform box = canvas?.Find("BlindBoxOpenPanel");
            Transform details = canvas?.Find("ShopkinDetailsPanel");
            Transform extra = canvas?.Find("DoubleShopkinPanel");
            if (hud == null || name == null || vip == null || box == null || details == null || extra == null || name.Find("EnterNameOkButton") != null)
                return;

            // The HUD's My Callarix button (a BetterButton, as the HUD's others).
            GameObject collection = (GameObject)hud.GetComponent(game.GetType("HUDPanel")).GetType()
                .GetField("myCollectionButton", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .GetValue(hud.GetComponent(game.GetType("HUDPanel")));
            if (collection != null)
            {
                Component better = collection.GetComponent(game.GetType("BetterButton")) ?? Add(collection, "BetterButton");
                var handler = new UnityEngine.Events.UnityEvent();
                Set(better, "onClickHandler", handler);
                Component hudPanel = hud.GetComponent(game.GetType("HUDPanel"));
                System.Reflection.MethodInfo call = hudPanel.GetType().GetMethod("MyCallarixButtonPressed");
                handler.AddListener(() => call.Invoke(hudPanel, null));
            }

            CollectionPanel(canvas.gameObject, canvas.Find("MyCollectionPanel").gameObject, canvas.Find("MyCollectionFilterPanel").gameObject);

            // The name panel's OK and close.
            Button(name.gameObject, "EnterNameOkButton", "UpdateName");
            Button(name.gameObject, "EnterNameCloseButton", "Close");

            // The VIP code panel's field, enter and close.
            DestroyBlank(vip, "codeInputField");
            Set(vip.gameObject, "EnterVIPanel", "codeInputField", Child(vip.gameObject, "VIPCodeInputField", "UnityEngine.UI.InputField"));
            Button(vip.gameObject, "VIPCodeEnterButton", "ValidateCode");
            Button(vip.gameObject, "VIPCodeCloseButton", "Close");

            // The offer of a second figure for an ad: watch, or no thanks.
            Button(extra.gameObject, "DoubleShopkinTickButton", "TickPressed");
            Button(extra.gameObject, "DoubleShopkinCloseButton", "Close");

            // The bag's tap, and the details' close.
            if (box.Find("BlindBoxTapButton") == null)
                Button(box.gameObject, "BlindBoxTapButton", "TapBlindBox");
            if (details.Find("ShopkinDetailsCloseButton") == null)
                Button(details.gameObject, "ShopkinDetailsCloseButton", "Close");
            Button(details.gameObject, "ShopkinDetailsFavouriteButton", "OnFavouriteHeartClicked");
        }
    }
}
