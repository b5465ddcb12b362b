/*
 * Builds the backdrop list once at Start: the camera-roll button comes first, followed by every
 * unlocked background from the definitions. Picking any entry hands its texture to the controller
 * and returns to the main menu. Opening the camera roll checks permission first. If permission was
 * never asked for, a dialog offers to request it and sets a flag, so that on returning from the
 * system screen the app tries again. An image loaded from the camera roll becomes a list entry
 * just after the button. During the PickBackground tutorial step the button gets no handler, and
 * the tutorial advances once the list is built.
 */
using I2.Loc;
using TorvaRa;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Callarix.StationeryShop
{
	public class StationeryShopBackgroundsManager : MonoBehaviour
	{
		[SerializeField] private GameObject backgroundListItem;
		[SerializeField] private GameObject cameraRollPickerListItem;
		[SerializeField] private StationeryShopBackgrounds backgroundDefinitions;
		[SerializeField] private RectTransform backgroundList;

		CameraRollPicker cameraRollPicker;

		private GameObject cameraRollPickerListItemInstance;
		private List<GameObject> backGrounds;
		private bool filled;
		/// <summary>
		/// Set only after CheckForPreviousImage returns, so ShowCameraRollBackground makes the
		/// loaded image the backdrop only for loads that arrive after that point.
		/// </summary>
		private bool loadCameraRollBackgroundImmediately = false;
		private bool inTutorial;
		private bool waitingForPermission;
		
		private void Awake()
		{
			cameraRollPicker = GetComponent<CameraRollPicker>();
			cameraRollPicker.onImageLoaded.AddListener(ShowCameraRollBackground);
		}

		private void Start()
		{
			// This must be read before FillList, which uses it to decide whether the camera-roll
			// button gets a handler.
			inTutorial = StationeryShopController.Instance.tutorialState == StationeryShopController.TutorialStates.PickBackground;
			if (!filled)
			{
				FillList();
				cameraRollPicker.CheckForPreviousImage();
				loadCameraRollBackgroundImmediately = true;
			}

			if(inTutorial)
			{
				StationeryShopController sc = StationeryShopController.Instance;
				// The step enum is incremented once to the next step, after the list has been
				// built.
				sc.tutorialState++;
			}
		}

		private void OnTutorialComplete()
		{

		}

		private void FillList()
		{
			// only call this once.

			GameObject go = Instantiate<GameObject>(cameraRollPickerListItem);
			go.transform.SetParent(backgroundList, false);
			Button button = go.GetComponent<Button>();
			if(!inTutorial)
			{
				// In the tutorial the button is added without a listener, so tapping it does
				// nothing.
				button.onClick.AddListener(() => OpenCameraRoll());
			}
			backGrounds = new List<GameObject>();

			foreach (StationeryShopBackgrounds.BackgroundDef t in backgroundDefinitions.backgrounds)
			{
				// Entries without an image name, or whose unlock id the player lacks, are skipped;
				// the rest appear in the asset's order.
				if (string.IsNullOrEmpty(t.imageName) || !PlayerController.Instance.HasUnlockedBackground(t.unlockID))
				{
					continue;
				}
				GameObject backgroundItemListItem = GameObject.Instantiate<GameObject>(backgroundListItem);
				backgroundItemListItem.transform.SetParent(backgroundList, false);
				
				RawImage backgroundImage = backgroundItemListItem.GetComponentInChildren<RawImage>();
				Button button2 = backgroundItemListItem.GetComponent<Button>();
				backgroundImage.texture = Resources.Load<Texture2D>("Backgrounds/" + t.imageName);
				backGrounds.Add(backgroundItemListItem);

				backgroundItemListItem.name = t.id;
				// The lambda captures this entry's RawImage and reads its texture when clicked.
				button2.onClick.AddListener(() => SetBackground(backgroundImage.texture));
			}
		}

		protected void OnApplicationPause(bool pause)
		{
			// This fires only when the app resumes after the request dialog was confirmed. The
			// flag is cleared first, and OpenCameraRoll checks the permission again.
			if (!pause && waitingForPermission)
			{
				Debug.Log("Returing from permission screen");
				waitingForPermission = false;
				OpenCameraRoll();
			}
		}

		private void OpenCameraRoll()
		{
			bool cameraRollAllowed = StationeryShopController.CanSaveToCameraRoll();
			if (!cameraRollAllowed)
			{
				bool requested = StationeryShopController.HasRequestedCameraRollAccess();
				if (requested)
				{
					// Already asked and still denied: only an information dialog is shown, and no
					// new request is made.
					Singleton<PanelManager>.Instance.GetPanel<DialogPanel>().ShowDialog(string.Empty, ScriptLocalization.StationeryShop_Permissions.BackgroundInformation);
				}
				else
				{
					Singleton<PanelManager>.Instance.GetPanel<DialogPanel>().ShowDialog(string.Empty,
				   Application.platform == RuntimePlatform.Android ? ScriptLocalization.StationeryShop_Permissions.CameraRollRequestAndroid : ScriptLocalization.StationeryShop_Permissions.CameraRollRequestIOS,
				   () =>
				   {
					   // The flag is raised before the request, so the resume that follows the
					   // system permission screen is recognised.
					   waitingForPermission = true;
					   StationeryShopController.RequestPermission();
				   });
				}
			}
			else
			{
				cameraRollPicker.ShowCameraRollPicker();
			}
		}

		public void ShowCameraRollBackground()
		{
			GameObject listItem = cameraRollPickerListItemInstance ?? GameObject.Instantiate<GameObject>(backgroundListItem);
			listItem.transform.SetParent(backgroundList, false);
			// Index 1 puts the camera-roll image directly after the camera-roll button at index 0.
			listItem.transform.SetSiblingIndex(1);

			RawImage backgroundImage = listItem.GetComponentInChildren<RawImage>();
			Button button2 = listItem.GetComponent<Button>();
			backgroundImage.texture = cameraRollPicker.loadedImage;

			button2.onClick.RemoveAllListeners();
			button2.onClick.AddListener(() => SetBackground(backgroundImage.texture));

			// Kept, so that later loads update this same entry instead of creating new ones.
			cameraRollPickerListItemInstance = listItem;

			if (loadCameraRollBackgroundImmediately)
			{
				SetBackground(cameraRollPicker.loadedImage);
			}
		}

		private void SetBackground(Texture tex)
		{
			StationeryShopController.Instance.PickBackground(tex);
			// Picking a backdrop goes straight back to the main menu.
			StationeryShopController.Instance.ShowMainMenu();
		}
	}
}
