// The Stationery Shop scene: what the sticker picture maker's code needs beyond blank placeholders.
// The picture (background, stickers, brush strokes) sits on a canvas beside the list panel, whose
// scroll view holds the menus the controller switches between: the main menu, the team and season
// buttons, the emote packs, the character and sticker lists, the brushes and the backgrounds. The
// background picker is shown first. List buttons are DelegateListButtons, as in the editor.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;

namespace Host
{
    public static partial class SceneTable
    {
        /// <summary>
        /// Registers the builder for the "Callarix_StationeryShop" scene; the lambda only runs when
        /// the player builds that scene, so every object below is created anew on each build.
        /// </summary>
        static void RegisterStationeryShop()
        {
            StandIn.Player.RegisterScene("Callarix_StationeryShop", () =>
            {
                // The trailing dot lets each type be named as ns plus its short name, for example
                // ns + "UndoStack" gives "Callarix.StationeryShop.UndoStack".
                const string ns = "Callarix.StationeryShop.";
                const string controllerType = ns + "StationeryShopController";
                GameCamera();
                Root("ShopkinRendererController", "ShopkinRendererController");
                Root("StickerImageManager", ns + "StickerImageManager");
                Root("UndoStack", ns + "UndoStack");
                Root("StationerySceneParticleBounds", ns + "StationerySceneParticleBounds");
                // Templates made under this root stay inactive, so the list managers and
                // populators can copy them without the templates themselves appearing.
                GameObject prefabs = Prefabs();

                // The picture, a screen-sized rectangle in the middle of the screen.
                GameObject canvas = Root("Canvas", "UnityEngine.Canvas");
                GameObject view = Child(canvas, "ComicSceneView", "UnityEngine.RectTransform");
                // The view is centred in pixel coordinates, half the screen each way; on a 1920 by
                // 1080 screen it sits at (960, 540), and an odd width such as 1081 gives 540.5
                // because of the float division.
                view.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
                ((RectTransform)view.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
                GameObject background = Child(view, "Background", "UnityEngine.UI.RawImage");
                GameObject stickers = Child(view, "StickerParent", "UnityEngine.RectTransform");
                GameObject effects = Child(view, "EffectParent", "UnityEngine.RectTransform");
                // The sticker and effect layers are given the view's full size, so placed stickers
                // and brush strokes share the picture's area.
                foreach (GameObject layer in new[] { stickers, effects })
                    ((RectTransform)layer.transform).sizeDelta = new Vector2(Screen.width, Screen.height);

                GameObject controller = Root("StationeryShopController", controllerType);
                Set(controller, "Callarix.GameController", "game", Scene("StationeryShop"));
                IntroText(controller, "StationaryShop1", "StationaryShop2");
                // The controller component is fetched by its runtime type from the game's
                // assembly; it is the target whose methods the list buttons below invoke by
                // reflection.
                Component shop = controller.GetComponent(game.GetType(controllerType));
                Set(controller, controllerType, "comicSceneView", view);
                Set(controller, controllerType, "background", background);
                Set(controller, controllerType, "stickerParent", stickers);

                // The stickers placed on the picture.
                GameObject picker = Root("StickerPicker", ns + "StickerPicker");
                Set(picker, ns + "StickerPicker", "stickerParent", stickers);
                Set(picker, ns + "StickerPicker", "canvas", canvas);
                // The same CallaRixticker type name is used for both sticker templates' image
                // field, and each template's image field points at the template object itself.
                GameObject sticker = Child(prefabs, "CallaRixticker", "UnityEngine.UI.RawImage", ns + "CallaRixticker");
                Set(sticker, ns + "CallaRixticker", "image", sticker);
                Set(picker, ns + "StickerPicker", "callaRixtickerPrefab", sticker);
                GameObject emote = Child(prefabs, "EmoteSticker", "UnityEngine.UI.RawImage", ns + "EmoteSticker");
                Set(emote, ns + "CallaRixticker", "image", emote);
                Set(picker, ns + "StickerPicker", "genericSticker", emote);

                // The saved picture is the camera's render of the picture, under its own canvas.
                GameObject capture = Root("ScreenCaptureCamera", "UnityEngine.Camera", "ScreenCaptureCamera");
                // With a target texture the camera renders into this 64 by 64 texture, with a
                // 24-bit depth buffer, instead of the display.
                capture.GetComponent<Camera>().targetTexture = new RenderTexture(64, 64, 24);
                Child(capture, "CaptureCanvas", "UnityEngine.Canvas");
                // The capture camera is pointed at the same view the controller holds as
                // comicSceneView, so both refer to one picture.
                Set(capture, "ScreenCaptureCamera", "_contentRoot", view);
                Set(controller, controllerType, "screenCaptureCamera", capture);
                Set(controller, controllerType, "cameraFlash", Child(canvas, "CameraFlash", "UnityEngine.UI.Image", "CameraFlash"));

                // The background picker, shown first: one button per background in the list.
                GameObject picking = Child(canvas, "BackgroundPicker", "CameraRollPicker", ns + "StationeryShopBackgroundsManager");
                Set(picking, ns + "StationeryShopBackgroundsManager", "backgroundList", Child(picking, "BackgroundPickerList", "UnityEngine.RectTransform"));
                // The backgrounds asset is loaded by path with its type from the game's assembly;
                // the backgrounds list at the bottom loads the same path for its own field.
                Set(picking, ns + "StationeryShopBackgroundsManager", "backgroundDefinitions", Resources.Load("Backgrounds/StationeryShopBackgrounds", game.GetType(ns + "StationeryShopBackgrounds")));
                // This item template and the camera-roll template are shared by the picker and the
                // main menu's backgrounds list, so changing either affects both.
                GameObject item = Child(prefabs, "BackgroundListItem", "UnityEngine.UI.Button");
                Child(item, "Image", "UnityEngine.UI.RawImage");
                Set(picking, ns + "StationeryShopBackgroundsManager", "backgroundListItem", item);
                GameObject cameraRollItem = Child(prefabs, "CameraRollListItem", "UnityEngine.UI.Button");
                Set(picking, ns + "StationeryShopBackgroundsManager", "cameraRollPickerListItem", cameraRollItem);
                Set(controller, controllerType, "backgroundPicker", picking);

                // The list panel and its menus.
                GameObject panel = Child(canvas, "ListPanel");
                GameObject scroll = Child(panel, "ScrollView", "UnityEngine.UI.ScrollRect");
                Set(controller, controllerType, "scrollView", scroll);

                GameObject menu = Child(scroll, "MainMenuButtons", "UnityEngine.RectTransform");
                // StationeryButton returns the button's object, so the Glow child lands under the
                // "Callarix by Team" button.
                Child(StationeryButton(menu, "Callarix by Team", shop, "ShowShopkinTeamPicker"), "Glow");
                StationeryButton(menu, "Emotes", shop, "ShowShopkinEmotePicker");
                StationeryButton(menu, "Brushes", shop, "ShowEffectsList");
                StationeryButton(menu, "Backgrounds", shop, "ShowBackgroundPicker");
                Set(controller, controllerType, "mainMenuButtons", menu);

                // Teams: a button per team of the character data; seasons: a button per season.
                GameObject teams = Child(scroll, "TeamButtons", "UnityEngine.RectTransform");
                // MasterController.Instance is read by reflection, and FlattenHierarchy lets a
                // static property declared on a base class be found. It must already be set when
                // the scene is built, because a null here makes the dynamic ShopkinManager call
                // throw.
                dynamic master = game.GetType("MasterController").GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(null);
                // Each team name returned becomes both the name of a child object and the name of
                // its button.
                foreach (string team in master.ShopkinManager.GetTeams())
                {
                    GameObject teamButton = Child(teams, team, ns + "TeamClicker");
                    // With a null name the button goes on the team object itself and calls that
                    // object's own TeamClicker.OnClick, not the controller.
                    StationeryButton(teamButton, null, teamButton.GetComponent(game.GetType(ns + "TeamClicker")), "OnClick");
                }
                // The season populator sits under the team buttons, so in Unity it is active only
                // while TeamButtons is active.
                GameObject seasons = Child(teams, "Seasons", ns + "StationeryShopSeasonPopulator");
                GameObject seasonButton = Child(prefabs, "SeasonButton", ns + "DelegateListButton");
                Child(seasonButton, "Label", "TMPro.TextMeshProUGUI");
                Set(seasons, ns + "StationeryShopSeasonPopulator", "seasonButtonPrefab", seasonButton);
                Set(seasons, ns + "StationeryShopSeasonPopulator", "gameController", controller);
                Set(controller, controllerType, "teamButtons", teams);

                GameObject emotes = Child(scroll, "EmoteButtons", "UnityEngine.RectTransform");
                // The string argument's type selects the ShowEmotesForType(string) overload, and
                // "Stickers_Party" is passed on every click; the button's object name happens to
                // equal that argument.
                StationeryButton(emotes, "Stickers_Party", shop, "ShowEmotesForType", "Stickers_Party");
                Set(controller, controllerType, "emoteButtons", emotes);

                // The character and sticker lists: both fill the one list below the title, each
                // clearing what the other put there.
                GameObject list = Child(scroll, "GenericStickerList", "UnityEngine.RectTransform", ns + "StationeryShopGenericStickerListManager");
                GameObject title = Child(list, "ListTitleText", "TMPro.TextMeshProUGUI", "I2.Loc.Localize", "BasicTextUpdater");
                // The title object carries both the text and the localizer components, so both of
                // its fields name the title itself.
                Set(title, "BasicTextUpdater", "tmp", title);
                Set(title, "BasicTextUpdater", "localizer", title);
                GameObject count = Child(list, "ListItemCount");
                Set(list, ns + "StationeryShopGenericStickerListManager", "listItemCount", count);
                GameObject items = Child(list, "StickerList", "UnityEngine.UI.GridLayoutGroup", ns + "StationeryShopObralioManager", ns + "StationeryShopEmojiPopulator");
                GameObject figure = Child(prefabs, "ObralioListItem", "UnityEngine.UI.LayoutElement", ns + "ObralioListItem");
                Set(figure, ns + "GenericListItem", "image", Child(figure, "Image", "UnityEngine.UI.RawImage"));
                Set(figure, ns + "ObralioListItem", "obralioNameText", Child(figure, "Name", "TMPro.TextMeshProxyUGUI"));
                // Each template gets its lock child before it is handed to its manager, so every
                // copy made from it has a lock too.
                StationeryLock(figure, ns + "ObralioListItem");
                Set(items, ns + "StationeryShopObralioManager", "obralioItemPrefab", figure);
                Set(items, ns + "StationeryShopObralioManager", "listTitle", title);
                // The size label is a child of ListItemCount, which the list manager also holds.
                Set(items, ns + "StationeryShopObralioManager", "listSize", Child(count, "ListSize", "UnityEngine.UI.Text"));
                GameObject emoteItem = Child(prefabs, "EmoteListItem", "UnityEngine.UI.LayoutElement", ns + "EmoteListItem");
                Set(emoteItem, ns + "GenericListItem", "image", Child(emoteItem, "Image", "UnityEngine.UI.RawImage"));
                StationeryLock(emoteItem, ns + "EmoteListItem");
                Set(items, ns + "StationeryShopEmojiPopulator", "genericStickerItem", emoteItem);
                Set(items, ns + "StationeryShopEmojiPopulator", "listTitle", title);
                Set(list, ns + "StationeryShopGenericStickerListManager", "emojiPopulator", items);
                Set(list, ns + "StationeryShopGenericStickerListManager", "obralioPopulator", items);
                Set(controller, controllerType, "genericStickerList", list);

                // The brushes, whose strokes go on the picture; the list starts hidden.
                GameObject brushes = Child(scroll, "EffectList", "UnityEngine.RectTransform");
                // The list is deactivated before its manager is added, so Unity delays the
                // manager's Awake and OnEnable until the list is shown, by which time the fields
                // below are set.
                brushes.SetActive(false);
                Add(brushes, ns + "EffectListManager");
                Set(brushes, ns + "EffectListManager", "canvas", canvas);
                Set(brushes, ns + "EffectListManager", "effectParent", effects);
                GameObject brush = Child(prefabs, "EffectListItem", ns + "EffectListItem");
                StationeryLock(brush, ns + "EffectListItem");
                Set(brushes, ns + "EffectListManager", "effectButtonPrefab", brush);
                Set(controller, controllerType, "effectList", brushes);

                // The backgrounds list of the main menu.
                GameObject backgrounds = Child(scroll, "BackgroundList", "UnityEngine.RectTransform", ns + "StationeryShopBackgroundsPopulator");
                Set(backgrounds, ns + "StationeryShopBackgroundsPopulator", "backgroundDefinitions", Resources.Load("Backgrounds/StationeryShopBackgrounds", game.GetType(ns + "StationeryShopBackgrounds")));
                Set(backgrounds, ns + "StationeryShopBackgroundsPopulator", "backgroundListItem", item);
                Set(backgrounds, ns + "StationeryShopBackgroundsPopulator", "cameraRollPickerListItem", cameraRollItem);
                Set(backgrounds, ns + "StationeryShopBackgroundsPopulator", "gameController", controller);
                Set(controller, controllerType, "backgroundList", backgrounds);

                // Saving the picture; the back and home buttons (the back key's OnBackPressed).
                GameObject editing = Child(canvas, "EditingButtons");
                // Only the save button is built in EditingButtons, and the controller toggles that
                // group as one object.
                StationeryButton(editing, "SaveButton", shop, "SaveImage");
                Set(controller, controllerType, "editingButtons", editing);
                // The back and home buttons both call OnBackPressed, the same handler the back key
                // uses.
                Set(controller, controllerType, "backButton", StationeryButton(canvas, "BackButton", shop, "OnBackPressed"));
                Set(controller, controllerType, "homeButton", StationeryButton(canvas, "HomeButton", shop, "OnBackPressed"));
            });
        }

        // The lock of a list item, with its price text (ListItemLock writes it).
        static void StationeryLock(GameObject item, string itemType)
        {
            // The lock is a child object with its own ListItemLock, and the price text sits under
            // it.
            GameObject lockState = Child(item, "Lock", "ListItemLock");
            Set(lockState, "ListItemLock", "priceText", Child(lockState, "Price", "TMPro.TextMeshProUGUI"));
            // The item's lockState field is set through itemType, because each list item type
            // declares that field itself.
            Set(item, itemType, "lockState", lockState);
        }

        // A list button (DelegateListButton) under parent that calls target's method, as wired in
        // the editor; with no name, the button is parent itself.
        static GameObject StationeryButton(GameObject parent, string name, Component target, string method, params object[] args)
        {
            // A null name means the caller already has the object that should act as the button,
            // such as a team object.
            GameObject go = name == null ? parent : Child(parent, name);
            Component button = Add(go, "Callarix.StationeryShop.DelegateListButton");
            // The overload is chosen from the runtime types of args; with no args an empty type
            // array selects the parameterless method. A null argument would throw here, and a
            // method that is not found leaves call null, so the click would fail.
            MethodInfo call = target.GetType().GetMethod(method, Array.ConvertAll(args, a => a.GetType()));
            var onClick = new UnityEvent();
            // The args array is captured once and passed on every click.
            onClick.AddListener(() => call.Invoke(target, args));
            // This three-argument Set resolves the field from the DelegateListButton component
            // passed in, unlike the calls above that name a GameObject and a type.
            Set(button, "onClickEvent", onClick);
            // Returning the object lets callers add children to it or store it in a controller
            // field, as with the back and home buttons.
            return go;
        }
    }
}
