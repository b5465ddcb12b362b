// The cafe (Callarix_Cafe), reached from the HUD's cafe button (MasterController.LoadCafe): a hub in
// cafe mode (HubController, game Cafe) with the camera and its follow object as on a street, and the
// CafeController at the root of the cafe's objects, so a tap on one of them bubbles up to its
// OnPointerClick: two furniture slots (Resources "Cafe/<id>"), one figure slot with the figures that
// can stand in it, the trophy cabinet (TrophySelection) with its trophy shelf, one prop. No pet slots.
// The master scene's cafe panels (customisation, item store) get what they show and their buttons;
// their CafeController is the cafe's, set when the cafe loads.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static partial class SceneTable
    {
        static readonly string[] cafeFurniture = { "Table_Basic", "Table_Round", "Chair_Basic" };
        static readonly string[] cafeFigures = { "RainbowBite", "AppleBlossom", "KookieCookie" };

        static void RegisterCafe()
        {
            SceneManager.sceneLoaded += (scene, mode) =>
            {
                if (scene.name == "MasterScene")
                    CafePanels();
                else if (scene.name == "Callarix_Cafe")
                {
                    // The panels in the master scene work on the cafe's controller.
                    GameObject canvas = GameObject.Find("PanelCanvas");
                    GameObject cafe = GameObject.Find("Cafe");
                    if (canvas == null || cafe == null)
                        return;
                    Set(canvas.transform.Find("CafeItemStorePanel").gameObject, "CafeItemStorePanel", "cafeController", cafe);
                    Set(canvas.transform.Find("CafeCustomisationPanel").gameObject, "CafeCustomisationPanel", "cafeController", cafe);
                }
            };

            StandIn.Player.RegisterScene("Callarix_Cafe", () =>
            {
                GameObject camera = StreetCamera(30f, out GameObject follow);

                // Prefabs the cafe instantiates, kept under an inactive holder (not in play).
                GameObject prefabs = Root("Prefabs");
                prefabs.SetActive(false);
                Set(camera, "Callarix.Hub.CameraPan", "hubTouchIndicatorPrefab", Child(prefabs, "HubTouchIndicator", "HubTouchIndicator"));

                // The hub in cafe mode: no street characters, no hidden coins.
                GameObject hub = Root("HubController", "Callarix.Hub.HubController");
                Set(hub, "Callarix.GameController", "game", Scene("Cafe"));
                Set(hub, "Callarix.GameController", "hasCountdown", false);
                Set(hub, "Callarix.Hub.HubController", "cafeOverride", true);
                Set(hub, "Callarix.Hub.HubController", "streetScene", Root("CafeRoom"));
                Set(hub, "Callarix.Hub.HubController", "cameraPanner", camera);
                Set(hub, "Callarix.Hub.HubController", "camFollowObject", follow);
                Set(hub, "Callarix.Hub.HubController", "shopkinPositions", new Transform[0]);
                Set(hub, "Callarix.Hub.HubController", "callarix", new string[0]);
                Set(hub, "Callarix.Hub.HubController", "priorityCallarix", new string[0]);

                GameObject cafe = Root("Cafe", "CafeController");

                // Furniture slots: a table and a chair; "GameObject" is the offset the piece stands at.
                Type slotType = game.GetType("FurnitureSlot");
                IList slots = TypedList(slotType);
                foreach (string[] s in new[] { new[] { "TableSlot", "Table_Basic", "Table" }, new[] { "ChairSlot", "Chair_Basic", "Chair" } })
                {
                    GameObject slot = Child(cafe, s[0], "FurnitureSlot");
                    slot.transform.position = new Vector3(slots.Count * 6f, 0f, 4f);
                    Set(slot, "FurnitureSlot", "furnitureID", s[1]);
                    Set(slot, "FurnitureSlot", "furnitureType", Enum.Parse(game.GetType("CafeObjectType"), s[2]));
                    Set(slot, "FurnitureSlot", "offset", Child(slot, "GameObject").transform);
                    slots.Add(slot.GetComponent(slotType));
                }
                Set(cafe, "CafeController", "furnitureSlots", slots);

                // The figures that can stand in a figure slot (matched by object name and ID).
                Type cafeObject = game.GetType("CafeObject");
                IList figures = TypedList(cafeObject);
                foreach (string name in cafeFigures)
                {
                    // (Parts added once the figure is under the inactive holder, so none wakes there.)
                    GameObject figure = Child(prefabs, name);
                    foreach (string part in new[] { "UnityEngine.Animator", "UnityEngine.BoxCollider", "CafeObject", "HubShopkin", "Callarix.Hub.HubInteractableObralio" })
                        Add(figure, part);
                    Set(figure, "CafeObject", "id", name);
                    Set(figure, "CafeObject", "name", name);
                    Set(figure, "CafeObject", "interactType", Enum.Parse(game.GetType("CafeInteractable"), "Shopkin"));
                    // A tap makes the figure itself dance one of its three dances.
                    Set(figure, "Callarix.Hub.HubInteractableObralio", "obralio", figure);
                    Set(figure, "HubShopkin", "interactAnims", Enumerable.Range(1, 3).Select(i => new AnimationClip { name = "Interact" + i }).ToArray());
                    figures.Add(figure.GetComponent(cafeObject));
                }
                Set(cafe, "CafeController", "allCallarix", figures);
                IList figureSlots = TypedList(game.GetType("CallaRixlot"));
                GameObject figureSlot = Child(cafe, "ShopkinSlot0", "CallaRixlot");
                figureSlot.transform.position = new Vector3(3f, 0f, 2f);
                Set(figureSlot, "CallaRixlot", "obralioID", cafeFigures[0]);
                figureSlots.Add(figureSlot.GetComponent("CallaRixlot"));
                Set(cafe, "CafeController", "callaRixlots", figureSlots);
                Set(cafe, "CafeController", "brirezaSlots", TypedList(game.GetType("BrirezaSlot")));
                // The brireza the cafe lists (its slots open with VIP codes), with its id, added
                // under the inactive holder as the figures are.
                GameObject brireza = Child(prefabs, "Poppette");
                Add(brireza, "CafeObject");
                Set(brireza, "CafeObject", "id", "Poppette");
                Set(brireza, "CafeObject", "name", "Poppette");
                IList brirezas = TypedList(cafeObject);
                brirezas.Add(brireza.GetComponent(cafeObject));
                Set(cafe, "CafeController", "allBrirezas", brirezas);

                // The hub's spots a tap opens (matched by name): the till, the collection, the trophy cabinet.
                GameObject selection = Child(cafe, "CafeSelectionObjects");
                foreach (string spot in new[] { "CheckoutSelection", "CollectionSelection", "TrophySelection" })
                    Child(selection, spot, "UnityEngine.BoxCollider").transform.position = new Vector3(Array.IndexOf(new[] { "CheckoutSelection", "CollectionSelection", "TrophySelection" }, spot) * 8f, 2f, 6f);
                Set(cafe, "CafeController", "cafeSelectionObjects", selection);

                // A prop shown at the Gamer trophy's top tier, and the trophy shelf: one cell per
                // trophy, each with an image and a top per tier (4) and the tops named by trophy.
                GameObject prop = Child(cafe, "GamerProp", "CafeProp");
                Set(prop, "CafeProp", "trophyID", "Gamer");
                Array props = Array.CreateInstance(game.GetType("CafeProp"), 1);
                props.SetValue(prop.GetComponent("CafeProp"), 0);
                Set(cafe, "CafeController", "props", props);
                GameObject cell = Child(prefabs, "CafeTrophyCell");
                Add(cell, "CafeTrophyCell");
                var images = new UnityEngine.UI.Image[4];
                var tops = new UnityEngine.UI.Image[4];
                for (int i = 0; i < 4; i++)
                {
                    images[i] = Child(cell, "TrophyImage" + i, "UnityEngine.UI.Image").GetComponent<UnityEngine.UI.Image>();
                    tops[i] = Child(cell, "TrophyTop" + i, "UnityEngine.UI.Image").GetComponent<UnityEngine.UI.Image>();
                }
                Set(cell, "CafeTrophyCell", "trophyImages", images);
                Set(cell, "CafeTrophyCell", "trophyTops", tops);
                string[] trophies = { "Bowling", "CakeDrop", "CandyShop", "ChefClub", "Collector", "DanceParty", "Donutina", "FashionBoutique", "Gamer", "GiftRun", "Homewares", "ItemHunt", "JetGame", "LuggageStack", "MatchThree", "PamCake", "SledGame", "SmallMart" };
                Set(cell, "CafeTrophyCell", "trophyTopSprites", trophies.Select(t => Resources.Load<Sprite>("TrophyTops/" + t)).ToArray());
                Set(cell, "CafeTrophyCell", "questionMark", Child(cell, "QuestionMark"));
                Set(cafe, "CafeController", "cafeCell", cell);
                Set(cafe, "CafeController", "canvasContentParent", Child(cafe, "TrophyShelf").transform);
            });
        }

        static IList TypedList(Type element) => (IList)Activator.CreateInstance(typeof(System.Collections.Generic.List<>).MakeGenericType(element));

        // The master scene's cafe panels, as wired in the editor.
        static void CafePanels()
        {
            GameObject canvas = GameObject.Find("PanelCanvas");
            GameObject store = canvas?.transform.Find("CafeItemStorePanel")?.gameObject;
            GameObject customise = canvas?.transform.Find("CafeCustomisationPanel")?.gameObject;
            GameObject master = GameObject.Find("FurnitureManager");
            if (store == null || customise == null || store.transform.Find("FurniturePage") != null)
                return;

            // The HUD's cafe buttons (the cafe button on the map, get items and customise in the
            // cafe): better buttons wired to the HUD's handlers, unless the tutorial's wiring made them.
            GameObject hud = canvas.transform.Find("HUDPanel").gameObject;
            Component hudPanel = hud.GetComponent(game.GetType("HUDPanel"));
            foreach (string[] pair in new[] { new[] { "cafeButton", "CafeButtonPressed" }, new[] { "getItemsButton", "GetItemsButtonPressed" }, new[] { "customizeButton", "CustomiseButtonPressed" } })
                HudButton(hudPanel, pair[0], pair[1]);

            // The furniture the game sells (FurnitureManager's list, the cafe's catalogue).
            IList furniture = TypedList(game.GetType("FurnitureItem"));
            foreach (string id in cafeFurniture)
                furniture.Add(Resources.Load("Cafe/" + id, game.GetType("FurnitureItem")));
            if (master != null)
                Set(master, "FurnitureManager", "allFurniture", furniture);

            // The blank controllers the placeholders gave the panels: the cafe's is set on load.
            foreach (GameObject panel in new[] { store, customise })
            {
                Transform blank = panel.transform.Find("cafeController");
                if (blank != null)
                    UnityEngine.Object.DestroyImmediate(blank.gameObject);
                Set(panel, panel.name, "cafeController", null);
            }

            // The store: three pages (furniture, figures, pets) with their tabs; the furniture page
            // holds a content list and a tab per furniture type, in the enum's order.
            // (The blank tab the placeholders gave allTabs would be paired with the first page.)
            foreach (string blank in new[] { "allTabs", "furnitureTabs", "furnitureContent", "cafeItemPrefab" })
                foreach (Transform t in store.transform.Cast<Transform>().Where(t => t.name == blank).ToArray())
                    UnityEngine.Object.DestroyImmediate(t.gameObject);
            string[] pages = { "FurniturePage", "CallarixPage", "BrirezaPage" };
            Type tabType = game.GetType("TabPanelTab");
            Array tabs = Array.CreateInstance(tabType, pages.Length);
            GameObject furniturePage = null;
            for (int i = 0; i < pages.Length; i++)
            {
                GameObject page = Child(store, pages[i], "TabSubPanel");
                page.SetActive(false);
                if (i == 0)
                    furniturePage = page;
                GameObject tab = Child(store, pages[i] + "Tab", "TabPanelTab");
                Set(tab, "TabPanelTab", "activeTab", Child(tab, "Active"));
                Set(tab, "TabPanelTab", "inactiveTab", Child(tab, "Inactive"));
                GameObject button = Child(tab, "Button", "BetterButton");
                Set(button, "BetterButton", "onClickHandler", new UnityEngine.Events.UnityEvent());
                Set(tab, "TabPanelTab", "button", button);
                tabs.SetValue(tab.GetComponent(tabType), i);
            }
            Set(store, "CafeItemStorePanel", "allTabs", tabs);
            string[] kinds = { "tables", "chairs", "couches", "armChairs", "coffeeTables", "TVs", "rugs", "decorations" };
            var contents = new GameObject[kinds.Length];
            var kindTabs = new GameObject[kinds.Length];
            for (int i = 0; i < kinds.Length; i++)
            {
                contents[i] = Child(furniturePage, kinds[i] + "Content");
                kindTabs[i] = Child(furniturePage, kinds[i] + "Tab");
                Set(store, "CafeItemStorePanel", kinds[i] + "Parent", contents[i].transform);
            }
            Set(store, "CafeItemStorePanel", "furnitureContent", contents);
            Set(store, "CafeItemStorePanel", "furnitureTabs", kindTabs);

            // A store entry: its name, level and price texts, the three state marks, the picture,
            // and its buy button (PurchaseWithGems of the entry tapped).
            GameObject entries = Child(store, "Templates");
            GameObject entry = Child(entries, "CafeItem");
            Add(entry, "CafeItemUI");
            foreach (string text in new[] { "name_TMP", "purchase_TMP", "level_TMP" })
                Set(entry, "CafeItemUI", text, Child(entry, text, "TMPro.TextMeshProUGUI"));
            foreach (string mark in new[] { "locked", "owned", "notOwned" })
                Set(entry, "CafeItemUI", mark, Child(entry, mark));
            Set(entry, "CafeItemUI", "itemImage", Child(entry, "itemImage", "UnityEngine.UI.Image"));
            CellButton(entry.transform.Find("notOwned").gameObject, "BuyButton", "PurchaseWithGems");
            Set(store, "CafeItemStorePanel", "cafeItemPrefab", entry);
            entries.SetActive(false);
            Button(store, "CafeItemStoreCloseButton", "Close");

            // The customisation panel: its prompt, the list of choices and a choice cell (tapped:
            // CellSelected), the camera's follow switch, and its close and back buttons.
            Set(customise, "CafeCustomisationPanel", "selectText", Child(customise, "SelectText"));
            Set(customise, "CafeCustomisationPanel", "contentPanel", Child(customise, "Content").transform);
            GameObject cells = Child(customise, "Templates");
            GameObject cell = Child(cells, "CustomiseCell", "UnityEngine.UI.Image");
            Add(cell, "CustomiseCell");
            Set(cell, "CustomiseCell", "selectedItem", Child(cell, "Selected"));
            Set(cell, "CustomiseCell", "lockedItem", Child(cell, "Locked"));
            Set(cell, "CustomiseCell", "image", cell);
            CellButton(cell, "CellButton", "CellSelected");
            Set(customise, "CafeCustomisationPanel", "customiseCell", cell);
            cells.SetActive(false);
            Set(customise, "CafeCustomisationPanel", "cameraFollow", Child(customise, "CameraFollowSwitch"));
            Button(customise, "CustomiseCloseButton", "CloseButtonPressed");
            Button(customise, "CustomiseBackButton", "BackButtonPressed");
        }
    }
}
