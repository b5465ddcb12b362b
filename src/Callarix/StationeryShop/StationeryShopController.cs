/*
 * Drives a sticker-scene editor in which the player picks a background, browses sticker and effect
 * lists by team, season, emote type or effect, and then saves a capture of the composed scene to
 * the device gallery. Each Show method changes which list object is active, points the shared
 * ScrollRect at that list and records the menu state. OnBackPressed reads that state to decide
 * where Back leads. A tutorial step counter advances in ShowMainMenu and ShowShopkinTeamPicker and
 * ends through CheckTutorialStateComplete. Saving goes through a storage permission check, a short
 * delayed capture, a PNG written to the temporary cache and an Android gallery insert, whose
 * result is passed to OnSaveImageComplete.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using TMPro;
using Newtonsoft.Json;
using TorvaRa;

namespace Callarix.StationeryShop
{
    /// <summary>
    /// StartGameWithDelay registers this controller as a purchase listener and Deinitialize
    /// unregisters it, so purchases made while certain lists are open can refresh their unlock
    /// markers.
    /// </summary>
    public class StationeryShopController : GameController, IPurchaseListener
    {
        /// <summary>
        /// The as cast yields null instead of throwing when the running GameController is not a
        /// StationeryShopController.
        /// </summary>
        public static StationeryShopController Instance
        {
            get
            {
                return (GameController.Instance as StationeryShopController);
            }
        }

        /// <summary>
        /// Menu position read by OnBackPressed and OnPurchaseSuccess; any value not named in
        /// OnBackPressed's switch sends Back to the main menu.
        /// </summary>
        private enum States
        {
            BackgroundPicking,
            ScenePicking,
            MainMenu,
            TeamPicking,
            RarityPicking,
            SeasonPicking,
            EmotePicking,
            EffectPicking,
            ShopkinPickingTeam,
            ShopkinPickingRarity,
            ShopkinPickingSeason,
            EmotePickingType,
        };

        /// <summary>
        /// Steps advance with ++ and SaveImage compares with &lt;, so the declaration order is the
        /// tutorial order: PickBackground is 0 and TakePicture is 6, while None (-1) sorts below
        /// every step.
        /// </summary>
        public enum TutorialStates
        {
            None = -1,
            PickBackground,
            SelectCategory,
            SelectTeam,
            ScrollToShopkin,
            SelectCallarixText,
            SelectShopkin,
            TakePicture,
        }

        /// <summary>
        /// Root of the placed stickers; it is hidden on the scene picker and shown with the main
        /// menu.
        /// </summary>
        [SerializeField] private GameObject stickerParent;

        /// <summary>
        /// One ScrollRect is shared by every list; each Show method reassigns its content and
        /// resets it to the top (verticalNormalizedPosition 1).
        /// </summary>
        [SerializeField] private ScrollRect scrollView;

        [SerializeField] private GameObject mainMenuButtons;
        [SerializeField] private GameObject teamButtons;
        [SerializeField] private GameObject emoteButtons;
        [SerializeField] private GameObject editingButtons;

        [SerializeField] private StationeryShopGenericStickerListManager genericStickerList;
        [SerializeField] private EffectListManager effectList;
        [SerializeField] private GameObject backgroundList;
        [SerializeField] private GameObject backgroundPicker;
        [SerializeField] private RawImage background;
        /// <summary>
        /// Indexed by PickBackground(int), so an index outside the array throws there.
        /// </summary>
        [SerializeField] private Texture2D[] backgrounds;
        [SerializeField] private GameObject comicSceneView;

        [SerializeField] private ScreenCaptureCamera screenCaptureCamera;

        [SerializeField] private CameraFlash cameraFlash;
        [SerializeField] private AudioClip cameraShutterSFX;

        [SerializeField] private GameObject gemObject;

        [Header("Back / Home Button")]
        [SerializeField]
        private GameObject homeButton;

        [SerializeField] private GameObject backButton;

        /// <summary>
        /// Starts as ScenePicking to match the menu that Initialize opens first.
        /// </summary>
        private States state = States.ScenePicking;
        /// <summary>
        /// Seconds that StartGameWithDelay waits before registering for purchases and starting the
        /// game.
        /// </summary>
        private const float InitialDelay = 0.5f;

        /// <summary>
        /// True from the moment a capture is scheduled until OnSaveImageComplete ends; while set,
        /// SaveImage and OnBackPressed return at once.
        /// </summary>
        private bool takingPicture = false;

        /// <summary>
        /// Set when the player confirms the permission request dialog; the next resume in
        /// OnApplicationPause clears it and calls SaveImage again.
        /// </summary>
        private bool waitingForPermission = false;

        /// <summary>
        /// PlayerPrefs key that holds 1 once the tutorial has finished.
        /// </summary>
        private const string TUTORIAL_COMPLETE = "CCC_Tutorial_Complete";
        public TutorialStates tutorialState;

        /// <summary>
        /// Opens on the scene picker right away, but the game itself starts only after
        /// InitialDelay, through a coroutine.
        /// </summary>
        protected override void Initialize()
        {
            // The tutorial runs until SetTutorialComplete has saved its flag.
            tutorialState = MKPlayerPrefs.GetInt(TUTORIAL_COMPLETE) == 0 ? TutorialStates.PickBackground : TutorialStates.None;
            ShowScenePickingMenu();
            StartCoroutine(StartGameWithDelay(InitialDelay));
        }

        /// <summary>
        /// Persisting the flag makes the next Initialize start at None, and resetting the field
        /// ends the tutorial for this session as well.
        /// </summary>
        public void SetTutorialComplete()
        {
            MKPlayerPrefs.SetInt(TUTORIAL_COMPLETE, 1);
            tutorialState = TutorialStates.None;
        }

        /// <summary>
        /// Until this delay passes, the controller is not registered as a purchase listener and the
        /// game has not been started.
        /// </summary>
        private IEnumerator StartGameWithDelay(float delay)
        {
            yield return new WaitForSeconds(delay);
            MKIAPManager.RegisterListener(this);
            MasterController.Instance.StartGame(game);
        }

        /// <summary>
        /// On resume (pause false) after a permission request, the save is retried. SaveImage
        /// checks access again, so a denied request leads to the information dialog and not to a
        /// capture.
        /// </summary>
        protected override void OnApplicationPause(bool pause)
        {
            if (!pause && waitingForPermission)
            {
                Debug.Log("Returing from permission screen");
                waitingForPermission = false;
                SaveImage();
            }
        }

        /// <summary>
        /// Reverses StartGameWithDelay: drops the purchase listener and closes the game session
        /// without a score.
        /// </summary>
        protected override void Deinitialize()
        {
            MKIAPManager.UnregisterListener(this);
            MasterController.Instance.CompleteGameWithoutScore(game);
        }

        /// <summary>
        /// Only the background picker stays visible; the sticker layer, editing buttons and scroll
        /// panel are hidden. Back from here returns to the street.
        /// </summary>
        public void ShowScenePickingMenu()
        {
            state = States.ScenePicking;
            ShowBackButton();

            backgroundPicker.gameObject.SetActive(true);

            stickerParent.SetActive(false);
            mainMenuButtons.SetActive(false);
            comicSceneView.SetActive(false);
            editingButtons.SetActive(false);

            backgroundList.SetActive(false);
            // Toggles the ScrollRect's parent, so the whole panel around the list is hidden, not
            // only the scroll area.
            scrollView.transform.parent.gameObject.SetActive(false);
            emoteButtons.SetActive(false);
            teamButtons.SetActive(false);
        }

        /// <summary>
        /// The main menu shows the home button instead of back, and Back from here leaves for the
        /// street.
        /// </summary>
        public void ShowMainMenu()
        {
            state = States.MainMenu;
            ShowHomeButton();

            // During any tutorial step only "Callarix by Team" stays enabled and glowing. Outside
            // the tutorial every button is enabled and the glow is hidden. FindChild requires a
            // "Glow" child under that button.
            foreach(DelegateListButton button in mainMenuButtons.GetComponentsInChildren<DelegateListButton>())
            {
                if(tutorialState != TutorialStates.None)
                {
                    if(button.name == "Callarix by Team")
                    {
                        button.transform.FindChild("Glow").gameObject.SetActive(true);
                        button.enabled = true;
                    }
                    else
                    {
                        button.enabled = false;
                    }
                }
                else
                {
                    if(button.name == "Callarix by Team")
                    {
                        button.transform.FindChild("Glow").gameObject.SetActive(false);
                    }
                    button.enabled = true;
                }
            }
            // Traced: SelectCategory (1) becomes SelectTeam (2), and ShowShopkinTeamPicker then
            // moves SelectTeam to ScrollToShopkin (3).
            if(tutorialState == TutorialStates.SelectCategory)
            {
                tutorialState++;//Start Select Team tutorial state
            }

            stickerParent.SetActive(true);
            mainMenuButtons.SetActive(true);
            comicSceneView.SetActive(true);
            editingButtons.SetActive(true);

            scrollView.transform.parent.gameObject.SetActive(true);
            teamButtons.SetActive(false);
            backgroundList.SetActive(false);
            emoteButtons.SetActive(false);

            backgroundPicker.gameObject.SetActive(false);
            effectList.gameObject.SetActive(false);
            genericStickerList.gameObject.SetActive(false);

            // Points the shared ScrollRect at the button list, jumps to the top and stops any
            // inertia left over from the previous list.
            scrollView.content = mainMenuButtons.GetComponent<RectTransform>();

            scrollView.verticalNormalizedPosition = 1f;
            scrollView.StopMovement();
        }

        /// <summary>
        /// Choosing a built-in background also leaves the scene picker for the main menu; the
        /// Texture overload only swaps the image and keeps the current menu.
        /// </summary>
        public void PickBackground(int num)
        {
            background.texture = backgrounds[num];
            ShowMainMenu();
        }

        public void PickBackground(Texture tex)
        {
            background.texture = tex;
        }

        /// <summary>
        /// BackgroundPicking falls into the default case of OnBackPressed, so Back returns to the
        /// main menu.
        /// </summary>
        public void ShowBackgroundPicker()
        {
            backgroundList.SetActive(true);
            effectList.gameObject.SetActive(false);
            emoteButtons.SetActive(false);
            teamButtons.SetActive(false);
            mainMenuButtons.SetActive(false);

            scrollView.content = backgroundList.GetComponent<RectTransform>();

            scrollView.verticalNormalizedPosition = 1f;
            scrollView.StopMovement();
            state = States.BackgroundPicking;
            ShowBackButton();
        }

        /// <summary>
        /// Also the place Back leads from a team's sticker list (ShopkinPickingTeam).
        /// </summary>
        public void ShowShopkinTeamPicker()
        {
            teamButtons.SetActive(true);
            emoteButtons.SetActive(false);
            mainMenuButtons.SetActive(false);
            backgroundList.SetActive(false);
            effectList.gameObject.SetActive(false);
            genericStickerList.gameObject.SetActive(false);

            scrollView.content = teamButtons.GetComponent<RectTransform>();
            // Opening the team list moves the tutorial from SelectTeam on to ScrollToShopkin.
            if(tutorialState == TutorialStates.SelectTeam)
            {
                tutorialState++;
            }

            scrollView.verticalNormalizedPosition = 1f;
            scrollView.StopMovement();
            state = States.TeamPicking;
            ShowBackButton();
        }

        /// <summary>
        /// Also the place Back leads from an emote-type list (EmotePickingType).
        /// </summary>
        public void ShowShopkinEmotePicker()
        {
            emoteButtons.SetActive(true);
            teamButtons.SetActive(false);
            mainMenuButtons.SetActive(false);
            backgroundList.SetActive(false);
            effectList.gameObject.SetActive(false);
            genericStickerList.gameObject.SetActive(false);

            scrollView.content = emoteButtons.GetComponent<RectTransform>();

            scrollView.verticalNormalizedPosition = 1f;
            scrollView.StopMovement();
            state = States.EmotePicking;
            ShowBackButton();
        }

        /// <summary>
        /// The team string goes straight to FillListForTeam. ShopkinPickingTeam makes Back return
        /// to the team list and lets purchases refresh unlock markers.
        /// </summary>
        public void ShowCallarixForTeam(string team)
        {
            genericStickerList.gameObject.SetActive(true);
            teamButtons.SetActive(false);
            emoteButtons.SetActive(false);
            mainMenuButtons.SetActive(false);
            backgroundList.SetActive(false);
            effectList.gameObject.SetActive(false);

            scrollView.content = genericStickerList.GetComponent<RectTransform>();
            // The list is filled after it has been made the scroll content, and before the scroll
            // position is reset.
            genericStickerList.FillListForTeam(team);

            scrollView.verticalNormalizedPosition = 1f;
            scrollView.StopMovement();
            state = States.ShopkinPickingTeam;
            ShowBackButton();
        }


        /// <summary>
        /// ShopkinPickingSeason is not named in OnBackPressed or OnPurchaseSuccess, so Back goes to
        /// the main menu and purchases here trigger no refresh.
        /// </summary>
        public void ShowCallarixForSeason(int season)
        {
            genericStickerList.gameObject.SetActive(true);
            teamButtons.SetActive(false);
            emoteButtons.SetActive(false);
            mainMenuButtons.SetActive(false);
            backgroundList.SetActive(false);
            effectList.gameObject.SetActive(false);

            scrollView.content = genericStickerList.GetComponent<RectTransform>();
            genericStickerList.FillListForSeason(season);

            scrollView.verticalNormalizedPosition = 1f;
            scrollView.StopMovement();
            state = States.ShopkinPickingSeason;
            ShowBackButton();
        }

        /// <summary>
        /// Hides the other menus and records ShopkinPickingRarity without changing the scroll
        /// content; Back from it goes to the main menu.
        /// </summary>
        public void ShowShopskinsForRarity(string rarity)
        {
            emoteButtons.SetActive(false);
            teamButtons.SetActive(false);
            mainMenuButtons.SetActive(false);
            backgroundList.SetActive(false);
            effectList.gameObject.SetActive(false);
            state = States.ShopkinPickingRarity;
            ShowBackButton();
        }

        /// <summary>
        /// The type string goes straight to FillListForEmotes; Back leads to the emote category
        /// buttons.
        /// </summary>
        public void ShowEmotesForType(string type)
        {
            genericStickerList.gameObject.SetActive(true);
            emoteButtons.SetActive(false);
            teamButtons.SetActive(false);
            mainMenuButtons.SetActive(false);
            backgroundList.SetActive(false);
            effectList.gameObject.SetActive(false);

            scrollView.content = genericStickerList.GetComponent<RectTransform>();
            genericStickerList.FillListForEmotes(type);

            scrollView.verticalNormalizedPosition = 1f;
            scrollView.StopMovement();
            state = States.EmotePickingType;
            ShowBackButton();
        }

        /// <summary>
        /// EffectPicking is one of the three states in which OnPurchaseSuccess refreshes unlock
        /// markers.
        /// </summary>
        public void ShowEffectsList()
        {
            effectList.gameObject.SetActive(true);
            emoteButtons.SetActive(false);
            teamButtons.SetActive(false);
            backgroundList.SetActive(false);
            mainMenuButtons.SetActive(false);

            scrollView.content = effectList.GetComponent<RectTransform>();

            scrollView.verticalNormalizedPosition = 1f;
            scrollView.StopMovement();
            state = States.EffectPicking;
            ShowBackButton();
        }

        /// <summary>
        /// Back is ignored while a capture is pending, while any UI_Close_On_Android_Back object
        /// exists, or on the TakePicture step. CheckTutorialStateComplete runs first in the ||
        /// chain, so on that step a Back press also completes the tutorial.
        /// </summary>
        public void OnBackPressed()
        {
            if(CheckTutorialStateComplete(true) || FindObjectOfType<UI_Close_On_Android_Back>() != null || takingPicture)
            {
                return;
            }
            // Sticker lists reached from a sub-menu go back one level, the scene picker and main
            // menu leave for the street, and every other state returns to the main menu.
            switch(state)
            {
                case States.ShopkinPickingTeam:
                    ShowShopkinTeamPicker();
                    break;
                case States.EmotePickingType:
                    ShowShopkinEmotePicker();
                    break;
                case States.ScenePicking:
                    MasterController.Instance.ReturnToStreet(MasterController.Instance.currentGame);
                    break;
                case States.MainMenu:
                    MasterController.Instance.ReturnToStreet(MasterController.Instance.currentGame);
                    break;
                default:
                    ShowMainMenu();
                    break;
            }
        }

        /// <summary>
        /// Back and home share one slot; the two helpers switch which of them is active.
        /// </summary>
        private void ShowBackButton()
        {
            homeButton.SetActive(false);
            backButton.SetActive(true);
        }

        private void ShowHomeButton()
        {
            backButton.SetActive(false);
            homeButton.SetActive(true);
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this reads (in the tutorial and before
        /// TakePicture) or takingPicture. For example, SelectShopkin (5) &lt; TakePicture (6)
        /// returns, while None (-1) passes the first test.
        /// </summary>
        public void SaveImage()
        {
            if(tutorialState != TutorialStates.None && tutorialState < TutorialStates.TakePicture || takingPicture)
            {
                return;
            }
            // On the TakePicture step, this completes the tutorial before permission is checked,
            // so completion holds even if access is still missing.
            CheckTutorialStateComplete(false);
            bool hasAccess = CanSaveToCameraRoll();
            // If access was asked for before, only an information dialog appears. Otherwise a
            // platform-specific request dialog is shown, and its confirm action flags the wait and
            // asks the system, so the save resumes in OnApplicationPause.
            if(!hasAccess)
            {
                bool hasRequestedAccess = HasRequestedCameraRollAccess();
                if(hasRequestedAccess)
                {
                    PanelManager.Instance.GetPanel<DialogPanel>().ShowDialog(string.Empty,
                         ScriptLocalization.StationeryShop_Permissions.CameraRollInformation,
                         null,
                         null,
                         Panel.PanelShowType.Modal,
                            TextAlignmentOptions.Center);
                }
                else
                {
                    PanelManager.Instance.GetPanel<DialogPanel>().ShowDialog(string.Empty,
                         Application.platform == RuntimePlatform.Android ? ScriptLocalization.StationeryShop_Permissions.CameraRollRequestAndroid : ScriptLocalization.StationeryShop_Permissions.CameraRollRequestIOS,
                         () =>
                    {
                        waitingForPermission = true;
                        RequestPermission();
                    },
                         null,
                         Panel.PanelShowType.Modal,
                            TextAlignmentOptions.Center);
                }
            }
            else
            {
                // The flag is set before the 0.2 s Invoke so that repeated taps return early.
                // Invoke finds CompleteSaveImage by its name string, so renaming that method stops
                // the capture.
                takingPicture = true;
                StickerPicker.Instance.ClearSelectedSticker();
                Invoke("CompleteSaveImage", 0.2f);
            }
        }

        /// <summary>
        /// Clears the sticker selection once more, captures the scene, encodes it as PNG and writes
        /// it to the temporary cache under a 14-digit local timestamp (year through seconds). It
        /// then hands the path to SaveToCameraRoll.
        /// </summary>
        private void CompleteSaveImage()
        {
            StickerPicker.Instance.ClearSelectedSticker();
            Texture2D content = screenCaptureCamera.CaptureContent();
            byte[] bytes = content.EncodeToPNG();
            DateTime time = System.DateTime.Now;
            // Two captures within the same second get the same name, and WriteAllBytes replaces
            // the earlier file.
            string name = time.ToLocalTime().ToString("yyyyMMddHHmmss");
            string path = Application.temporaryCachePath + @"/" + name + ".png";
            System.IO.File.WriteAllBytes(path, bytes);
            SaveToCameraRoll(path, gameObject.name, "OnSaveImageComplete");
        }

        /// <summary>
        /// Receives "true" or "false" as text; bool.Parse throws on any other string. On failure,
        /// only takingPicture is cleared: no flash, quest progress, dialog or session restart.
        /// </summary>
        private void OnSaveImageComplete(string success)
        {
            if(!bool.Parse(success))
            {
                takingPicture = false;
                return;
            }
            // Quest progress is added only once the picture has been saved.
            QuestController.Instance.AddProgress(ObjectiveType.StationeryShop_SavePicture, Scenes.StationeryShop, 1);
            cameraFlash.PlayFlash();
            MKAudioManager.Play(cameraShutterSFX);
            // Touches stay off until the player confirms the picture-saved dialog, which appears
            // one second later and turns them back on.
            StickerPicker.Instance.DisableTouches();

            LeanTween.delayedCall(1f, () =>
            {
                PanelManager.Instance.GetPanel<DialogPanel>().ShowDialog(string.Empty, ScriptLocalization.StationeryShop.PictureSaved, () =>
                {
                    StickerPicker.Instance.EnableTouches();
                },
                  null,
                  Panel.PanelShowType.Modal,
                    TextAlignmentOptions.Center);
            });

            // Each saved picture closes the running session without a score and starts a fresh one
            // for the same game.
            TutorialManager.Instance.TriggerTutorialStateUpdate(TutorialManager.TutorialStateTriggers.OnGameComplete);
            MasterController.Instance.CompleteGameWithoutScore(game);
            MasterController.Instance.StartGame(game);
            // Cleared only after the session restart, so Back and SaveImage stay blocked for the
            // whole success path.
            takingPicture = false;
        }

        /// <summary>
        /// Returns true only on the TakePicture step and completes the tutorial as a side effect;
        /// any other step returns false with nothing changed.
        /// </summary>
        public bool CheckTutorialStateComplete(bool showCameraMessage)
        {
            if(tutorialState == TutorialStates.TakePicture)
            {
                SetTutorialComplete();
                return true;
            }
            return false;
        }

        public bool TouchDisabled
        {
            get
            {
                // Touches count as disabled whenever any panel other than the game HUD is on top;
                // the blind box counter that every game shows over its HUD (InitGame) does not.
                Panel top = PanelManager.Instance.GetActivePanel();
                return top != gameHUD && !(top is BlindBoxPanel);
            }
        }

        /// <summary>
        /// itemId is not examined: any successful purchase refreshes both lists while one of these
        /// three states is current.
        /// </summary>
        public void OnPurchaseSuccess(string itemId)
        {
            if(state == States.EffectPicking || state == States.EmotePickingType ||
               state == States.ShopkinPickingTeam)
            {
                RefreshUnlockStates();
            }
        }

        /// <summary>
        /// BroadcastMessage calls RefreshUnlockState on each component under both lists that
        /// defines it; DontRequireReceiver stops objects without it from raising errors.
        /// </summary>
        private void RefreshUnlockStates()
        {
            genericStickerList.BroadcastMessage("RefreshUnlockState", SendMessageOptions.DontRequireReceiver);
            effectList.BroadcastMessage("RefreshUnlockState", SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>
        /// The parameter hides the state field, so this changes only the gem object's visibility
        /// and not the menu state.
        /// </summary>
        public void SetActiveGems(bool state)
        {
            gemObject.SetActive(state);
        }

        //-------------Camera Roll Plugin----------------

        private void SaveToCameraRoll(string path, string game_object_name, string callback_function_name)
        {
            // Uses Unity's Java bridge: it takes the current activity's content resolver and calls
            // the static insertImage on CapturePhotoUtils with the cached path and a timestamp
            // used as both title and description. It reports the outcome by calling
            // OnSaveImageComplete directly, with "true" after the call returns or "false" if any
            // step throws.
            try
            {
                Debug.Log("Saving " + path);

                AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject activity = actClass.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaObject contRespolver = activity.Call<AndroidJavaObject>("getContentResolver");
                AndroidJavaClass captureUtils = new AndroidJavaClass("com.android.camera.CapturePhotoUtils");
                string name = System.DateTime.Now.ToLocalTime().ToString("yyyyMMddHHmmss");
                Debug.Log("Saving with date " + name);
                captureUtils.CallStatic<string>("insertImage", contRespolver, path, name, name);
                // Releases the Java references once the insert has returned; an exception skips
                // these calls.
                captureUtils.Dispose();
                contRespolver.Dispose();
                activity.Dispose();
                actClass.Dispose();

                Debug.Log("Saving complete calling " + callback_function_name);
                OnSaveImageComplete("true");
            }
            catch(Exception e)
            {
                OnSaveImageComplete("false");

                Debug.LogError("Error while saving " + e.ToString());
            }
        }

        /// <summary>
        /// The three helpers all go through PermissionManager with WRITE_EXTERNAL_STORAGE;
        /// SaveImage reads this one first to choose between capturing and asking.
        /// </summary>
        public static bool CanSaveToCameraRoll()
        {
            return PermissionManager.HasPermission("WRITE_EXTERNAL_STORAGE");
        }

        public static bool HasRequestedCameraRollAccess()
        {
            return PermissionManager.HasRequestedPermission("WRITE_EXTERNAL_STORAGE");
        }

        /// <summary>
        /// The callback runs only if access is already granted just after the request call.
        /// SaveImage passes none and relies on OnApplicationPause instead.
        /// </summary>
        public static void RequestPermission(Action onSuccessCallBack = null)
        {
            PermissionManager.RequestPermission("WRITE_EXTERNAL_STORAGE");
            if(onSuccessCallBack != null && CanSaveToCameraRoll())
            {
                onSuccessCallBack();
            }
        }
    }
}
