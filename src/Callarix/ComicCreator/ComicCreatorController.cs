/*
 * Runs the comic creator screen as a menu state machine. Each Show method turns on one panel,
 * turns off the others, points the shared scrollView at the shown panel and records the new state.
 * OnBackPressed and OnItemPurchased read that state to pick the previous menu or to refresh lock
 * icons. A first-run tutorial, kept in tutorialState and persisted through a PlayerPrefs key,
 * decides which buttons work and when a picture may be taken. Saving runs through a permission
 * check, a delayed capture to a PNG in the temporary cache, a copy to the gallery through Android
 * Java calls, and a step that restarts the game session.
 */
using Callarix;
using Callarix.ComicCreator;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

namespace Callarix.ComicCreator
{
	public class ComicCreatorController : GameController
	{
		/// <summary>
		/// The menu the player is in. OnBackPressed maps it to the previous menu, and
		/// OnItemPurchased refreshes lock icons for only three of its values.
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
			ObralioPickingTeam,
			ObralioPickingRarity,
			ObralioPickingSeason,
			EmotePickingType,
		}
		/// <summary>
		/// Starts at ScenePicking to match ShowScenePickingMenu, which Initialize calls.
		/// </summary>
		private States state = States.ScenePicking;
		private const float InitialDelay = .5f;
		/// <summary>
		/// PlayerPrefs key that holds 1 once the tutorial is finished. A value of 0 or no key makes
		/// Initialize start the tutorial.
		/// </summary>
		private const string TUTORIAL_COMPLETE = "CCC_Tutorial_Complete";

		[SerializeField]private GameObject stickerParent;
		[SerializeField]private ScrollRect scrollView;
		[SerializeField]private GameObject mainMenuButtons;
		[SerializeField]private GameObject teamButtons;
		[SerializeField]private GameObject seasonButtons;
        [SerializeField]private GameObject emoteButtons;
		[SerializeField]private GameObject editingButtons;
		[SerializeField]private ComicCreatorGenericStickerListManager genericStickerList;
		[SerializeField]private EffectListManager effectList;
		[SerializeField]private GameObject backgroundList;
		[SerializeField]private GameObject backgroundPicker;
		[SerializeField]private RawImage background;
		[SerializeField]private Texture2D[] backgrounds;
		[SerializeField]private GameObject comicSceneView;
		[SerializeField]private GameObject shopUI;
		[SerializeField]private ScreenCaptureCamera screenCaptureCamera;
		[SerializeField]private CameraFlash cameraFlash;
		[SerializeField] AudioClip cameraShutterSFX;

		/// <summary>
		/// Tutorial steps in order. SaveImage compares them with &lt; and ShowMainMenu advances
		/// with += 1, so reordering the members changes the flow. None (-1) means no tutorial is
		/// running.
		/// </summary>
		public enum TutorialStates
		{
			None = -1,
			PickBackground,
			SelectCategory,
			SelectTeam,
			ScrollToObralio,
			SelectCallarixText,
			SelectObralio,
			TakePicture,
		}

		/// <summary>
		/// Set from the moment a capture is scheduled until OnSaveImageComplete finishes. It blocks
		/// a second SaveImage and OnBackPressed meanwhile.
		/// </summary>
		bool takingPicture = false;
		/// <summary>
		/// Set when the player accepts the permission request. OnApplicationPause uses it to retry
		/// SaveImage once the app resumes from the system dialog.
		/// </summary>
		bool waitingForPermission = false;

		public TutorialStates tutorialState = TutorialStates.None;

		protected override void Initialize ()
		{
			base.Initialize ();
			// The old "EnterStationery" tutorial state was completed here; TutorialManager has no such state today.
			
			if (PlayerPrefs.GetInt(TUTORIAL_COMPLETE, 0) == 0)
			{
				// The intro speech bubble shows only when inTutorial is false. It falls back to
				// endGameCharacter when no tutorial character is set.
				if (!inTutorial)
                {
                    PanelManager.Instance.GetPanel<SpeechBubblePanel>().ShowMultipleMessages(new string[] {"IntroText/StationaryShop1", "IntroText/StationaryShop2"}, tutorialCharacter == ShopkinRendererController.RendererCharacter.NONE ? endGameCharacter : tutorialCharacter, FinishedTutorial);
                }
				// The tutorial step starts at PickBackground whether or not the bubble was shown.
				tutorialState = TutorialStates.PickBackground;
			}
			else
                tutorialState = TutorialStates.None;

            ShowScenePickingMenu();
			StartCoroutine(StartGameWithDelay(InitialDelay));
		}

		public void SetTutorialComplete()
		{
			PlayerPrefs.SetInt(TUTORIAL_COMPLETE, 1);
			tutorialState = TutorialStates.None;
		}

		/// <summary>
		/// Waits delay seconds before subscribing to purchases and starting the game session.
		/// OnDestroy removes the same handler and ends the session.
		/// </summary>
		private IEnumerator StartGameWithDelay(float delay)
		{
			yield return new WaitForSeconds(delay);
			StoreController.ITEM_PURCHASED_EVENT.Add(OnItemPurchased);
			MasterController.Instance.StartGame(game);
		}

		/// <summary>
		/// On resume after the player was sent to grant gallery access, retries the save once. The
		/// flag is cleared first so a later resume does not repeat it.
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

		void OnDestroy()
		{
			StoreController.ITEM_PURCHASED_EVENT.Remove(OnItemPurchased);
			MasterController.Instance.CompleteGameWithoutScore (game);
		}

		public void ShowScenePickingMenu ()
		{

			state = States.ScenePicking;
			// Shows only the background picker, so the picker is the first screen.
			backgroundPicker.gameObject.SetActive (true);
			stickerParent.SetActive(false);
			mainMenuButtons.SetActive (false);
			comicSceneView.SetActive (false);
			editingButtons.SetActive (false);
			backgroundList.SetActive (false);
			// Hides the scroll view through its parent; ShowMainMenu turns that parent back on.
			scrollView.transform.parent.gameObject.SetActive(false);
			emoteButtons.SetActive (false);
			teamButtons.SetActive (false);
		}

		public void ShowMainMenu ()
		{
			state = States.MainMenu;

			DelegateListButton[] buttons = mainMenuButtons.GetComponentsInChildren<DelegateListButton> ();

			foreach (DelegateListButton button in buttons)
			{
				// During the tutorial only the "Callarix by Team" button works and is highlighted;
				// this match is by GameObject name, so renaming that button breaks the tutorial.
				if (tutorialState != TutorialStates.None)
				{
					if (button.name == "Callarix by Team")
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
					if (button.name == "Callarix by Team")
					{
						button.transform.FindChild("Glow").gameObject.SetActive(false);
					}
					button.enabled = true;
				}
			}

			// Advances SelectCategory to SelectTeam while showing the next hint; other steps pass
			// through unchanged.
			if (tutorialState == TutorialStates.SelectCategory)
			{
				PanelManager.Instance.GetPanel<SpeechBubblePanel>().ShowSingleMessage("IntroText/StationaryShop3", tutorialCharacter, null);
				tutorialState += 1;
			}

			stickerParent.SetActive (true);
			mainMenuButtons.SetActive (true);
			comicSceneView.SetActive (true);
			editingButtons.SetActive (true);
            scrollView.transform.parent.gameObject.SetActive(true);
			teamButtons.SetActive (false);
			seasonButtons.SetActive (false);
			backgroundList.SetActive (false);
			emoteButtons.SetActive (false);
			backgroundPicker.gameObject.SetActive (false);
			effectList.gameObject.SetActive (false);
			genericStickerList.gameObject.SetActive (false);

			// Setting content, jumping to the top (1 is the top for verticalNormalizedPosition)
			// and stopping inertia is the pattern each list-showing method repeats for its own
			// panel.
			scrollView.content = mainMenuButtons.GetComponent<RectTransform> ();
			scrollView.verticalNormalizedPosition = 1;
			scrollView.StopMovement ();

		}

		/// <summary>
		/// num indexes the serialized backgrounds array, so it must be within 0 to
		/// backgrounds.Length - 1. Picking moves straight on to the main menu.
		/// </summary>
		public void PickBackground (int num)
		{
			background.texture = backgrounds [num];
			ShowMainMenu ();
		}

		/// <summary>
		/// Sets a texture supplied by the caller and, unlike the index overload, leaves the menu as
		/// it is.
		/// </summary>
		public void PickBackground (Texture tex)
		{
			background.texture = tex;
		}

		public void ShowBackgroundPicker ()
		{
			backgroundList.SetActive (true);
			effectList.gameObject.SetActive (false);
			emoteButtons.SetActive (false);
			teamButtons.SetActive (false);
			mainMenuButtons.SetActive (false);

			scrollView.content = backgroundList.GetComponent<RectTransform> ();
			scrollView.verticalNormalizedPosition = 1;
			scrollView.StopMovement ();

			state = States.BackgroundPicking;

		}

		public void ShowObralioTeamPicker ()
		{

			teamButtons.SetActive (true);
			emoteButtons.SetActive (false);
			seasonButtons.SetActive (false);
			mainMenuButtons.SetActive (false);
			backgroundList.SetActive (false);
			effectList.gameObject.SetActive (false);
			genericStickerList.gameObject.SetActive (false);

			scrollView.content = teamButtons.GetComponent<RectTransform> ();
			scrollView.verticalNormalizedPosition = 1;
			scrollView.StopMovement ();

			state = States.TeamPicking;

		}

		public void ShowCallaRixeasonPicker ()
		{

			seasonButtons.SetActive (true);
			teamButtons.SetActive (false);
			emoteButtons.SetActive (false);
			mainMenuButtons.SetActive (false);
			backgroundList.SetActive (false);
			effectList.gameObject.SetActive (false);
			genericStickerList.gameObject.SetActive (false);

			scrollView.content = seasonButtons.GetComponent<RectTransform> ();
			scrollView.verticalNormalizedPosition = 1;
			scrollView.StopMovement ();

			state = States.SeasonPicking;

		}

        public void ShowObralioEmotePicker()
        {

            emoteButtons.SetActive(true);
			seasonButtons.SetActive (false);
			teamButtons.SetActive (false);
			mainMenuButtons.SetActive (false);
			backgroundList.SetActive (false);
			effectList.gameObject.SetActive (false);
			genericStickerList.gameObject.SetActive (false);

            scrollView.content = emoteButtons.GetComponent<RectTransform>();
            scrollView.verticalNormalizedPosition = 1;
            scrollView.StopMovement();

            state = States.EmotePicking;

        }

		/// <summary>
		/// FillListForTeam runs after content is set and returns early when the same team was last
		/// shown, so returning to that team keeps the built list.
		/// </summary>
		public void ShowCallarixForTeam (string team)
		{
			genericStickerList.gameObject.SetActive (true);
			seasonButtons.SetActive (false);
			teamButtons.SetActive (false);
			emoteButtons.SetActive (false);
			mainMenuButtons.SetActive (false);
			backgroundList.SetActive (false);
			effectList.gameObject.SetActive (false);

			scrollView.content = genericStickerList.GetComponent<RectTransform> ();

			genericStickerList.FillListForTeam (team);
			scrollView.verticalNormalizedPosition = 1;
			scrollView.StopMovement ();

			state = States.ObralioPickingTeam;

		}

		public void ShowShopskinsForRarity (string rarity)
		{
			emoteButtons.SetActive (false);
			teamButtons.SetActive (false);
			mainMenuButtons.SetActive (false);
			backgroundList.SetActive (false);
			effectList.gameObject.SetActive (false);
			state = States.ObralioPickingRarity;
		}

		public void ShowCallarixForSeason (int season)
		{
			genericStickerList.gameObject.SetActive (true);
			seasonButtons.SetActive (false);
			emoteButtons.SetActive (false);
			mainMenuButtons.SetActive (false);
			backgroundList.SetActive (false);
			effectList.gameObject.SetActive (false);

			scrollView.content = genericStickerList.GetComponent<RectTransform> ();

			genericStickerList.FillListForSeason (season);
			scrollView.verticalNormalizedPosition = 1;
			scrollView.StopMovement ();

			state = States.ObralioPickingSeason;

		}

        /// <summary>
        /// type is a pack asset name from ComicCreatorEmotePopulator. The list is rebuilt only when
        /// it differs from the last type or team shown.
        /// </summary>
        public void ShowEmotesForType(string type)
        {
			genericStickerList.gameObject.SetActive (true);
			emoteButtons.SetActive (false);
			teamButtons.SetActive (false);
			mainMenuButtons.SetActive (false);
			backgroundList.SetActive (false);
			effectList.gameObject.SetActive (false);

			scrollView.content = genericStickerList.GetComponent<RectTransform> ();

			genericStickerList.FillListForEmotes (type);
            scrollView.verticalNormalizedPosition = 1;
            scrollView.StopMovement();

            state = States.EmotePickingType;

        }

        public void ShowEffectsList ()
		{
			effectList.gameObject.SetActive (true);
			emoteButtons.SetActive (false);
			teamButtons.SetActive (false);
			backgroundList.SetActive (false);
			mainMenuButtons.SetActive (false);

			scrollView.content = effectList.GetComponent<RectTransform> ();
			scrollView.verticalNormalizedPosition = 1;
			scrollView.StopMovement ();

			state = States.EffectPicking;

		}

		/// <summary>
		/// Ignores the press while a closable overlay or in-game tutorial exists or a picture is
		/// being taken. The check on the tutorial's last step comes first and, when it matches,
		/// completes the tutorial and consumes the press.
		/// </summary>
		public void OnBackPressed ()
		{
			if (CheckTutorialStateComplete(true)
				|| FindObjectOfType<UI_Close_On_Android_Back>() != null
				|| FindObjectOfType<InGameTutorial>() != null
				|| takingPicture)
				return;

			// Sticker lists return to the picker that opened them. The two top-level menus bring
			// up the pause button instead. Every other state returns to the main menu.
			switch (state)
			{
				case States.ObralioPickingTeam:
					ShowObralioTeamPicker();
					break;
				case States.ObralioPickingSeason:
					ShowCallaRixeasonPicker();
					break;
				case States.EmotePickingType:
					ShowObralioEmotePicker();
					break;

				case States.ScenePicking:
					MasterUIController.Instance.ActivatePauseButton();
					break;
				case States.MainMenu:
					MasterUIController.Instance.ActivatePauseButton();
					break;

				default:
					ShowMainMenu();
					break;
			}
		}

		public void OnShopPressed ()
		{
			OpenShopUI ();
		}

		public void CloseShopUI ()
		{
			MasterUIController.Instance.HideStoreScreen();
		}
		private IEnumerator CloseShopIE ()
		{
			shopUI.SendMessage ("CloseAll");
			yield return new WaitForSeconds (.16f);
			shopUI.SetActive (false);
		}

		public void OpenShopUI ()
		{
			// The shop stays closed for the whole tutorial.
			if (tutorialState != TutorialStates.None)
				return;

			MasterUIController.Instance.ShowStoreScreen(true);
		}

		/// <summary>
		/// Before the tutorial reaches TakePicture this does nothing. At TakePicture a tap finishes
		/// the tutorial without its speech bubble and goes on with the save.
		/// </summary>
		public void SaveImage()
		{
			//Return if tutorial isn't complete
			if (tutorialState != TutorialStates.None && tutorialState < TutorialStates.TakePicture)
				return;

			if (takingPicture)
				return;
			
			CheckTutorialStateComplete(false);

			// Without write permission, a player who was already asked sees an information
			// message. Otherwise the request message's confirm action sets waitingForPermission
			// and asks the system, and OnApplicationPause resumes the save.
			bool hasCameraRollPermission = CanSaveToCameraRoll();
			if (!hasCameraRollPermission)
			{
				bool requestedCameraRollPermission = HasRequestedCameraRollAccess();
				if (requestedCameraRollPermission)
				{
					MasterUIController.Instance.ShowGeneralMessageTerm("StationeryShop/Permissions/CameraRollInformation");
				}
				else
				{
					MasterUIController.Instance.ShowGeneralMessageTerm(Application.platform == RuntimePlatform.Android ? "StationeryShop/Permissions/CameraRollRequestAndroid" : 
																						"StationeryShop/Permissions/CameraRollRequestIOS", delegate { waitingForPermission = true; RequestPermission(null); });
				}
			}
			else
			{
				takingPicture = true;
				StickerPicker.Instance.ClearSelectedSticker ();
				// Invoke looks the method up by name, so renaming CompleteSaveImage stops the
				// save. The sticker selection is cleared again there just before capture.
				Invoke ("CompleteSaveImage", .2f);
			}
		}

		private void CompleteSaveImage ()
		{
			StickerPicker.Instance.ClearSelectedSticker ();
			Texture2D image = screenCaptureCamera.CaptureContent ();
			byte[] bytes = image.EncodeToPNG ();
			DateTime date = System.DateTime.Now;
			// The format gives 14 digits, year to second, and becomes the PNG file name in the
			// temporary cache.
			string name = date.ToLocalTime ().ToString ("yyyyMMddhhmmss");
			string imagePath = Application.temporaryCachePath + "/" + name + ".png";
			File.WriteAllBytes (imagePath, bytes);
			Debug.LogFormat ("Screenshot saved to {0}", imagePath);

			// The object and callback names are passed along, but SaveToCameraRoll reports back by
			// calling OnSaveImageComplete directly.
			SaveToCameraRoll (imagePath, this.gameObject.name, "OnSaveImageComplete");
		}

		/// <summary>
		/// success is the text "true" or "false" from SaveToCameraRoll. On failure only
		/// takingPicture is cleared, so the player can try again.
		/// </summary>
		private void OnSaveImageComplete (string success)
		{
			if (!bool.Parse (success))
			{
				takingPicture = false;
				return;
			}

			cameraFlash.PlayFlash ();
			AudioController.Instance.PlayOneShotClip (cameraShutterSFX);
			// Touches stay off from the flash until the player dismisses the saved message, which
			// appears one second later.
			StickerPicker.Instance.DisableTouches();
			LeanTween.delayedCall(1f,()=>{ MasterUIController.Instance.ShowGeneralMessageTerm("StationeryShop/PictureSaved", delegate{StickerPicker.Instance.EnableTouches();});});
			TutorialManager.Instance.TriggerTutorialStateUpdate(TutorialManager.TutorialStateTriggers.OnGameComplete);
			// Ending and restarting the game session counts each saved picture as a completed game
			// while the player keeps editing.
			MasterController.Instance.CompleteGameWithoutScore (game);
			MasterController.Instance.StartGame (game);
			takingPicture = false;

		}

		/// <summary>
		/// Returns true, and marks the tutorial complete in PlayerPrefs, only when the tutorial is
		/// on its last step. The speech bubble is shown only when showCameraMessage is true.
		/// </summary>
		public bool CheckTutorialStateComplete(bool showCameraMessage)
		{
			if (tutorialState == TutorialStates.TakePicture)
			{
				if (showCameraMessage)
					PanelManager.Instance.GetPanel<SpeechBubblePanel>().ShowSingleMessage("IntroText/StationaryShop6", TutorialCharacter, null);
				SetTutorialComplete();

				return true;
			}

			return false;
		}

		/// <summary>
		/// Subscribed in StartGameWithDelay. Refreshes lock icons only while the effect list, an
		/// emote pack or a team list is showing.
		/// </summary>
		private void OnItemPurchased(string itemId)
		{
			if (state == States.EffectPicking
				|| state == States.EmotePickingType
				|| state == States.ObralioPickingTeam)
			{
				//Grey out remaining items.
				RefreshUnlockStates();
			}
		}

		private void RefreshUnlockStates()
		{
			// Calls RefreshUnlockState on every component under both lists. DontRequireReceiver
			// keeps children without that method from raising an error.
			genericStickerList.BroadcastMessage("RefreshUnlockState", SendMessageOptions.DontRequireReceiver);
			effectList.BroadcastMessage("RefreshUnlockState", SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>
		/// Asks the Android helper class to insert the PNG at path into the gallery, with a
		/// timestamp as title and description, and releases the Java references. It then reports
		/// "true"; any exception during the calls reports "false" instead.
		/// </summary>
		private void SaveToCameraRoll(string path, string game_object_name, string callback_function_name)
		{
			try
			{
				Debug.Log("Saving " + path);
				AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
				AndroidJavaObject contentResolver = jo.Call<AndroidJavaObject>("getContentResolver");
				AndroidJavaClass MediaStoreImageMedia = new AndroidJavaClass("com.android.camera.CapturePhotoUtils");
				string name = System.DateTime.Now.ToLocalTime().ToString("yyyyMMddhhmmss");
				Debug.Log("Saving with date " + name);
				MediaStoreImageMedia.CallStatic<string>("insertImage", contentResolver, path, name, name);
				MediaStoreImageMedia.Dispose();
				contentResolver.Dispose();
				jo.Dispose();
				jc.Dispose();
				Debug.Log("Saving complete calling " + callback_function_name);
				OnSaveImageComplete("true");
			}
			catch (Exception e)
			{
				OnSaveImageComplete("false");
				Debug.LogError("Error while saving " + e.ToString());
			}
		}

		public static bool CanSaveToCameraRoll()
		{
			return PermissionManager.HasPermission("WRITE_EXTERNAL_STORAGE");
		}

		public static bool HasRequestedCameraRollAccess()
		{
			return PermissionManager.HasRequestedPermission("WRITE_EXTERNAL_STORAGE");
		}

		/// <summary>
		/// The callback runs only if permission is already granted when RequestPermission returns.
		/// SaveImage passes null and relies on OnApplicationPause instead.
		/// </summary>
		public static void RequestPermission(MasterUIController.GeneralMessageDelegate onSuccessCallBack = null)
		{
			PermissionManager.RequestPermission("WRITE_EXTERNAL_STORAGE");
			if (onSuccessCallBack != null && CanSaveToCameraRoll())
				onSuccessCallBack();
		}
	}
}
