/*
 * Fills its own transform with the backdrop list, like the backgrounds manager, and adds its own
 * CameraRollPicker component on Awake. The list is built on the first OnEnable, after any existing
 * children are removed. The camera-roll button always opens the permission-checked picker.
 * Clicking a backdrop passes its texture to the serialized controller after delayTime, without
 * changing menus. A loaded camera-roll image is shown just after the button and is not applied
 * automatically.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;
using I2.Loc;

namespace Callarix.StationeryShop
{
	public class StationeryShopBackgroundsPopulator : MonoBehaviour
	{
		[SerializeField] private GameObject backgroundListItem;
		[SerializeField] private GameObject cameraRollPickerListItem;
		[SerializeField] private StationeryShopController gameController;
		[SerializeField] private StationeryShopBackgrounds backgroundDefinitions;

		CameraRollPicker cameraRollPicker;

		private bool filled = false;
		private bool waitingForPermission = false;
		GameObject cameraRollPickerListItemInstance;
		[SerializeField] private float delayTime = 0.5f;

		private void Awake()
		{
			// A fresh picker component is added to this object and subscribed, so every image it
			// loads becomes a list entry.
			cameraRollPicker = gameObject.AddComponent<CameraRollPicker>();
			cameraRollPicker.onImageLoaded.AddListener(ShowCameraRollBackground);
		}

		private void OnEnable()
		{
			// FillList sets filled, so disabling and enabling the list later does not rebuild it.
			if (!filled)
			{
				FillList();
				cameraRollPicker.CheckForPreviousImage();
			}
		}

		protected void OnApplicationPause(bool pause)
		{
			if (!pause && waitingForPermission)
			{
				waitingForPermission = false;
				OpenCameraRoll();
			}
		}

		private void FillList()
		{
			filled = true;
			var i = transform.childCount;
			// Counts down from the last child to index 0, destroying every child present at build
			// time. Destroy takes effect at the end of the frame.
			while (--i >= 0)
			{
				Destroy(transform.GetChild(i).gameObject);
			}

			GameObject go = Instantiate<GameObject>(cameraRollPickerListItem);
			go.transform.SetParent(transform, false);
			Button button = go.GetComponent<Button>();
			// Unlike the manager, there is no tutorial check here; the button is always wired.
			button.onClick.AddListener(() => OpenCameraRoll());

			foreach (StationeryShopBackgrounds.BackgroundDef t in backgroundDefinitions.backgrounds)
			{
				// Entries without an image name, or not unlocked by the player, are skipped; the
				// rest keep the asset's order.
				if (string.IsNullOrEmpty(t.imageName) || !PlayerController.Instance.HasUnlockedBackground(t.unlockID))
				{
					continue;
				}
				GameObject backgroundItemListItem = GameObject.Instantiate<GameObject>(backgroundListItem);
				backgroundItemListItem.transform.SetParent(transform, false);

				RawImage backgroundImage = backgroundItemListItem.GetComponentInChildren<RawImage>();
				Button button2 = backgroundItemListItem.GetComponent<Button>();
				backgroundImage.texture = Resources.Load<Texture2D>("Backgrounds/" + t.imageName);
				// The lambda captures this entry's RawImage and passes whatever texture it holds
				// when clicked.
				button2.onClick.AddListener(() => OnBackgroundClick(backgroundImage.texture));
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
					// Already asked and still denied: only an information dialog is shown.
					Singleton<PanelManager>.Instance.GetPanel<DialogPanel>().ShowDialog(string.Empty, ScriptLocalization.StationeryShop_Permissions.BackgroundInformation);
				}
				else
				{
					Singleton<PanelManager>.Instance.GetPanel<DialogPanel>().ShowDialog(string.Empty,
				   Application.platform == RuntimePlatform.Android ? ScriptLocalization.StationeryShop_Permissions.CameraRollRequestAndroid : ScriptLocalization.StationeryShop_Permissions.CameraRollRequestIOS,
				   () =>
				   {
					   // The flag is set before the request, so OnApplicationPause retries
					   // OpenCameraRoll when the app resumes.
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
			listItem.transform.SetParent(transform, false);
			// Index 1 puts the image right after the camera-roll button at index 0.
			listItem.transform.SetSiblingIndex(1);

			RawImage backgroundImage = listItem.GetComponentInChildren<RawImage>();
			Button button2 = listItem.GetComponent<Button>();
			backgroundImage.texture = cameraRollPicker.loadedImage;

			button2.onClick.RemoveAllListeners();
			button2.onClick.AddListener(() => OnBackgroundClick(backgroundImage.texture));
			cameraRollPickerListItemInstance = listItem;
		}

		public void OnBackgroundClick(Texture background)
		{

			// The controller receives the texture only after delayTime seconds, 0.5 by default;
			// the captured texture is the one from the moment of the click.
			LeanTween.delayedCall(delayTime, () =>
			{
				gameController.PickBackground(background);
			});

		}
	}
}
